/*
 * Shows or hides an overlay for the happiness problem currently being cleaned, driven by UI
 * opcodes. On a ShowProblemCleaningOverlay opcode with State true, it fills the overlay with the
 * problem's localized name, its region's tier name and a progress count. With State false, or when
 * the game unloads, it hides the overlay. The overlay's clear button calls ClearProblem on the
 * injected happiness utils.
 */
namespace Com.Talletor.Idlemayor.UI.Problem.Views {

    using Ralviria.Unity.UI.Views;
	using Com.Talletor.Idlemayor.Game.Models.Impl;
	using Com.Talletor.Idlemayor.Game.Signals;
	using Com.Talletor.Idlemayor.Game.Utilities;
    using Com.Talletor.Idlemayor.UI.VM.Constants;
	using Com.Talletor.Idlemayor.UI.VM.Data;
    using Com.Talletor.Idlemayor.UI.VM.Signals;

    /// <summary>
    /// ProblemCleaningOverlay_Mediator (UIMediator).
    /// </summary>
    public class ProblemCleaningOverlayMediator : UIMediatorBase
    {

        #region Properties

        /// <summary>View.</summary>
        [Inject]
        private ProblemCleaningOverlayView _View;

        [Inject]
        private GameHappinessModel _HappinessModel;

        [Inject]
        private global::Com.Talletor.Idlemayor.Game.Models.Impl.GameDataModel _GameDataModel;

        [Inject]
        private GameHappinessUtils _ProblemUtils;

        [Inject]
        private global::Com.Talletor.Idlemayor.Game.Utilities.StringUtils _StringUtils;

        [Inject]
        private UIVMSignals.UIOpcode _UIOpcodeSignal;

        [Inject]
        private GameSaveSignals.Response.GameUnloaded _GameUnloadedSignal;
        #endregion

        public ProblemCleaningOverlayMediator() : base() { }

        #region Implementation

        /// <summary>
        /// OnRegister.
        /// </summary>
        public override void OnRegister()
        {
            PreViewInitialize(_View, true);

            _View.Initialize(OnClearButton);

            PostViewInitialize();

             // Both listeners are added after the view is initialized and are removed in OnRemove
             // before the view is uninitialized.
             _UIOpcodeSignal.AddListener(OnUIOpcode);
            _GameUnloadedSignal.AddListener(OnGameUnloaded);
        }

        /// <summary>
        /// OnRemove.
        /// </summary>
        public override void OnRemove()
        {
             _UIOpcodeSignal.RemoveListener(OnUIOpcode);
            _GameUnloadedSignal.RemoveListener(OnGameUnloaded);

            _View.Uninitialize();

            PostViewUninitialize();
        }

        #endregion


        #region Signal Handlers
        /// <summary>
        /// Unloading cancels the cleaning program, so its overlay goes with it.
        /// </summary>
        private void OnGameUnloaded()
        {
            _View.Hide();
        }

        private void OnClearButton()
        {
            // The overlay is not hidden here, so closing it is left to a later opcode or to
            // unload.
            _ProblemUtils.ClearProblem();
        }

        private void OnUIOpcode(global::Com.Talletor.Idlemayor.UI.VM.Data.UIVMOpcodeData opcode)
        {
            // Opcodes other than ShowProblemCleaningOverlay match no case and are ignored.
            switch(opcode.Opcode)
            {
                case UIVMOpcodeTypes.ShowProblemCleaningOverlay:
                {
                    // This opcode must carry a UIVMOpcodeDataWithState, otherwise the cast throws.
                    UIVMOpcodeDataWithState opcodeData = (global::Com.Talletor.Idlemayor.UI.VM.Data.UIVMOpcodeDataWithState)opcode;

                    if (opcodeData.State)
                    {
						// The problem shown is the one at index RemainingProblemCount − 1, so
						// RemainingProblemCount must be at least 1 when the overlay is shown.
						var problem = _HappinessModel.GetProblem(_HappinessModel.RemainingProblemCount - 1);
                        // The problem's region coordinates give its tier, and the tier gives the
                        // display name.
                        int tier = _GameDataModel.GetRegionTier(problem.RegionColumn, problem.RegionRow);
                        string tierName = _GameDataModel.GetRegionTierName(tier);
                        string problemName = _LocalizationModel.GetString(_StringUtils.GetProblemNameKey(problem.Problem));
                        // The counter shows the current problem's position: with 5 in total and 3
                        // remaining it reads 3/5 (5 − 3 + 1), and with 1 remaining it reads 5/5.
                        string amount = $"{_HappinessModel.TotalProblemCount - _HappinessModel.RemainingProblemCount + 1}/{_HappinessModel.TotalProblemCount}";
                        _View.Show(problemName, tierName, "price", amount);
                    } 
                    else
                    {
                        _View.Hide();
                    }
                }
                break;
            }
        }
        #endregion
    }
}
