/*
 * Keeps the main game screen's header in step with the game models and opens popups in response to
 * game events. OnRegister wires the view's three button callbacks and subscribes eighteen response
 * signals, and OnRemove unsubscribes the same eighteen before the view is torn down. OnGameLoaded
 * pushes a full snapshot of experience, population, money, gold, income rate, happiness and unlock
 * state into the view. The other handlers refresh only the part their signal touches, mostly
 * reading current values from the injected models rather than from the signal arguments. Popups
 * are opened by dispatching ShowPopup with a view name and null as its second argument.
 */
namespace Com.Talletor.Idlemayor.UI.Game.Views {

    using Ralviria.Unity.MVC.Signaling;
    using Ralviria.Unity.Logging;
    using Ralviria.Unity.UI.Services.Api;
    using Ralviria.Unity.UI.Signals;
    using Ralviria.Unity.UI.Views;
	using Com.Talletor.Idlemayor.Game.Models.Impl;
    using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
    using Com.Talletor.Idlemayor.Game.Signals;
    using Com.Talletor.Idlemayor.Game.Utilities;
    using Com.Talletor.Idlemayor.Game.Models.VO;
    using UnityEngine;
	using Com.Talletor.Idlemayor.Game.Constants;

    /// <summary>
    /// GameScreenMediator (UIMediator).
    /// </summary>
	public class GameScreenMediator : UIMediatorBase {

        /// <summary>
        /// View
        /// </summary>
        [Inject]
        private GameScreenView _View;

        /// <summary>
        /// Models
        /// </summary>
        [Inject]
        private GameResourceModel _GameResourceModel;
        /// <summary>
        /// The models are only read here and nothing in this class writes them, so every value
        /// shown is whatever the simulation last stored.
        /// </summary>
        [Inject]
        private GameDataModel     _GameDataModel;
        [Inject]
        private GameExperienceModel _ExperienceModel;
        [Inject]
        private GameHappinessModel  _HappinessModel;
        [Inject]
        private GameResearchModel _ResearchModel;
        [Inject]
        private GameResidencyModel _ResidencyModel;
        [Inject]
        private GameSimulationModel   _SimulationModel;
        [Inject]
        private GameWorldModel _WorldModel;

        /// <summary>
        /// Utilities
        /// </summary>
        [Inject]
        private GameSimulationUtils _SimulationUtils;
        /// <summary>
        /// Turns raw numbers into display strings, so the view receives ready text for the money,
        /// gold, income rate and happiness labels.
        /// </summary>
        [Inject]
        private StringUtils  _StringUtils;
        [Inject]
        private GameRewardUtils   _RewardUtils;
        [Inject]
        private GameExperienceUtils _ExperienceUtils;
        [Inject]
        private GameResearchUtils _ResearchUtils;
        [Inject]
        private GameHappinessUtils _HappinessUtils;

        /// <summary>
        /// Common
        /// </summary>
        [Inject]
        private InfoLogger _InfoLogger;

        /// <summary>
        /// UI Services
        /// </summary>
        [Inject]
        private IUISoundService _SoundService;

        /// <summary>
        /// System Signals
        /// </summary>
        [Inject]
        private UISystemSignals.ShowPopup _ShowPopupSignal;

        /// <summary>
        /// Signals Game
        /// </summary>
        [Inject]
        private GameSaveSignals.Response.GameLoaded _GameLoadedSignal;
        [Inject]
        private GameSaveSignals.Response.GameUnloaded _GameUnloadedSignal;

        [Inject]
        private GameWorldSignals.Response.NodeSelected _NodeSelectedSignal;
        [Inject]
        private GameWorldSignals.Response.NodeUnselected _NodeUnselectedSignal;

        [Inject]
        private GameRegionSignals.Response.RegionTierSelected _RegionTierSelectedSignal;

        [Inject]
        private GameSimulationSignals.Response.MoneySpend _MoneySpendSignal;
        [Inject]
        private GameSimulationSignals.Response.MoneyEarned _MoneyEarnedSignal;
        [Inject]
        private GameSimulationSignals.Response.GoldSpend _GoldSpendSignal;
        [Inject]
        private GameSimulationSignals.Response.GoldEarned _GoldEarnedSignal;

        [Inject]
        private GameExperienceSignals.Response.ExperienceGained _ExperienceGainedSignal;
        [Inject]
        private GameExperienceSignals.Response.LevelledUp _LevelledUpSignal;

        [Inject]
        private GameBuildingSignals.Response.BuildingBuilt _BuildingBuiltSignal;
        [Inject]
        private GameBuildingSignals.Response.BuildingUpgraded _BuildingUpgradedSignal;

        [Inject]
        private GameResearchSignals.Response.ResearchUnlocked _ResearchUnlockedSignal;
        [Inject]
        private GameResearchSignals.Response.ResearchPerformed _ResearchPerformedSignal;

        [Inject]
        private GameDonationSignals.Response.DonationSelected _DonationSelectedSignal;

        [Inject]
        private GameHappinessSignals.Response.HappinessUnlocked _HappinessUnlockedSignal;
        [Inject]
        private GameHappinessSignals.Response.HappinessIncreased _HappinessIncreasedSignal;

        public GameScreenMediator() : base() { }

        #region Implementation

        /// <summary>
        /// On register
        /// </summary>
		public override void OnRegister() {
            // The view is set up between PreViewInitialize and PostViewInitialize. Initialize also
            // hides the level-up button, happiness bar and research button, so they stay hidden
            // until OnGameLoaded or an unlock signal shows them.
            PreViewInitialize(_View, true);
            _View.Initialize(OnLevelUpReadyButtonClick, OnSettingsButtonClick, OnResearchsButtonListener);
            PostViewInitialize();

            // Listeners are added only after the view is initialized. Each one has a matching
            // RemoveListener in OnRemove, so a new signal needs an entry in both methods.
            _GameLoadedSignal.AddListener(OnGameLoaded);
            _GameUnloadedSignal.AddListener(OnGameUnloaded);

            _NodeSelectedSignal.AddListener(OnNodeSelected);
            _NodeUnselectedSignal.AddListener(OnNodeUnselected);

            _RegionTierSelectedSignal.AddListener(OnRegionTierSelected);

            _MoneySpendSignal.AddListener(OnMoneySpend);
            _MoneyEarnedSignal.AddListener(OnMoneyEarned);
            _GoldSpendSignal.AddListener(OnGoldSpend);
            _GoldEarnedSignal.AddListener(OnGoldEarned);

            _ExperienceGainedSignal.AddListener(OnExperienceGained);
            _LevelledUpSignal.AddListener(OnLevelledUp);

            _BuildingBuiltSignal.AddListener(OnBuildingBuilt);
            _BuildingUpgradedSignal.AddListener(OnBuildingUpgraded);

            _ResearchUnlockedSignal.AddListener(OnResearchUnlocked);
            _ResearchPerformedSignal.AddListener(OnResearchPerformed);

            _DonationSelectedSignal.AddListener(OnDonationSelected);

            _HappinessUnlockedSignal.AddListener(OnHappinessUnlocked);
            _HappinessIncreasedSignal.AddListener(OnHappinessIncreased);
		}

		/// <summary>
        /// On remove
        /// </summary>
		public override void OnRemove() {
            // Listeners are removed before the view is uninitialized, the reverse of the order
            // used in OnRegister.
            _GameLoadedSignal.RemoveListener(OnGameLoaded);
            _GameUnloadedSignal.RemoveListener(OnGameUnloaded);

            _NodeSelectedSignal.RemoveListener(OnNodeSelected);
            _NodeUnselectedSignal.RemoveListener(OnNodeUnselected);

            _RegionTierSelectedSignal.RemoveListener(OnRegionTierSelected);

            _MoneySpendSignal.RemoveListener(OnMoneySpend);
            _MoneyEarnedSignal.RemoveListener(OnMoneyEarned);
            _GoldSpendSignal.RemoveListener(OnGoldSpend);
            _GoldEarnedSignal.RemoveListener(OnGoldEarned);

            _ExperienceGainedSignal.RemoveListener(OnExperienceGained);
            _LevelledUpSignal.RemoveListener(OnLevelledUp);

            _BuildingBuiltSignal.RemoveListener(OnBuildingBuilt);
            _BuildingUpgradedSignal.RemoveListener(OnBuildingUpgraded);

            _ResearchUnlockedSignal.RemoveListener(OnResearchUnlocked);
            _ResearchPerformedSignal.RemoveListener(OnResearchPerformed);

            _DonationSelectedSignal.RemoveListener(OnDonationSelected);

            _HappinessUnlockedSignal.RemoveListener(OnHappinessUnlocked);
            _HappinessIncreasedSignal.RemoveListener(OnHappinessIncreased);

            _View.Uninitialize();
            PostViewUninitialize();
		}

        #endregion

        #region View Callbacks

        private void OnLevelUpReadyButtonClick() {
            // Each menu button plays the same select sound and then opens its popup by view name,
            // passing null as the second argument.
            _SoundService.PlayEffect("UISelect_SoundFX");
            _ShowPopupSignal.Dispatch("levelUp_PopupView", null);
        }

        private void OnSettingsButtonClick() {
            _SoundService.PlayEffect("UISelect_SoundFX");
            _ShowPopupSignal.Dispatch("Settings_PopupView", null);
        }

        private void OnResearchsButtonListener() {
            _SoundService.PlayEffect("UISelect_SoundFX");
            _ShowPopupSignal.Dispatch("Researchs_PopupView", null);
        }
        #endregion

        #region Signal Handlers
        private void OnGameLoaded() {
            // Progress is capped at 1 so the bar never draws past its maximum width, even when
            // experience already exceeds the level threshold. The cap applies only from above.
            _View.SetExperience(_ExperienceModel.Level, Mathf.Min(1.0f, _ExperienceUtils.GetLevelProgress()));
            // Level-up is ready once experience reaches the current level's max. For example, with
            // a max of 1000, experience of 1000 shows the button and 999 hides it.
            if (_ExperienceUtils.GetLevelMaxExperience(_ExperienceModel.Level) <= _ExperienceModel.Experience)
            {
                _View.ShowLevelUpButton(_ExperienceModel.Level);
            }
            else
            {
                _View.HideLevelUpButton();
            }

            // Population goes to the view as a raw double, and the view formats it.
            _View.SetPopulation(_ResidencyModel.Population);

            _View.SetMoney(_StringUtils.GetMoneyString(_SimulationModel.Money));
            _View.SetGold(_StringUtils.GetGoldString(_SimulationModel.Gold));
            // The income rate is the income of the last simulation update divided by the step
            // length in seconds: 30 earned over a 2-second step gives 15 per second. The same
            // expression is repeated in the money, building and research handlers.
            _View.SetIncomeRate(_StringUtils.GetIncomeRateString(_SimulationModel.SimulationLastUpdateIncome / _SimulationModel.Step.TotalSeconds));

            _View.SetHappiness(_StringUtils.GetPercentageString(_HappinessModel.Happiness), _HappinessUtils.GetHappinessLevel());
            // Unlocked features appear without animation on load. The unlock handlers below
            // animate the same elements when they unlock during play.
            if (_HappinessModel.IsHappinessUnlocked)
            {
                _View.ShowHappiness(animate: false);
            }

            if(_ResearchModel.IsResearchUnlocked)
            {
                _View.ShowResearchButton(animate: false);
            }
        }

        private void OnGameUnloaded()
        {
            // HideAll hides only the three elements that Initialize hides. The labels keep their
            // last values until the next load overwrites them.
            _View.HideAll();
        }
               
        private void OnNodeSelected()
        {
            // An empty node (BuildingTypes.None) opens the construction popup, and any built node
            // opens the upgrade popup. The node is read from the world model, not from the signal.
            BuildingTypes building = _WorldModel.SelectedNode.Data.Building;
            if(building == BuildingTypes.None)
            {
                _ShowPopupSignal.Dispatch("Construction_PopupView", null);
            }
            else
            {
                _ShowPopupSignal.Dispatch("UpgradeBuilding_PopupView", null);
            }
        }

        private void OnDonationSelected()
        {
            _ShowPopupSignal.Dispatch("Donation_PopupView", null);
        }

        private void OnNodeUnselected()
        {
        }

        private void OnMoneySpend(double remaining, double spend)
        {
            // The label text is taken from the model's current Money rather than from remaining,
            // while spend is passed through to the view.
            _View.MoneySpend(_StringUtils.GetMoneyString(_SimulationModel.Money), spend);
        }

        private void OnMoneyEarned(IncomeSource source, double newAmount, double earned)
        {
            // Each earning refreshes both the balance and the income rate label. The source,
            // newAmount and earned arguments are not used.
            _View.SetMoney(_StringUtils.GetMoneyString(_SimulationModel.Money));
            _View.SetIncomeRate(_StringUtils.GetIncomeRateString(_SimulationModel.SimulationLastUpdateIncome / _SimulationModel.Step.TotalSeconds));
        }

        private void OnGoldEarned(long newAmount, long earnedAmount)
        {
            // Unlike the money handlers, the gold handlers format the amounts carried by the
            // signal. After every gold change, research availability is rechecked to toggle the
            // research button's highlight.
            _View.GoldEarned(_StringUtils.GetGoldString(newAmount), _StringUtils.GetGoldString(earnedAmount));
            _View.ShowAvailableResearch(_ResearchUtils.IsThereAnAvailableResearch());
        }

        private void OnGoldSpend(long remainingAmount, long spendAmount)
        {
            _View.GoldSpend(_StringUtils.GetGoldString(remainingAmount), _StringUtils.GetGoldString(spendAmount));
            _View.ShowAvailableResearch(_ResearchUtils.IsThereAnAvailableResearch());
        }

		private void OnExperienceGained(long newValue, long gainedValue)
        {
			// When the threshold is reached, the button is shown and the bar is left as it is.
			// Otherwise only the bar and the level labels update.
			if (_ExperienceUtils.GetLevelMaxExperience(_ExperienceModel.Level) <= _ExperienceModel.Experience) {
                _View.ShowLevelUpButton(_ExperienceModel.Level);
            }
            else {
                _View.SetExperience(_ExperienceModel.Level, Mathf.Min(1.0f, _ExperienceUtils.GetLevelProgress()));
            }
        }

		private void OnLevelledUp(int newLevel)
        {
            // The bar is refreshed for the new level first. If experience already covers the new
            // level's max as well, the button stays up for a further level-up.
            _View.SetExperience(_ExperienceModel.Level, Mathf.Min(1.0f, _ExperienceUtils.GetLevelProgress()));

			if (_ExperienceUtils.GetLevelMaxExperience(_ExperienceModel.Level) <= _ExperienceModel.Experience) {
                _View.ShowLevelUpButton(_ExperienceModel.Level);
            }
            else {
                // Otherwise the full-bar state is swapped back to the normal fill, and the bar is
                // set again after the swap.
                _View.HideLevelUpButton();
                _View.SetExperience(_ExperienceModel.Level, Mathf.Min(1.0f, _ExperienceUtils.GetLevelProgress()));
            }
        }

        private void OnHappinessUnlocked()
        {
            _View.ShowHappiness(animate: true);
        }

        private void OnHappinessIncreased(double previousAmount, double newAmount, double gained)
        {
            // The text uses the signal's newAmount, but the sprite choice comes from the utils'
            // current happiness level.
            _View.SetHappiness(_StringUtils.GetPercentageString(newAmount), _HappinessUtils.GetHappinessLevel());
        }

		private void OnBuildingBuilt(int column, int row)
        {
            _View.SetPopulation(_ResidencyModel.Population);
            _View.SetIncomeRate(_StringUtils.GetIncomeRateString(_SimulationModel.SimulationLastUpdateIncome / _SimulationModel.Step.TotalSeconds));
        }

        private void OnBuildingUpgraded(int column, int row)
        {
            _View.SetPopulation(_ResidencyModel.Population);
            _View.SetIncomeRate(_StringUtils.GetIncomeRateString(_SimulationModel.SimulationLastUpdateIncome / _SimulationModel.Step.TotalSeconds));
        }

        private void OnResearchUnlocked()
        {
            // Passing true animates the button in, unlike the non-animated show on load.
            _View.ShowResearchButton(true);
        }

        private void OnResearchPerformed(GameResearchTypes research)
        {
            // The research's static data decides whether the header needs a refresh.
            ResearchDataVO data = _GameDataModel.GetResearch(research);
            // Only researches whose effect multiplies the total tax change the displayed income rate.
            if (data.Effect == ResearchEffects.TotalTaxAddMultiplier)
            {
                _View.SetIncomeRate(_StringUtils.GetIncomeRateString(_SimulationModel.SimulationLastUpdateIncome / _SimulationModel.Step.TotalSeconds));
            }
        }

        private void OnRegionTierSelected(int tier)
        {
            // The tier argument is not forwarded, and the popup is opened with null as its second
            // argument.
            _ShowPopupSignal.Dispatch("PurchaseRegion_PopupView", null);
        }
        #endregion
    }
}
