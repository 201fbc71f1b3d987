/*
 * Basic opcode carrying one float; the executer reads it as the Delay length in seconds.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class BasicVMOpcodeDataWithFloat : BasicVMOpcodeData
    {
        public readonly float Value;

        public BasicVMOpcodeDataWithFloat( BasicVMOpcodeTypes opcode, float value ) : base( opcode )
        {
            Value = value;
        }
    }
}
