/*
 * Mediator for the region purchase popup. It reads the selected region tier, prices it and checks
 * affordability. It then fills the view with the tier name, counts, formatted money price and
 * affordability flag before showing it. Closing plays a close sound and hides the popup.
 * Purchasing plays a select sound, dispatches the purchase request for the same tier and then
 * hides the popup.
 */
using UnityEngine;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Utilities;
using static Com.Talletor.Idlemayor.Game.Signals.GameRegionSignals.Request;

namespace Com.Talletor.Idlemayor.UI.Region.Views 
{
	#region Mediator
	
	public class PurchaseRegionPopupMediator : UIPopupMediatorBase 
	{
		#region Variables
		
		[Inject]
		private PurchaseRegionPopupView _View;
		
		[Inject]
		private GameSimulationModel _GameStateModel;
		
		[Inject]
		private GameRegionModel _RegionModel;
		
		[Inject]
		private GameDataModel _GameDataModel;
		
		[Inject]
		private GameRegionUtils _RegionUtils;
		
		[Inject]
		private GameSimulationUtils _SimulationUtils;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
		private IUISoundService _SoundService;
		
		[Inject]
		private PurchaseRegionTier _PurchaseRegionSignal;
		
		#endregion
		
		#region Methods
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			_View.Initialize(OnCloseButtonClick, OnPurchaseButtonClick);
            PostViewInitialize();
			
			// The tier is read here for display and read again in OnPurchaseButtonClick at
			// purchase time, so each use takes whatever the region model holds at that moment.
			var tier = _RegionModel.SelectedRegionTier;
			var price = _RegionUtils.CalculateRegionPrice(tier);
			var canAfford = _SimulationUtils.CanAfford(price);
			_View.Setup(_GameDataModel.GetRegionTierName(tier), 32, 1, _StringUtils.GetMoneyString(price.Money), canAfford);
			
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
		
		private void OnPurchaseButtonClick()
		{
            _SoundService.PlayEffect("UISelect_SoundFX");
			_PurchaseRegionSignal.Dispatch(_RegionModel.SelectedRegionTier);
			Hide(_View);
		}
		
		#endregion
	}
	
	#endregion
}
