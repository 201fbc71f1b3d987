/*
 * Popup view for a donation: it fills its labels and exposes the redeem button to the mediator.
 * Initialize localizes the title and button label and attaches the click listener, Setup writes
 * the info and amount text, and DisableInput blocks further clicks.
 */
using Ralviria.Unity.UI.Views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Donation.Views
{
    public class DonationPopupView : UIPopupViewBase
    {
        [SerializeField]
        private Text _TitleLabel;

        [SerializeField]
        private Text _InfoLabel;

        [SerializeField]
        private Button _RedeemButton;

        [SerializeField]
        private Text _RedeemButtonLabel;

        [SerializeField]
        private Text _RedeemAmountLabel;

        public void Initialize(UnityAction onRedeemButtonClickListener)
        {
            _ViewLocalizedItem.AddDynamicLabel(_TitleLabel, "donationpopup_title");
            _ViewLocalizedItem.AddStaticLabel(_RedeemButtonLabel, "donationpopup_buttonlabel");

            _RedeemButton.onClick.AddListener(onRedeemButtonClickListener);
        }

        public void Uninitialize()
        {
        }

        public void Setup(string info, string amount)
        {
            _InfoLabel.text = info;
            _RedeemAmountLabel.text = amount;
        }

        public void DisableInput()
        {
            _RedeemButton.interactable = false;
        }

        public Vector3 GetRedeemButtonPosition()
        {
            RectTransform buttonRectTransform = (RectTransform)_RedeemButton.transform;
            
            // Converts the center of the button's rect from local to world space, because the
            // rect's pivot need not be its center; this world point is where the money flight
            // starts.
            return buttonRectTransform.TransformPoint(buttonRectTransform.rect.center);
        }
    }
}
