/*
 * Mediator for the detail popup of the research held in the UI model's selection. On registration
 * it reads that research's data and level, prices the next level, checks affordability and fills
 * the view, marking it maxed when the level equals the maximum. It then subscribes to the
 * research-performed and gold-earned signals. The research button only dispatches the perform
 * request, and the view is refreshed when the performed signal arrives. Every gold change
 * re-checks whether the next level is affordable, and OnRemove removes the subscriptions made in
 * OnRegister.
 */
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Response;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Common.Models.Impl;

namespace Com.Talletor.Idlemayor.UI.Research.Views 
{
	#region Mediator
	
	public class ResearchDetailPopupMediator : UIPopupMediatorBase 
	{
		#region Variables
		
		[Inject]
		private ResearchDetailPopupView _View;

        [Inject]
        private GameSimulationUtils _SimulationUtils;
		
		[Inject]
		private GameResearchUtils _ResearchUtils;
		
        [Inject]
        private StringUtils _StringUtils;
        
		[Inject]
		private IUISoundService _SoundService;
		
		[Inject]
		private GameResourceModel _GameResourceModel;
		
		[Inject]
		private UIModel _UIModel;
		
		[Inject]
		private GameDataModel _GameDataModel;
		
		[Inject]
		private GameResearchModel _ResearchModel;
		
		[Inject]
		private GoldEarned _GoldEarnedSignal;
		
		[Inject]
		private ResearchPerformed _ResearchPerformedSignal;
		
		[Inject]
		private PerformResearch _PerformResearchSignal;
		
		#endregion
		
		#region Methods
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			_View.Initialize(OnCloseButtonClick, OnUnlockButtonClick);
			PostViewInitialize();
			
            // The selection must be set before this mediator registers, since everything shown is
            // derived from it.
            var research = _UIModel.SelectedResearch;

			var data = _GameDataModel.GetResearch(research);
			var level = _ResearchModel.GetResearchLevel(research);
			// The price is for the next level, so a research at level 3 is priced at level 4.
			var price = _ResearchUtils.CalculateResearchPrice(_UIModel.SelectedResearch, level + 1);
			var canAfford = _SimulationUtils.CanAfford(price);

			// Progress is the level divided by 10, so level 4 fills 0.4 of the bar. The total
			// effect is the per-step effect times the level.
			_View.Setup(
				_LocalizationModel.GetString(_StringUtils.GetResearchKey(research)), 
				_LocalizationModel.GetString(_StringUtils.GetResearchEffectKey(data.Effect)),
				_StringUtils.GetPercentageForNormalizedString(data.EffectPerStep), 
				level / 10f, 
				_StringUtils.GetPercentageForNormalizedString(data.EffectPerStep * level), 
				_GameResourceModel.GetResearchSelectedIconPrefab(data.ResearchType), 
				_StringUtils.GetGoldString(price.Gold), 
				canAfford);
			
			// LevelMaxed must follow Setup, because Setup hides the maxed icon.
			if(level == GameConstants.Research.MaxLevel)
			{
				_View.LevelMaxed();
			}
            
            _ResearchPerformedSignal.AddListener(OnResearchPerformed);
            _GoldEarnedSignal.AddListener(OnGoldEarned);

			Show(_View);
		}
		
		public override void OnRemove()
		{
			_ResearchPerformedSignal.RemoveListener(OnResearchPerformed);
			_GoldEarnedSignal.RemoveListener(OnGoldEarned);
            
			_View.Uninitialize();
		}
		
		private void OnCloseButtonClick()
		{
			_SoundService.PlayEffect("PopupClose_SoundFX");
			Hide(_View);
		}
		
		private void OnUnlockButtonClick()
		{
			_SoundService.PlayEffect("UISelect_SoundFX");
			// No local state changes here; the popup updates only when the performed signal
			// arrives and OnResearchPerformed runs.
			_PerformResearchSignal.Dispatch(_UIModel.SelectedResearch);
		}
		
		private void OnResearchPerformed(GameResearchTypes research)
		{
			var data = _GameDataModel.GetResearch(research);
			var level = _ResearchModel.GetResearchLevel(research);
			var price = _ResearchUtils.CalculateResearchPrice(research, level + 1);
			var canAfford = _SimulationUtils.CanAfford(price);
			_View.LevelUpgraded(level / 10f, _StringUtils.GetPercentageForNormalizedString(data.EffectPerStep * level), 
				_StringUtils.GetGoldString(price.Gold), canAfford);
			
			if(level == GameConstants.Research.MaxLevel)
			{
				_View.LevelMaxed();
			}
        }

        private void OnGoldEarned(long newAmount, long earned)
        {
            var level = _ResearchModel.GetResearchLevel(_UIModel.SelectedResearch);
			// At the maximum level the button is already hidden, so no next-level price is
			// computed.
			if(level != GameConstants.Research.MaxLevel)
			{
                var price = _ResearchUtils.CalculateResearchPrice(_UIModel.SelectedResearch, level + 1);
                var canAfford = _SimulationUtils.CanAfford(price);
                _View.SetAffordable(canAfford);
            }
        }
        
        #endregion
    }
	
	#endregion
}
