/*
 * Displays the game screen header: the experience bar and level labels, population, money, gold,
 * income rate, the happiness bar, and the settings and research buttons. It holds no game state.
 * The mediator calls Initialize once with the three button callbacks, then pushes preformatted
 * strings and numbers through the Set and Show methods. Level-up readiness is shown by swapping
 * the partial fill and level labels for a full bar, a waving next-level marker and the level-up
 * button, and HideLevelUpButton swaps them back. The Get methods return the world-space centres of
 * header elements.
 */
namespace Com.Talletor.Idlemayor.UI.Game.Views {

	using Ralviria.Unity.UI.Views;
    using DG.Tweening;
    using Com.Talletor.Idlemayor.UI.Common.Utilities;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// GameScreen_View - View of the GameScreen_View.
    /// </summary>
    public class GameScreenView : UIScreenViewBase {

        // Constants ------------------------------------------------------------------------------

        private const float SHOW_BUTTON_ANIMATION_DURATION = 0.5f;
        /// <summary>
        /// Used for both the happiness bar and the research button pop-in, which scale from zero to
        /// one over 0.5 seconds.
        /// </summary>
        private const Ease SHOW_BUTTON_ANIMATION_EASE = Ease.OutElastic;

        // Variables ------------------------------------------------------------------------------

        [Header("Header")]
        [SerializeField] private Button _TownButton;

        /// <summary>
        /// These set the fill width at progress 0 and at progress 1, and SetExperience interpolates
        /// between them.
        /// </summary>
        [SerializeField] private float _ExperienceBarMinSize;
        [SerializeField] private float _ExperienceBarMaxSize;
        [SerializeField] private Image _ExperienceBarFill;
        [SerializeField] private Image _ExperienceBarFull;
        [SerializeField] private GameObject _CurrentLevelContainer;
        [SerializeField] private Text _CurrentLevelLabel;
        [SerializeField] private GameObject _NextLevelContainer;
        [SerializeField] private Text _NextLevelLabel;
        [SerializeField] private GameObject _NextLevelReadyContainer;
        [SerializeField] private Text _NextLevelReadyLabel;
        [SerializeField] private Button _LevelUpReadyButton;
        [SerializeField] private Text _LevelUpReadyButtonLabel;
        [SerializeField] private float _PopulationBarMinSize;
        [SerializeField] private float _PopulationBarMaxSize;
        [SerializeField] private Image _PopulationBarFill;
        [SerializeField] private Text _PopulationLabel;
        [SerializeField] private Text _MoneyLabel;
        [SerializeField] private Text _IncomeRateLabel;
        [SerializeField] private Text _GoldLabel;

        [SerializeField] private GameObject _HappinessBar;
        [SerializeField] private Image _HappinessBackground;
        /// <summary>
        /// Both sprite arrays are indexed by the happiness level passed to SetHappiness, so each
        /// needs an entry for every level it can receive.
        /// </summary>
        [SerializeField] private Sprite[] _HappinessBackgroundSprites;
        [SerializeField] private Image _HappinessIcon;
        [SerializeField] private Sprite[] _HappinessIconSprites;
        [SerializeField] private Text _HappinessLabel;

        [Header("Footer")]
        [SerializeField] private Image _CycleTimerFill;

        [Header("Content")]
        [SerializeField] private GameObject _Content;

        [Header("Menus")]
        [SerializeField] private Button _SettingsButton;
        [SerializeField] private Button _ResearchesButton;

        #region Initialization

        public void Initialize(UnityEngine.Events.UnityAction onLevelUpReadyButtonListener, UnityEngine.Events.UnityAction onSettingsButtonListener, UnityEngine.Events.UnityAction onResearchsButtonListener)
        {
            _LevelUpReadyButton.onClick.AddListener(onLevelUpReadyButtonListener);
            // The level-up button, happiness bar and research button all start hidden, and HideAll
            // returns the same three to this state.
            _LevelUpReadyButton.gameObject.SetActive(false);
            _ViewLocalizedItem.AddStaticLabel(_LevelUpReadyButtonLabel, "levleup_button_label", false);

            _SettingsButton.onClick.AddListener(onSettingsButtonListener);

            _HappinessBar.SetActive(false);

            _ResearchesButton.onClick.AddListener(onResearchsButtonListener);
            _ResearchesButton.gameObject.SetActive(false);
        }

        public void Uninitialize()
        {
        }

        public void HideAll()
        {
            _LevelUpReadyButton.gameObject.SetActive(false);

            _HappinessBar.SetActive(false);

            _ResearchesButton.gameObject.SetActive(false);
        }

        #endregion

        #region Update Callbacks

        public void SetExperience(int currentLevel, float progress)
        {
            // The fill width is a linear interpolation: with min 20, max 220 and progress 0.25 it
            // is 20 + 200 × 0.25 = 70. Progress above 1 would overshoot max, which is why the
            // mediator caps it.
            float size = _ExperienceBarMinSize + (_ExperienceBarMaxSize - _ExperienceBarMinSize) * progress;
            _ExperienceBarFill.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
            _CurrentLevelLabel.text = currentLevel.ToString();
            // Both next-level labels show currentLevel + 1, so level 4 shows 5.
            _NextLevelLabel.text = (currentLevel + 1).ToString();
            _NextLevelReadyLabel.text = (currentLevel + 1).ToString();
        }

        public void ShowLevelUpButton(int currentLevel)
        {
            _CurrentLevelContainer.SetActive(false);
            _NextLevelContainer.SetActive(false);
            
            _NextLevelReadyContainer.SetActive(true);
            // The waving effect is attached to the ready marker while it is shown and removed
            // again in HideLevelUpButton.
            UIWavingEffectScript.Add(_NextLevelReadyContainer).SetTarget(_NextLevelReadyContainer);
            
            // The full image replaces the partial fill, so the bar looks complete whatever width
            // the fill was last given.
            _ExperienceBarFill.gameObject.SetActive(false);
            _ExperienceBarFull.gameObject.SetActive(true);

            _LevelUpReadyButton.gameObject.SetActive(true);

            _CurrentLevelLabel.text = currentLevel.ToString();
            _NextLevelLabel.text = (currentLevel + 1).ToString();
            _NextLevelReadyLabel.text = (currentLevel + 1).ToString();

        }

        public void HideLevelUpButton()
        {
            _CurrentLevelContainer.SetActive(true);
            _NextLevelContainer.SetActive(true);
            
            _NextLevelReadyContainer.SetActive(false);
            UIWavingEffectScript.Remove(_NextLevelReadyContainer);
            
            _ExperienceBarFill.gameObject.SetActive(true);
            _ExperienceBarFull.gameObject.SetActive(false);

            _LevelUpReadyButton.gameObject.SetActive(false);
        }
        
        public void SetPopulation(double currentPopulation)
        {
            // "N0" rounds to whole numbers with the current culture's group separators, so 12345.6
            // becomes 12,346 under an English culture.
            _PopulationLabel.text = currentPopulation.ToString("N0");
            // Rebuilding the layout at once lets the surrounding layout resize to the new text
            // width in the same frame.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(_PopulationLabel.rectTransform);
        }

        public void SetMoney(string amount)
        {
            _MoneyLabel.text = amount;
        }

        public void MoneySpend(string remaining, double spend)
        {
            // Only the remaining amount is shown, and spend is not displayed. GoldEarned and
            // GoldSpend likewise show only the new total.
            _MoneyLabel.text = remaining;
        }

        public void SetGold(string amount)
        {
            _GoldLabel.text = amount;
        }

        public void GoldEarned(string amount, string earned)
        {
            _GoldLabel.text = amount;
        }

        public void GoldSpend(string amount, string spend)
        {
            _GoldLabel.text = amount;
        }

        public void SetIncomeRate(string rate)
        {
            _IncomeRateLabel.text = rate;
        }
             
        public void ShowHappiness(bool animate)
        {
            _HappinessBar.SetActive(true);

            if (animate)
            {
                // Starting at zero scale and tweening to one with the elastic ease makes the bar
                // pop in. Without animate, the current scale is left untouched.
                _HappinessBar.transform.localScale = Vector3.zero;
                _HappinessBar.transform.DOScale(Vector3.one, SHOW_BUTTON_ANIMATION_DURATION).SetEase(SHOW_BUTTON_ANIMATION_EASE);
            }
        }

        public void SetHappiness(string amount, int level)
        {
            _HappinessLabel.text = amount;
            // level must be a valid index into both sprite arrays.
            _HappinessBackground.sprite = _HappinessBackgroundSprites[level];
            _HappinessIcon.sprite = _HappinessIconSprites[level];
        }

        public void ShowResearchButton(bool animate)
        {
            _ResearchesButton.gameObject.SetActive(true);

            if (animate)
            {
                _ResearchesButton.transform.localScale = Vector3.zero;
                _ResearchesButton.transform.DOScale(Vector3.one, SHOW_BUTTON_ANIMATION_DURATION).SetEase(SHOW_BUTTON_ANIMATION_EASE);
            }
        }

        public void ShowAvailableResearch(bool state)
        {
            // This needs a UIWavingEffectScript component on the research button. Enabling or
            // disabling it toggles the highlight without hiding the button.
            _ResearchesButton.GetComponent<UIWavingEffectScript>().enabled = state;
        }

        public void SetCycleBar(float value)
        {
            _CycleTimerFill.fillAmount = value;
        }

        public void CycleCompleted()
        {
        }
        #endregion

        #region Get Callbacks

        public Vector3 GetResearchPopupButtonWorldPosition()
        {
            RectTransform rectTransform = (RectTransform)_ResearchesButton.transform;
            // rect.center is in the element's local space, so TransformPoint gives its world-space
            // centre. Each Get method uses this pattern, and each cast assumes the element has a
            // RectTransform.
            return rectTransform.TransformPoint(rectTransform.rect.center);
        }

        public Vector3 GetMoneyBarWorldPosition()
        {
            RectTransform rectTransform = (RectTransform)_MoneyLabel.transform;
            return rectTransform.TransformPoint(rectTransform.rect.center);
        }

        public Vector3 GetGoldBarWorldPosition()
        {
            RectTransform rectTransform = (RectTransform)_GoldLabel.transform;
            return rectTransform.TransformPoint(rectTransform.rect.center);
        }

        public Vector3 GetHappinessBarWorldPosition()
        {
            RectTransform rectTransform = (RectTransform)_HappinessBar.transform;
            return rectTransform.TransformPoint(rectTransform.rect.center);
        }

        public Vector3 GetLevelUpButtonReadyPosition()
        {
            RectTransform rectTransform = (RectTransform)_LevelUpReadyButton.transform;
            return rectTransform.TransformPoint(rectTransform.rect.center);
        }
        #endregion
    }
}
