/*
 * Mediator for the research list popup. On registration it adds a row for each research in game
 * data, with its localized name and effect, per-step effect, progress and total effect, then shows
 * the popup. Selecting a row plays a select sound and asks the UI system to show the detail popup,
 * passing a callback that stores the chosen research in the UI model. It then hides this list.
 */
using Ralviria.Unity.UI.Services.Api;
using static Ralviria.Unity.UI.Signals.UISystemSignals;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Common.Models.Impl;

namespace Com.Talletor.Idlemayor.UI.Research.Views 
{
	#region Mediator
	
	public class ResearchsPopupMediator : UIPopupMediatorBase 
	{
		#region Variables

		[Inject]
		private ResearchsPopupView _View;
		
		[Inject]
		private UIModel _UIModel;
		
		[Inject]
		private GameDataModel _GameDataModel;
		
		[Inject]
		private GameResearchModel _ResearchModel;
		
		[Inject]
		private GameResourceModel _GameResourceModel;
        
        [Inject]
        private StringUtils _StringUtils;
		
		[Inject]
		private IUISoundService _SoundService;
		
		[Inject]
		private ShowPopup _ShowPopupSignal;
		
		#endregion
		
		#region Methods
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			_View.Initialize(OnCloseButtonClick, OnItemSelected);
            PostViewInitialize();

            // One row per research in game data, in the enumerator's order.
            var enumerator = _GameDataModel.GetResearchEnumerator();
			while(enumerator.MoveNext())
			{
				var data = enumerator.Current;
                
                var research = data.ResearchType;
                var level = _ResearchModel.GetResearchLevel(research);

                // Progress is the level divided by 10, and the total is the per-step effect times
                // the level. At level 0 the bar is at its minimum size and the total is computed
                // from 0.
                _View.AddResearchItem(
                    research,
                    _LocalizationModel.GetString(_StringUtils.GetResearchKey(research)),
                    _LocalizationModel.GetString(_StringUtils.GetResearchEffectKey(data.Effect)),
                    _StringUtils.GetPercentageForNormalizedString(data.EffectPerStep),
                    level / 10f, 
                    _StringUtils.GetPercentageForNormalizedString(data.EffectPerStep * level),
                    _GameResourceModel.GetResearchIconPrefab(data.ResearchType));
			}
			
			Show(_View);
		}
		
		public override void OnRemove()
		{
			_View.Uninitialize();
		}
		
		private void OnCloseButtonClick()
		{
			_SoundService.PlayEffect("PopupClose_SoundFX");
			Hide(_View);
		}
		
		private void OnItemSelected(Com.Talletor.Idlemayor.Game.Constants.GameResearchTypes research)
		{
			_SoundService.PlayEffect("UISelect_SoundFX");
			// The selection is set inside the callback handed to the show request, not before
			// dispatch. Whether the detail mediator reads the new selection therefore depends on
			// when the UI system invokes that callback.
			_ShowPopupSignal.Dispatch("ResearchDetail_PopupView", 
				()=>
				{
					_UIModel.SetSelectedResearch(research);
				});
			Hide(_View);
		}
		
		#endregion
	}
	
	#endregion
}
