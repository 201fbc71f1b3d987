/*
 * Names three basic opcodes, delay, label and jump, with the values 0 to 2.
 */
namespace Com.Talletor.Idlemayor.Main.VM.Constants
{
	public enum BasicVMOpcodeTypes
	{
		Delay,
		Label,
		Jump
	}
}
