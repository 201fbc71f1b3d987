/*
 * Declares the signal that carries focus opcodes, plus its nested command type.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.UI.VM.Data;

namespace Com.Talletor.Idlemayor.UI.VM.Signals
{
	public class FocusVMSignals
	{
		public class FocusOpcode : Signal<FocusVMOpcodeData>
		{
			public class Command : CommandBase { }
		}
	}
}
