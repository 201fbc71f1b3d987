/*
 * Presents the new-building popup. Initialize wires the close and build buttons and records the
 * build button's enabled sprite and colours from the prefab. Setup, called by the mediator on each
 * refresh, writes the labels and switches between those recorded enabled styles and the configured
 * disabled ones. The affordability flag stored by Setup gates the build click, so the callback
 * runs only while the last Setup reported the building as affordable.
 */
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class NewBuildingPopupView : UIPopupViewBase
    {
        //---------------------Configuration----------------------

        [SerializeField]
        private Text _Title;

        [SerializeField]
        private Button _CloseButton;

        [SerializeField]
        private Text _PopulationAddLabel;

        [SerializeField]
        private Text _TaxAddLabel;

        [SerializeField]
        private Button _BuildButton;

        [SerializeField]
        private Image _BuildButtonBackground;

        /// <summary>
        /// Assigned in the inspector; the enabled counterparts are not configured but read from the
        /// components in Initialize.
        /// </summary>
        [SerializeField]
        private Sprite _BuildButtonDisabledBackground;

        [SerializeField]
        private Text _BuildButtonLabel;

        [SerializeField]
        private Color _BuildButtonLabelDisabledColor;

        [SerializeField]
        private Text _BuildCostLabel;

        [SerializeField]
        private Color _BuildCostLabelDisabledColor;

        [SerializeField]
        private GameObject _GoldRewardContainer;

        [SerializeField]
        private Text _GoldRewardLabel;

        //----------------------Vars-----------------------

        private Sprite _BuildButtonEnabledBackground;
        private Color _BuildButtonLabelEnabledColor;
        private Color _BuildCostLabelEnabledColor;

        /// <summary>
        /// Last affordability passed to Setup, read by the build button handler at click time;
        /// false until Setup first runs.
        /// </summary>
        private bool _IsAffordable;

        //--------------------Methods----------------------

        public NewBuildingPopupView()
        {

        }

        //----------------------Events----------------------

        public void Initialize(UnityAction onCloseButtonListener, UnityAction onBuildButtonListener)
        {
            _ViewLocalizedItem.AddStaticLabel(_BuildButtonLabel, "game_menu_build");

            _CloseButton.onClick.AddListener(onCloseButtonListener);
            // The wrapper checks affordability on each click instead of making the Button
            // non-interactable. Refused clicks therefore still register and play the not-usable
            // effect, and they never reach the mediator.
            _BuildButton.onClick.AddListener(() =>
            {
                if (_IsAffordable)
                {
                    onBuildButtonListener.Invoke();
                }
                else
                {
                    UIEffectsUtil.AddNotUsable(_BuildButton.gameObject, null);
                }
            });

            // These captures must happen before any Setup call. Setup overwrites the same sprite
            // and colours with disabled values, and the originals would otherwise be lost.
            _BuildButtonEnabledBackground = _BuildButtonBackground.sprite;
            _BuildButtonLabelEnabledColor = _BuildButtonLabel.color;
            _BuildCostLabelEnabledColor = _BuildCostLabel.color;
        }

        public void Uninitialize()
        {

        }

        //-----------------Public View Controls ------------------------

        public void Setup(string name, string populationAdd, string taxAdd, string buildCost, bool isAffordable, long goldReward)
        {
            // Each Setup re-activates the popup object.
            gameObject.SetActive(true);

            _Title.text = name;
            _PopulationAddLabel.text = populationAdd;
            _TaxAddLabel.text = taxAdd;
            _BuildCostLabel.text = buildCost;

            _IsAffordable = isAffordable;

            if (_IsAffordable)
            {
                _BuildButtonBackground.sprite = _BuildButtonEnabledBackground;
                _BuildButtonLabel.color = _BuildButtonLabelEnabledColor;
                _BuildCostLabel.color = _BuildCostLabelEnabledColor;
            }
            else
            {
                _BuildButtonBackground.sprite = _BuildButtonDisabledBackground;
                _BuildButtonLabel.color = _BuildButtonLabelDisabledColor;
                _BuildCostLabel.color = _BuildCostLabelDisabledColor;
            }

            // A reward of zero or less hides the badge; for example, a reward of 25 sets the label
            // to "+25".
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

        public Vector3 GetBuildButtonWorldPosition()
        {
            // Takes the centre of the button's rect in its local space and converts it to world
            // space, for effects that must start at the button.
            RectTransform rt = (RectTransform)_BuildButton.transform;
            return rt.TransformPoint(rt.rect.center);
        }
    }
}
