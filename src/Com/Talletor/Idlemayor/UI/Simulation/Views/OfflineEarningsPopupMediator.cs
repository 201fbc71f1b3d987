/*
 * Shows the offline earnings popup, with the offline duration and earnings from the simulation
 * model formatted as strings. Redeem plays a sound and starts a flying-money effect from the
 * redeem button. The earnings are redeemed and the popup hidden only inside the effect's
 * completion callback.
 */
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Effects.Signals;

namespace Com.Talletor.Idlemayor.UI.Simulation.Views
{
	public class OfflineEarningsPopupMediator : UIPopupMediatorBase
	{
		[Inject] private OfflineEarningsPopupView _View;
		[Inject] private GameSimulationModel _GameStateModel;
		[Inject] private StringUtils _StringUtils;
		[Inject] private IUISoundService _SoundService;
		[Inject] private RedeemOfflineEarning _RedeemOfflineEarningSignal;
		[Inject] private UIEffectSignals.Request.FlyMoney _FlyMoneySignal;
		
		public override void OnRegister()
		{
			PreViewInitialize(_View);
			
			_View.Initialize(OnRedeemButtonClick);
			
			PostViewInitialize();

			_View.Setup(_StringUtils.GetDurationString(_GameStateModel.OfflineDuration), _StringUtils.GetMoneyString(_GameStateModel.OfflineEarnings));

			Show(_View);
		}

		public override void OnRemove()
		{
			_View.Uninitialize();
		}
		
		void OnRedeemButtonClick()
		{
			_SoundService.PlayEffect("RedeemMoney_SoundFX");
			_FlyMoneySignal.Dispatch(_View.GetRedeemButtonPosition(), () =>
			{
				_RedeemOfflineEarningSignal.Dispatch();
				Hide(_View);
			});
			
			// Runs right after the effect starts, so the button stops responding while the
			// animation plays and a second click cannot start another effect or redeem again.
			_View.DisableInput();
		}
	}
}
