/*
 * Sends UI opcodes to the UIOpcode signal and provides builder methods that append them to a
 * program. The handler dispatches every opcode first. It then returns false for WaitForPopupToOpen
 * and WaitForUIInteraction and true for every other opcode.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Signals;
using Com.Talletor.Idlemayor.UI;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.VM.Data;
using Com.Talletor.Idlemayor.UI.VM.Signals;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.VM.Utilities
{
    public class UIVMOpcodeHandler
    {
		[Inject] UIVMSignals.UIOpcode _UIOpcodeSignal;

		public UIVMOpcodeHandler()
		{

		}

		/// <summary>
		/// Dispatch happens before the return, so listeners receive wait opcodes before the handler
		/// reports false. A non-UI opcode fails the cast with InvalidCastException.
		/// </summary>
		public bool HandleVMOpcode(VMOpcodeData opcode)
		{
			UIVMOpcodeData uiOpcode = (UIVMOpcodeData)opcode;

			_UIOpcodeSignal.Dispatch(uiOpcode);

			switch (uiOpcode.Opcode)
			{
				case UIVMOpcodeTypes.WaitForPopupToOpen:
					{
						return false;
					}

				case UIVMOpcodeTypes.WaitForUIInteraction:
					{
						return false;
					}

				default:
					{
						return true;
					}
			}
		}
	}

	public static class UIVMProgramBuilderExtensions
	{
		/// <summary>
		/// Appends one opcode and returns the same builder for chaining; name is stored without
		/// checks.
		/// </summary>
		public static VMProgramBuilder WaitForPopupToOpen(this VMProgramBuilder builder, string name)
		{
			builder.AddOpcode(new UIVMOpcodeDataWithName(UIVMOpcodeTypes.WaitForPopupToOpen, name));

			return builder;
		}

		public static VMProgramBuilder WaitForUIInteraction(this VMProgramBuilder builder, TutorialUITargets target)
		{
			builder.AddOpcode(new UIVMOpcodeDataWithUITarget(UIVMOpcodeTypes.WaitForUIInteraction, target));

			return builder;
		}

		public static VMProgramBuilder ShowProblemCleaningOverlay(this VMProgramBuilder builder, bool state)
		{
			builder.AddOpcode(new UIVMOpcodeDataWithState(UIVMOpcodeTypes.ShowProblemCleaningOverlay, state));

			return builder;
		}
	}
}
