/*
 * Opcode payloads for UI steps, tagged with the UI category and a UIVMOpcodeTypes value. The
 * subclasses add a name, a boolean state or a UI target. UIVMProgramBuilderExtensions builds them
 * and UIVMOpcodeHandler dispatches them.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.UI.VM.Constants;

namespace Com.Talletor.Idlemayor.UI.VM.Data
{
	public class UIVMOpcodeData : VMOpcodeData
	{
		public readonly UIVMOpcodeTypes Opcode;

		public UIVMOpcodeData(UIVMOpcodeTypes opcode) : base(VMOpcodeCategoryTypes.UI)
		{
			Opcode = opcode;
		}
	}

	public class UIVMOpcodeDataWithName : UIVMOpcodeData
	{
		/// <summary>
		/// Stored as given; null or empty names are not rejected here.
		/// </summary>
		public readonly string Name;

		public UIVMOpcodeDataWithName(UIVMOpcodeTypes opcode, string name) : base(opcode)
		{
			Name = name;
		}

	}

	public class UIVMOpcodeDataWithState : UIVMOpcodeData
	{
		public readonly bool State;

		public UIVMOpcodeDataWithState(UIVMOpcodeTypes opcode, bool state) : base(opcode)
		{
			State = state;
		}
	}

	public class UIVMOpcodeDataWithUITarget : UIVMOpcodeData
	{
		public readonly TutorialUITargets Target;

		public UIVMOpcodeDataWithUITarget(UIVMOpcodeTypes opcode, TutorialUITargets target) : base(opcode)
		{
			Target = target;
		}
	}
}
