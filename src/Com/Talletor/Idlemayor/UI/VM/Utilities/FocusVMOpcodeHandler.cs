/*
 * Hands focus opcodes from the VM to the FocusOpcode signal and provides builder methods that
 * append them to a program. The handler casts each opcode to FocusVMOpcodeData, dispatches it on
 * the injected signal and returns true for every opcode. UIVMOpcodeHandler, by contrast, returns
 * false for its wait opcodes.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.VM.Data;
using Com.Talletor.Idlemayor.UI.VM.Signals;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.VM.Utilities
{
    public class FocusVMOpcodeHandler
    {
		[Inject] FocusVMSignals.FocusOpcode _FocusOpcodeSignal;

		public FocusVMOpcodeHandler()
		{

		}

		public bool HandleVMOpcode(VMOpcodeData opcode)
		{
			// Any opcode from another category throws InvalidCastException here, so the caller
			// must pass only Focus opcodes.
			FocusVMOpcodeData focusOpcode = (FocusVMOpcodeData)opcode;

			_FocusOpcodeSignal.Dispatch(focusOpcode);

			return true;
		}
	}

	public static class FocusVMProgramBuilderExtensions
	{
		/// <summary>
		/// Each builder method appends exactly one opcode and returns the same builder, so calls
		/// can be chained.
		/// </summary>
		public static VMProgramBuilder ShowWorldMask(this VMProgramBuilder builder, TutorialMaskWorldTargets target)
		{
			builder.AddOpcode(new FocusVMOpcodeDataForWorldMask(FocusVMOpcodeTypes.ShowWorldMask, target));

			return builder;
		}

		public static VMProgramBuilder ShowUIMask(this VMProgramBuilder builder, TutorialUITargets target, float width, float height)
		{
			builder.AddOpcode(new FocusVMOpcodeDataForUIMask(FocusVMOpcodeTypes.ShowUIMask, target, width, height));

			return builder;
		}

		public static VMProgramBuilder HideMask(this VMProgramBuilder builder)
		{
			builder.AddOpcode(new FocusVMOpcodeData(FocusVMOpcodeTypes.HideMask));

			return builder;
		}

		public static VMProgramBuilder ShowBlocker(this VMProgramBuilder builder)
		{
			builder.AddOpcode(new FocusVMOpcodeData(FocusVMOpcodeTypes.ShowBlocker));

			return builder;
		}

		public static VMProgramBuilder HideBlocker(this VMProgramBuilder builder)
		{
			builder.AddOpcode(new FocusVMOpcodeData(FocusVMOpcodeTypes.HideBlocker));

			return builder;
		}
	}
}
