/*
 * Presents the upgrade popup. Initialize localizes the level and button labels, wires the close
 * and upgrade buttons, and records the enabled sprites and colours that the prefab starts with.
 * Setup writes the figures and switches the next-level icons and labels, the upgrade button and
 * the cost between those recorded enabled styles and the configured disabled ones. An affordable
 * upgrade with a gold reward gets a separate milestone button background. The affordability flag
 * from the latest Setup gates each upgrade click, and an accepted click spawns the button effect
 * before calling back to the mediator.
 */
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class UpgradeBuildingPopupView : UIPopupViewBase
    {
        //---------------------Configuration----------------------

        [SerializeField]
        private Text _TitleLabel;

        [SerializeField]
        private Button _CloseButton;

        [SerializeField]
        private Text _LevelLabel;

        [SerializeField]
        private Text _PopulationAddLabel;

        [SerializeField]
        private Text _NextLevelPopulationAddLabel;

        [SerializeField]
        private Color _NextLevelPopulationAddLabelDisabledColor;

        [SerializeField]
        private Image _NextLevelPopulationAddIcon;

        [SerializeField]
        private Sprite _NextLevelPopulationAddIconDisabledSprite;

        [SerializeField]
        private Text _IncomeAddLabel;

        [SerializeField]
        private Text _NextLevelIncomeAddLabel;

        [SerializeField]
        private Color _NextLevelIncomeAddLabelDisabledColor;

        [SerializeField]
        private Image _NextLevelIncomeAddIcon;

        [SerializeField]
        private Sprite _NextLevelIncomeAddIconDisabledSprite;

        [SerializeField]
        private Text _TaxAddLabel;

        [SerializeField]
        private Button _UpgradeButton;

        [SerializeField]
        private Image _UpgradeButtonBackground;

        [SerializeField]
        private Sprite _UpgradeButtonDisabledBackground;

        /// <summary>
        /// Replaces the enabled background only when the upgrade is affordable and the reward gold
        /// is above zero; never shown while unaffordable.
        /// </summary>
        [SerializeField]
        private Sprite _UpgradeButtonMilestoneBackground;

        [SerializeField]
        private Text _UpgradeButtonLabel;

        [SerializeField]
        private Color _UpgradeButtonLabelDisabledColor;

        [SerializeField]
        private Text _UpgradeCostLabel;

        [SerializeField]
        private Color _UpgradeCostLabelDisabledColor;

        [SerializeField]
        private GameObject _GoldRewardContainer;

        [SerializeField]
        private Text _GoldRewardLabel;

        /// <summary>
        /// Prefab instantiated under the upgrade button on each accepted click.
        /// </summary>
        [SerializeField]
        private GameObject _UpgradeButtonEffect;

        //----------------------Vars-----------------------

        private Sprite _UpgradeButtonEnabledBackground;
        private Color _NextLevelPopulationAddLabelEnabledColor;
        private Sprite _NextLevelPopulationAddIconEnabledSprite;
        private Color _NextLevelIncomeAddLabelEnabledColor;
        private Sprite _NextLevelIncomeAddIconEnabledSprite;
        private Color _UpgradeButtonLabelEnabledColor;
        private Color _UpgradeCostLabelEnabledColor;

        /// <summary>
        /// Last affordability given to Setup, read when the upgrade button is clicked; false until
        /// the first Setup.
        /// </summary>
        private bool _IsAffordable;

        //--------------------Methods----------------------

        public UpgradeBuildingPopupView()
        {

        }

        //----------------------Events----------------------

        public void Initialize(UnityAction onCloseButtonListener, System.Action onUpgradeButtonListener)
        {
            // Dynamic label: its level value is supplied later through SetDynamicLabelParameters
            // in Setup.
            _ViewLocalizedItem.AddDynamicLabel(_LevelLabel, "game_menu_level");
            _ViewLocalizedItem.AddStaticLabel(_UpgradeButtonLabel, "game_menu_upgrade");

            _CloseButton.onClick.AddListener(onCloseButtonListener);
            // Clicks are filtered here instead of making the Button non-interactable. Refused
            // clicks therefore still show the not-usable effect and never reach the mediator.
            _UpgradeButton.onClick.AddListener(() =>
            {
                if (_IsAffordable)
                {
                    // The effect is parented to the button, so it plays at the button's position,
                    // and its own script destroys it.
                    Instantiate(_UpgradeButtonEffect, _UpgradeButton.transform);

                    onUpgradeButtonListener();
                }
                else
                {
                    UIEffectsUtil.AddNotUsable(_UpgradeButton.gameObject, null);
                }
            });

            // Must run before the first Setup, which overwrites these same sprites and colours
            // with disabled values.
            _UpgradeButtonEnabledBackground = _UpgradeButtonBackground.sprite;
            _NextLevelPopulationAddLabelEnabledColor = _NextLevelPopulationAddLabel.color;
            _NextLevelPopulationAddIconEnabledSprite = _NextLevelPopulationAddIcon.sprite;
            _NextLevelIncomeAddLabelEnabledColor = _NextLevelIncomeAddLabel.color;
            _NextLevelIncomeAddIconEnabledSprite = _NextLevelIncomeAddIcon.sprite;
            _UpgradeButtonLabelEnabledColor = _UpgradeButtonLabel.color;
            _UpgradeCostLabelEnabledColor = _UpgradeCostLabel.color;
        }

        public void Uninitialize()
        {

        }

        //-----------------Public View Controls ------------------------

        public void Setup(string name, int level, string populationAdd, string nextLevelPopulationAdd, string incomeAdd, string nextLevelIncomeAdd, string taxAdd, string upgradeCost, bool isAffordable, bool isJustUpgraded, long goldReward)
        {
            _TitleLabel.text = name;

            _ViewLocalizedItem.SetDynamicLabelParameters(_LevelLabel, level);
            _PopulationAddLabel.text = populationAdd;
            _NextLevelPopulationAddLabel.text = nextLevelPopulationAdd;
            _IncomeAddLabel.text = incomeAdd;
            _NextLevelIncomeAddLabel.text = nextLevelIncomeAdd;
            _TaxAddLabel.text = taxAdd;
            _UpgradeCostLabel.text = upgradeCost;

            _IsAffordable = isAffordable;

            // Both next-level rows and the button follow the same flag; the current-level labels
            // keep their styling in either state.
            if (_IsAffordable)
            {
                _NextLevelPopulationAddIcon.sprite = _NextLevelPopulationAddIconEnabledSprite;
                _NextLevelPopulationAddLabel.color = _NextLevelPopulationAddLabelEnabledColor;
                _NextLevelIncomeAddIcon.sprite = _NextLevelIncomeAddIconEnabledSprite;
                _NextLevelIncomeAddLabel.color = _NextLevelIncomeAddLabelEnabledColor;
                // Example: affordable with goldReward 10 gives the milestone background;
                // affordable with 0 gives the recorded enabled one.
                if (goldReward > 0)
                {
                    _UpgradeButtonBackground.sprite = _UpgradeButtonMilestoneBackground;
                }
                else
                {
                    _UpgradeButtonBackground.sprite = _UpgradeButtonEnabledBackground;
                }
                _UpgradeButtonLabel.color = _UpgradeButtonLabelEnabledColor;
                _UpgradeCostLabel.color = _UpgradeCostLabelEnabledColor;
            }
            else
            {
                _NextLevelPopulationAddIcon.sprite = _NextLevelPopulationAddIconDisabledSprite;
                _NextLevelPopulationAddLabel.color = _NextLevelPopulationAddLabelDisabledColor;
                _NextLevelIncomeAddIcon.sprite = _NextLevelIncomeAddIconDisabledSprite;
                _NextLevelIncomeAddLabel.color = _NextLevelIncomeAddLabelDisabledColor;
                _UpgradeButtonBackground.sprite = _UpgradeButtonDisabledBackground;
                _UpgradeButtonLabel.color = _UpgradeButtonLabelDisabledColor;
                _UpgradeCostLabel.color = _UpgradeCostLabelDisabledColor;
            }

            // The badge is independent of affordability. A reward of 10 shows "+10" even when the
            // button is disabled, and zero or negative hides it.
            if (goldReward > 0)
            {
                _GoldRewardContainer.SetActive(true);
                _GoldRewardLabel.text = "+" + goldReward;
            }
            else
            {
                _GoldRewardContainer.SetActive(false);
            }
        }

        public Vector3 GetUpgradeButtonWorldPosition()
        {
            RectTransform rt = (RectTransform)_UpgradeButton.transform;
            // Converts the rect centre from local space to world space; the mediator uses it as
            // the start point of the gold fly effect.
            return rt.TransformPoint(rt.rect.center);
        }
    }
}
