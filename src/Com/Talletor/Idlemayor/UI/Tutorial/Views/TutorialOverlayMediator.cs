/*
 * Turns tutorial and focus opcode signals into calls on the overlay view: text, images, pointers,
 * masks and an input blocker. Listeners are added once the view is initialized and removed before
 * it is uninitialized. The continue button hides itself and dispatches the continue signal. It
 * appears again only on a WaitForContinueButton opcode. Game unload hides the whole overlay.
 */
using Ralviria.Unity.UI.Views;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Response;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Data;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Com.Talletor.Idlemayor.UI.VM.Data;
using Com.Talletor.Idlemayor.UI.VM.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Constants;

namespace Com.Talletor.Idlemayor.UI.Tutorial.Views
{
	public class TutorialOverlayMediator : UIMediatorBase
	{
		[Inject] private TutorialOverlayView _View;
		[Inject] private TutorialDataModel _TutorialDataModel;
		[Inject] private TutorialModel _TutorialModel;
		[Inject] private TutorialUtils _TutorialUtils;
		[Inject] private TutorialSignals.ContinueTutorial _ContinueTutorialSignal;
		[Inject] private GameUnloaded _GameUnloadedSignal;
		[Inject] private TutorialVMSignals.TutorialOpcode _TutorialOpcodeSignal;
		[Inject] private FocusVMSignals.FocusOpcode _FocusOpcodeSignal;
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			
			_View.Initialize(OnContinueButton);
			
			PostViewInitialize();

			// Subscribes after view initialization so that the first opcode received can already
			// use the view.
			_GameUnloadedSignal.AddListener(OnGameUnloaded);
			_TutorialOpcodeSignal.AddListener(OnTutorialOpcode);
			_FocusOpcodeSignal.AddListener(OnFocusOpcode);
		}

		public override void OnRemove()
		{
			// Unsubscribes before Uninitialize so that no opcode reaches the view while it is
			// being torn down.
			_GameUnloadedSignal.RemoveListener(OnGameUnloaded);
			_TutorialOpcodeSignal.RemoveListener(OnTutorialOpcode);
			_FocusOpcodeSignal.RemoveListener(OnFocusOpcode);
			_View.Uninitialize();

			PostViewUninitialize();
		}

		void OnContinueButton()
		{
			// Hides the button before dispatching. If continuing leads synchronously to another
			// WaitForContinueButton, the button stays shown instead of being hidden afterwards.
			_View.ShowContinueButton(false);
			_ContinueTutorialSignal.Dispatch();
		}

		void OnGameUnloaded()
		{
			_View.HideAll();
		}

		void OnTutorialOpcode(TutorialVMOpcodeData opcode)
		{
			// Opcode types not listed here are ignored.
			switch (opcode.Opcode)
			{
				case TutorialVMOpcodeTypes.WaitForContinueButton:
				{
					_View.ShowContinueButton(true);
					break;
				}

				case TutorialVMOpcodeTypes.ShowText:
				{
					// The cast assumes that ShowText opcodes are always sent as
					// TutorialVMOpcodeDataWithName. Any other runtime type throws
					// InvalidCastException.
					var nameOpcode = (TutorialVMOpcodeDataWithName)opcode;
					// Name is used as a key into the inherited localization model, not shown
					// directly.
					_View.ShowText(_LocalizationModel.GetString(nameOpcode.Name));
					break;
				}

				case TutorialVMOpcodeTypes.HideText:
				{
					_View.HideText();
					break;
				}

				case TutorialVMOpcodeTypes.ShowTutorialImage:
				{
					var nameOpcode = (TutorialVMOpcodeDataWithName)opcode;
					// The tutorial image is also looked up by name through the localization model,
					// as a sprite.
					_View.ShowImage(_LocalizationModel.GetSprite(nameOpcode.Name));
					break;
				}
				
				case TutorialVMOpcodeTypes.HideTutorialImage:
				{
					_View.HideImage();
					break;
				}

				case TutorialVMOpcodeTypes.ShowWorldPointer:
				{
					var pointerOpcode = (TutorialVMOpcodeDataForWorldPointer)opcode;
					// World pointers carry no target. Only flip, distance, angle and animation
					// come from the opcode, and the view places the pointer itself.
					_View.ShowPointerOnCenter(pointerOpcode.Flip, pointerOpcode.Distance, pointerOpcode.Angle, pointerOpcode.Animate);
					break;
				}
				
				case TutorialVMOpcodeTypes.ShowUIPointer:
				{
					var pointerOpcode = (TutorialVMOpcodeDataForUIPointer)opcode;
					// The UI target is turned into a world position when the opcode arrives;
					// later layout changes do not move the pointer.
					var targetWorldPosition = _TutorialUtils.GetMaskUITargetPosition(pointerOpcode.Target);
					_View.ShowPointer(targetWorldPosition, pointerOpcode.Flip, pointerOpcode.Distance, pointerOpcode.Angle, pointerOpcode.Animate);
					break;
				}

				case TutorialVMOpcodeTypes.HidePointer:
				{
					_View.HidePointer();
					break;
				}
			}
		}

		void OnFocusOpcode(FocusVMOpcodeData opcode)
		{
			switch (opcode.Opcode)
			{
				case FocusVMOpcodeTypes.ShowWorldMask:
				{
					// The world mask uses fixed arguments, true and 2f, while the UI mask takes
					// its size from the opcode.
					_View.ShowMaskOnCenter(true, 2f);
					break;
				}

				case FocusVMOpcodeTypes.ShowUIMask:
				{
					var maskOpcode = (FocusVMOpcodeDataForUIMask)opcode;
					// As with the UI pointer, the target is turned into a world position once,
					// when the opcode arrives.
					var targetWorldPosition = _TutorialUtils.GetMaskUITargetPosition(maskOpcode.Target);
					_View.ShowMask(targetWorldPosition, false, maskOpcode.Width, maskOpcode.Height);
					break;
				}

				case FocusVMOpcodeTypes.HideMask:
				{
					_View.HideMask();
					break;
				}
				
				case FocusVMOpcodeTypes.ShowBlocker:
				{
					// Both blocker opcodes go through ShowBlocker, and the flag selects show or
					// hide.
					_View.ShowBlocker(true);
					break;
				}
				case FocusVMOpcodeTypes.HideBlocker:
				{
					_View.ShowBlocker(false);
					break;
				}
			}
		}
	}
}
