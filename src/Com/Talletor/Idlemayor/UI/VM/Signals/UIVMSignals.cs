/*
 * Declares the signal that carries UI opcodes, plus its nested command type.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.UI.VM.Data;

namespace Com.Talletor.Idlemayor.UI.VM.Signals
{
	public class UIVMSignals
	{
		public class UIOpcode : Signal<UIVMOpcodeData>
		{
			public class Command : CommandBase { }
		}
	}
}
