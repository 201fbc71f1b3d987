/*
 * Popup view for a level-up: it localizes its title, info and button labels, attaches the
 * mediator's click listener, and in Setup shows the new level and the formatted reward.
 */
using Ralviria.Unity.UI.Views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Experience.Views
{
    public class LevelUpPopupView : UIPopupViewBase
    {
        [SerializeField]
        private Text _LevelLabel;

        [SerializeField]
        private Text _TitleLabel;

        [SerializeField]
        private Text _InfoLabel;

        [SerializeField]
        private Button _LevelUpButton;

        [SerializeField]
        private Text _LevelUpButtonLabel;

        [SerializeField]
        private Text _RewardAmountLabel;

        public void Initialize(UnityAction onLevelUpButtonClickListener)
        {
            _ViewLocalizedItem.AddStaticLabel(_TitleLabel, "leveluppopup_title");
            _ViewLocalizedItem.AddStaticLabel(_InfoLabel, "leveluppopup_info");
            // The button reuses the donation popup's localization key, so both buttons show the
            // same text.
            _ViewLocalizedItem.AddStaticLabel(_LevelUpButtonLabel, "donationpopup_buttonlabel");

            _LevelUpButton.onClick.AddListener(onLevelUpButtonClickListener);
        }

        public void Uninitialize()
        {
        }

        public void Setup(int level, string rewardAmount)
        {
            // Concatenating with an empty string turns the int into its text form.
            _LevelLabel.text = "" + level;
            _RewardAmountLabel.text = rewardAmount;
        }

        /// <summary>
        /// Returns the world-space center of the button, in the same way the donation view does for
        /// its redeem button.
        /// </summary>
        public Vector3 GetLevelUpButtonPosition()
        {
            RectTransform buttonRectTransform = (RectTransform)_LevelUpButton.transform;

            return buttonRectTransform.TransformPoint(buttonRectTransform.rect.center);
        }
    }
}
