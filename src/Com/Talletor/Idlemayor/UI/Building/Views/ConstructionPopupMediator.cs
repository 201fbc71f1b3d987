/*
 * Fills and drives the construction popup. After the view is initialized with its close and
 * selection callbacks, every building type is checked, and each one that is not yet placed and has
 * its prerequisites built is added to the list as buyable or locked. Choosing an entry opens the
 * new-building popup and hides this one. Closing clears the world selection and hides the popup.
 */
using Ralviria.Unity.UI.Views;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Building.Views;
using UnityEngine;
using Ralviria.Unity.UI.Services.Api;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Request;
using Com.Talletor.Idlemayor.Game.Constants;
using System;
using Com.Talletor.Idlemayor.UI.Common.Models.Impl;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class ConstructionPopupMediator : UIPopupMediatorBase
    {
        #region Injects
        #region View
        [Inject]
        private ConstructionPopupView _View;
        #endregion

        #region Models
        [Inject]
        private GameResourceModel _GameResourceModel;
        [Inject]
        private UIModel _UIModel;
        [Inject]
        private GameBuildingModel _BuildingModel;
        [Inject]
        private GameExperienceModel _ExperienceModel;
        [Inject]
        private GameSimulationModel _GameStateModel;
        [Inject]
        private GameDataModel _GameDataModel;
        #endregion

        #region Utilities
        [Inject]
        private StringUtils _StringUtils;
        [Inject]
        private GameBuildingUtils _BuildingUtils;
        #endregion

        #region Services
        [Inject]
        private IUISoundService _SoundService;
        #endregion

        #region Signals
        [Inject]
        private Ralviria.Unity.UI.Signals.UISystemSignals.ShowPopup _ShowPopupSignal;
        [Inject]
        private UnselectNode _UnselectNodeSignal;
        #endregion
        #endregion

        #region Public
        public override void OnRegister()
        {
            PreViewInitialize(_View, true);

            #region Init
            _View.Initialize(OnCloseButtonClick, OnItemSelected);
            #endregion

            PostViewInitialize();

            // Enum.GetValues returns the values sorted by number, so the list order, and with it
            // the entry the tutorial pointer finds first, follows the BuildingTypes values.
            foreach (BuildingTypes building in Enum.GetValues(typeof(BuildingTypes)))
            {
                if (building == BuildingTypes.None)
                    continue;

                // A building that already has a node is placed, so each type appears at most once
                // and only while it is unbuilt.
                if (_BuildingModel.GetBuildingNode(building) != null)
                    continue;

                if (!_BuildingUtils.AreBuildingPrerequisitesBuilt(building))
                    continue;

                // Buildings that pass both filters always appear; the unlock level only chooses
                // between the buyable and the locked presentation.
                if (_BuildingUtils.IsBuildingUnlockLevelReached(building))
                    AddItem(building, false);
                else
                    AddItem(building, true);
            }

            Show(_View);
        }

        /// <summary>
        /// The isLocked flag selects the locked presentation when true (see caller).
        /// </summary>
        private void AddItem(BuildingTypes building, bool isLocked)
        {
            GameObject thumbnailPrefab = _GameResourceModel.GetBuildingThumbnailPrefab(building);
            if (isLocked)
            {
                BuildingDataVO buildingData = _GameDataModel.GetBuilding(building);
                _View.AddLockedItem(building, thumbnailPrefab, buildingData.UnlockLevel);
            }
            else
            {
                // Only the Money part of the computed Price is formatted for the cost label.
                Price buildingPrice = _BuildingUtils.CalculateBuildingPrice(building, 1);
                string price = _StringUtils.GetMoneyString(buildingPrice.Money);
                // The badge needs an exact match: unlock level 5 shows it at player level 5 but
                // not at level 6.
                bool isLatestUnlock = _GameDataModel.GetBuilding(building).UnlockLevel == _ExperienceModel.Level;

                _View.AddItem(building, thumbnailPrefab, price, isLatestUnlock);
            }
        }

        public override void OnRemove()
        {
            _View.Uninitialize();
        }
        #endregion
        #region Private
        #region General       
        private void OnCloseButtonClick()
        {
            _SoundService.PlayEffect("PopupClose_SoundFX");
            // Dispatched so that the node selected in the world is cleared when the popup closes
            // without a choice.
            _UnselectNodeSignal.Dispatch();
            Hide(_View);
        }

        private void OnItemSelected(BuildingTypes building)
        {
            _SoundService.PlayEffect("UISelect_SoundFX");

            // The selected building is set inside the callback handed to ShowPopup, so when it is
            // set depends on when the popup system runs that callback; this popup is hidden right
            // after the request.
            _ShowPopupSignal.Dispatch("NewBuilding_PopupView", () =>
            {
                _UIModel.SetSelectedBuilding(building);
            });
            Hide(_View);
        }
        #endregion
        #endregion
    }
}
