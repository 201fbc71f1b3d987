/*
 * Shows the donation popup for the donation selected in GameViewModel and handles its redeem
 * button. OnRegister wires the click handler into the view, formats the donation amount as money
 * text, and shows the popup. A click plays sounds, disables the button, and asks for coins to fly
 * from the button. Only when that flight completes is the redeem signal dispatched and the popup
 * hidden.
 */
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.UI.Donation.Views
{
    public class DonationPopupMediator : UIPopupMediatorBase
    {
        [Inject]
        private DonationPopupView _View;

        [Inject]
        private GameViewModel _GameViewModel;

        [Inject]
        private GameDonationModel _DonationModel;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
        private IUISoundService _SoundService;

        [Inject]
        private GameDonationSignals.Request.RedeemSelectedDonation _RedeemSelectedDonationSignal;

        [Inject]
        private Com.Talletor.Idlemayor.UI.Effects.Signals.UIEffectSignals.Request.FlyMoney _FlyMoneySignal;

        public override void OnRegister()
        {
            PreViewInitialize(_View, true);
            _View.Initialize(OnRedeemButtonClick);
            PostViewInitialize();

            // The amount is read once, when the popup registers, so the label shows the donation's
            // value at that moment.
            string amount = _StringUtils.GetMoneyString(_DonationModel.GetDonation(_GameViewModel.SelectedDonationId).Amount);
            
            _View.Setup("-citizen quote", amount);

            Show(_View);
        }

        public override void OnRemove()
        {
            _View.Uninitialize();
        }

        #region Private Methods

        private void OnRedeemButtonClick()
        {
            _SoundService.PlayEffect("RedeemMoney_SoundFX");
            _SoundService.PlayEffect("PopupClose_SoundFX");

            // Redeeming inside the flight's completion callback holds back the money update until
            // the coins arrive; DisableInput runs right after the request, so further clicks
            // during the flight can't start a second one.
            _FlyMoneySignal.Dispatch(_View.GetRedeemButtonPosition(), () =>
            {
                _RedeemSelectedDonationSignal.Dispatch();
                Hide(_View);
            });
            
            _View.DisableInput();
        }

        #endregion
    }
}
