/*
 * Drives the upgrade popup for the building on _WorldModel.SelectedNode. It fills the view with
 * current and next-level population and income, the tax, the next level's price and gold reward,
 * and an affordability flag. It refreshes on every MoneyEarned and BuildingUpgraded signal, so the
 * popup stays open across repeated upgrades and shows the new level after each one. An upgrade
 * click plays a random sound, launches a gold fly effect when the next level pays gold, and
 * dispatches UpgradeBuilding with the node's coordinates. A flag tracks listener registration
 * because both closing and removal try to unsubscribe.
 */
using System;
using Ralviria.Unity.MVC.Signaling;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using static Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;
using static Com.Talletor.Idlemayor.UI.Effects.Signals.UIEffectSignals.Request;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class UpgradeBuildingPopupMediator : UIPopupMediatorBase
    {
        //---------------------Consts----------------------

        //----------------------Vars-----------------------

        [Inject]
        private UpgradeBuildingPopupView _View;



        [Inject]
        private GameWorldModel _WorldModel;



        [Inject]
        private GameBuildingUtils _BuildingUtils;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
        private GameRewardUtils _RewardUtils;

        [Inject]
        private GameSimulationUtils _SimulationUtils;

        [Inject]
        private GameQueryUtils _GameQueryUtils;

        [Inject]
        private IUISoundService _SoundService;



        [Inject]
        private MoneyEarned _MoneyEarnedSignal;

        [Inject]
        private BuildingUpgraded _BuildingUpgradedSignal;

        [Inject]
        private UpgradeBuilding _UpgradeBuildingSignal;

        [Inject]
        private UnselectNode _UnselectNodeSignal;

        [Inject]
        private FlyGold _FlyGoldSignal;



        /// <summary>
        /// True only between AddSignalListeners and the next RemoveSignalListeners. It lets the
        /// removal run once even though both the close click and OnRemove call it.
        /// </summary>
        private bool _ListenersAdded;

        //--------------------Methods----------------------

        public UpgradeBuildingPopupMediator() : base()
        {

        }

        public override void OnRegister()
        {
            PreViewInitialize(_View, true);
            _View.Initialize(OnCloseButtonClick, OnUpgradeButtonListener);
            PostViewInitialize();

            // Subscribing through AddSignalListeners rather than directly keeps _ListenersAdded in
            // step with the real registrations.
            AddSignalListeners();

            UpdateView();

            Show(_View);
        }

        public override void OnRemove()
        {
            // Does nothing if the close click already removed the listeners.
            RemoveSignalListeners();

            _View.Uninitialize();
        }

        //----------------------Events--------------------

        private void OnCloseButtonClick()
        {
            _SoundService.PlayEffect("PopupClose_SoundFX");

            _UnselectNodeSignal.Dispatch();

            // Listeners are dropped at close time, so a hidden popup no longer redraws on money or
            // upgrade signals; OnRemove's later call then finds the flag cleared.
            RemoveSignalListeners();

            Hide(_View);
        }

        private void OnUpgradeButtonListener()
        {
            // Random.Range with int arguments excludes the upper bound, so the result is 0 to 3
            // and one of the four cases always matches.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0: _SoundService.PlayEffect("BuildingUpgrade1_SoundFX"); break;
                case 1: _SoundService.PlayEffect("BuildingUpgrade2_SoundFX"); break;
                case 2: _SoundService.PlayEffect("BuildingUpgrade3_SoundFX"); break;
                case 3: _SoundService.PlayEffect("BuildingUpgrade4_SoundFX"); break;
            }

            // The reward for BuildingLevel + 1 is the one this click is buying. It is read before
            // UpgradeBuilding is dispatched, from the node data as it stands at the click.
            if (_RewardUtils.GetBuildingUpgrade(_WorldModel.SelectedNode.Data.Building, _WorldModel.SelectedNode.Data.BuildingLevel + 1).Gold > 0)
            {
                _SoundService.PlayEffect("GoldReward_SoundFX");

                // The fly effect starts at the upgrade button's world position.
                _FlyGoldSignal.Dispatch(_View.GetUpgradeButtonWorldPosition(), null);
            }

            // The popup is not hidden after upgrading; OnBuildingUpgraded redraws it for the new
            // level.
            _UpgradeBuildingSignal.Dispatch(_WorldModel.SelectedNode.Column, _WorldModel.SelectedNode.Row);
        }

        //---------------------Signal Listeners-----------------------

        private void AddSignalListeners()
        {
            _ListenersAdded = true;

            _MoneyEarnedSignal.AddListener(OnMoneyEarned);
            _BuildingUpgradedSignal.AddListener(OnBuildingUpgraded);
        }

        private void RemoveSignalListeners()
        {
            if (_ListenersAdded)
            {
                _ListenersAdded = false;

                _MoneyEarnedSignal.RemoveListener(OnMoneyEarned);
                _BuildingUpgradedSignal.RemoveListener(OnBuildingUpgraded);

            }
        }

        //----------------------Events--------------------

        private void OnMoneyEarned(IncomeSource source, double newAmount, double earned)
        {
            UpdateView();
        }

        /// <summary>
        /// Column and row are ignored, so an upgrade of any building redraws this popup.
        /// </summary>
        private void OnBuildingUpgraded(int column, int row)
        {
            UpdateView();
        }

        //----------------------Utility-------------------

        private void UpdateView()
        {
            var node = _WorldModel.SelectedNode;
            BuildingTypes type = node.Data.Building;

            // Example: at BuildingLevel 3 the view shows level 3 figures beside level 4 figures,
            // and the price and reward are those of level 4.
            int currentLevel = node.Data.BuildingLevel;
            double populationAdd = _BuildingUtils.CalculateBuildingPopulationAdd(type, currentLevel);
            double nextLevelPopulationAdd = _BuildingUtils.CalculateBuildingPopulationAdd(type, currentLevel + 1);
            double incomeAdd = _SimulationUtils.CalculateEarningPerCycleForBuilding(type, currentLevel);
            double nextLevelIncomeAdd = _SimulationUtils.CalculateEarningPerCycleForBuilding(type, currentLevel + 1);
            double taxAdd = _BuildingUtils.CalculateBuildingTaxAdd(type);
            Price upgradePrice = _BuildingUtils.CalculateBuildingPrice(type, currentLevel + 1);
            Reward upgradeReward = _RewardUtils.GetBuildingUpgrade(type, currentLevel + 1);
            // Affordability comes from the CanAffordBuildingUpgrade condition for this type;
            // upgradePrice only feeds the displayed cost.
            GameConditionData conditionData = new GameConditionDataWithBuilding(GameConditionTypes.CanAffordBuildingUpgrade, type);
            bool isAffordable = _GameQueryUtils.EvaluateCondition(conditionData);
            // A gold reward above zero also gives the button its milestone background when the
            // upgrade is affordable.
            _View.Setup(_LocalizationModel.GetString(_StringUtils.GetBuildingKey(type)), currentLevel, _StringUtils.GetPopulationString(populationAdd), _StringUtils.GetPopulationString(nextLevelPopulationAdd), _StringUtils.GetIncomeRateString(incomeAdd), _StringUtils.GetIncomeRateString(nextLevelIncomeAdd), _StringUtils.GetTaxAddString(taxAdd), _StringUtils.GetMoneyString(upgradePrice.Money), isAffordable, true, upgradeReward.Gold);
        }
    }
}
