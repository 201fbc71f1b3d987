/*
 * Drives the popup for building a new building of type _UIModel.SelectedBuilding on
 * _WorldModel.SelectedNode. It fills the view with the level-1 population, tax, price, gold reward
 * and an affordability flag. It refills those figures on every MoneyEarned signal, so the build
 * button follows the player's money while the popup is open. The view reports close and build
 * clicks back here. A build dispatches BuildBuilding for the selected node, clears the selection
 * and hides the popup.
 */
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
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Common.Models.Impl;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class NewBuildingPopupMediator : UIPopupMediatorBase
    {
        //---------------------Consts----------------------

        //----------------------Vars-----------------------

        [Inject]
        private NewBuildingPopupView _View;



        [Inject]
        private UIModel _UIModel;

        [Inject]
        private GameWorldModel _WorldModel;



        [Inject]
        private GameBuildingUtils _BuildingUtils;

        [Inject]
        private GameRewardUtils _RewardUtils;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
        private GameQueryUtils _GameQueryUtils;

        [Inject]
        private IUISoundService _SoundService;



        [Inject]
        private MoneyEarned _MoneyEarnedSignal;

        [Inject]
        private BuildBuilding _BuildBuildingSignal;

        [Inject]
        private UnselectNode _UnselectNodeSignal;



        //--------------------Methods----------------------

        public NewBuildingPopupMediator() : base()
        {

        }

        public override void OnRegister()
        {
            PreViewInitialize(_View, true);
            // The view must be initialized before PostViewInitialize and before the first
            // UpdateView, since Setup relies on the enabled colours captured in Initialize.
            _View.Initialize(OnCloseButtonClick, OnBuildButtonListener);
            PostViewInitialize();

            // Kept for the popup's whole lifetime and removed in OnRemove; each earning reruns
            // UpdateView so the affordability state tracks the current money.
            _MoneyEarnedSignal.AddListener(OnMoneyEarned);

            // The first fill happens before Show, so the popup never appears with empty labels or
            // unset affordability.
            UpdateView();

            Show(_View);
        }

        public override void OnRemove()
        {
            _MoneyEarnedSignal.RemoveListener(OnMoneyEarned);

            _View.Uninitialize();
        }

        //----------------------Events--------------------

        private void OnCloseButtonClick()
        {
            _SoundService.PlayEffect("PopupClose_SoundFX");

            // Closing clears the world selection as well as hiding the popup.
            _UnselectNodeSignal.Dispatch();

            Hide(_View);
        }

        private void OnBuildButtonListener()
        {
            _SoundService.PlayEffect("NewBuilding_SoundFX");
            _SoundService.PlayEffect("GoldReward_SoundFX");

            // Reached only when the view's last Setup said the building is affordable. The column
            // and row are read from SelectedNode here, ahead of the UnselectNode dispatch on the
            // next line.
            _BuildBuildingSignal.Dispatch(_UIModel.SelectedBuilding, _WorldModel.SelectedNode.Column, _WorldModel.SelectedNode.Row);
            _UnselectNodeSignal.Dispatch();

            Hide(_View);
        }

        private void OnMoneyEarned(IncomeSource source, double newAmount, double earned)
        {
            UpdateView();
        }

        //----------------------Utility-------------------

        private void UpdateView()
        {
            BuildingTypes type = _UIModel.SelectedBuilding;

            // A new building is always valued at level 1, so the same level feeds both the
            // population and the price calculations; the tax add takes no level.
            int level = 1;
            double populationAdd = _BuildingUtils.CalculateBuildingPopulationAdd(type, level);
            double taxAdd = _BuildingUtils.CalculateBuildingTaxAdd(type);
            Price buildPrice = _BuildingUtils.CalculateBuildingPrice(type, level);
            Reward buildReward = _RewardUtils.GetNewBuildingReward(type);
            // Affordability comes from the query layer's CanAffordNewBuilding condition for this
            // type, not from a comparison with buildPrice, which only supplies the displayed cost.
            GameConditionData conditionData = new GameConditionDataWithBuilding(GameConditionTypes.CanAffordNewBuilding, type);
            bool isAffordable = _GameQueryUtils.EvaluateCondition(conditionData);
            // A buildReward.Gold of zero hides the reward badge in the view.
            _View.Setup(_LocalizationModel.GetString(_StringUtils.GetBuildingKey(type)), _StringUtils.GetPopulationString(populationAdd), _StringUtils.GetMoneyString(taxAdd), _StringUtils.GetMoneyString(buildPrice.Money), isAffordable, buildReward.Gold);
        }
    }
}
