/*
 * Mediator that opens the happiness popup. On registration it initializes the view with its button
 * callback, fills the view from the happiness model and shows it. Pressing the button plays a
 * select sound, hides the popup and dispatches the request to start problem solving.
 */
using UnityEngine;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Requests;
using Com.Talletor.Idlemayor.Game.Utilities;
using UnityEngine.Events;

namespace Com.Talletor.Idlemayor.UI.Problem.Views 
{
	#region Mediator
	
	public class ProblemsPopupMediator : UIPopupMediatorBase 
	{
		#region Variables

        [Inject]
		private ProblemsPopupView _View;
        
        [Inject]
        private GameHappinessModel _HappinessModel;
        
        [Inject]
        private StringUtils _StringUtils;
        
        [Inject]
        private IUISoundService _SoundService;
        
        [Inject]
        private StartProblemSolving _StartProblemSolvingSignal;

        #endregion

        #region Methods

        public override void OnRegister()
        {
            // The view's Initialize sits between PreViewInitialize and PostViewInitialize. Setup
            // runs only after both, so the title label is already registered as dynamic before its
            // count parameter is set.
            PreViewInitialize(_View);
            _View.Initialize(OnShowProblemsButtonClick);
            PostViewInitialize();
            _View.Setup((float)(_HappinessModel.Happiness / GameConstants.Happiness.Maximum), _StringUtils.GetPercentageString(_HappinessModel.Happiness), _HappinessModel.TotalProblemCount);
            Show(_View);
		}

        public override void OnRemove()
        {
            _View.Uninitialize();
        }

        private void OnShowProblemsButtonClick()
        {
            _SoundService.PlayEffect("UISelect_SoundFX");
            Hide(_View);
            _StartProblemSolvingSignal.Dispatch();
        }

        #endregion
    }
	
	#endregion
}
