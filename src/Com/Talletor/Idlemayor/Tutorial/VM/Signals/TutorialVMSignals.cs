/*
 * Declares tutorial VM signals. Two carry the tutorial type at program start and completion, and
 * one carries each opcode's data. Their nested Command classes are the bases that handlers derive
 * from to respond.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.VM.Data;

namespace Com.Talletor.Idlemayor.Tutorial.VM.Signals
{
	public class TutorialVMSignals
	{
		public class TutorialProgramStarted: Signal<TutorialTypes>
		{
			public class Command: CommandBase
			{}
		}

		public class TutorialOpcode: Signal<TutorialVMOpcodeData>
		{
			public class Command: CommandBase
			{}
		}
	
		public class TutorialProgramCompleted: Signal<TutorialTypes>
		{
			public class Command: CommandBase
			{}
		}
	}
}
