/*
 * Opcode payloads for focus steps. The base constructor tags each one with the Focus category, the
 * opcode field holds a FocusVMOpcodeTypes value, and the subclasses add a UI or world mask target.
 * FocusVMProgramBuilderExtensions creates these payloads, and FocusVMOpcodeHandler casts them back
 * before dispatching.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.UI.VM.Constants;

namespace Com.Talletor.Idlemayor.UI.VM.Data
{
	public class FocusVMOpcodeData : VMOpcodeData
	{
		public readonly FocusVMOpcodeTypes Opcode;

		public FocusVMOpcodeData(FocusVMOpcodeTypes opcode) : base(VMOpcodeCategoryTypes.Focus)
		{
			Opcode = opcode;
		}
	}

	public class FocusVMOpcodeDataForUIMask : FocusVMOpcodeData
	{
		public readonly TutorialUITargets Target;
		/// <summary>
		/// Width and Height are stored exactly as given, with no range checks.
		/// </summary>
		public readonly float Width;
		public readonly float Height;

		public FocusVMOpcodeDataForUIMask(FocusVMOpcodeTypes opcode, TutorialUITargets target, float width, float height) : base(opcode)
		{
			Target = target;
			Width = width;
			Height = height;
		}
	}

	public class FocusVMOpcodeDataForWorldMask : FocusVMOpcodeData
	{
		public readonly TutorialMaskWorldTargets Target;

		public FocusVMOpcodeDataForWorldMask(FocusVMOpcodeTypes opcode, TutorialMaskWorldTargets target) : base(opcode)
		{
			Target = target;
		}
	}
}
