/*
 * Connects the game world view to the game models and signals. OnRegister subscribes to response,
 * view-model and popup signals, gives the view callbacks that play a select sound and dispatch
 * request signals, and registers the view's game object with the view model; OnRemove drops the
 * same listeners. When the game loads, the grid, region purchase buttons, building and
 * resident-block nodes, and problem views are all built from model state, and the load-completed
 * signal is handed to UpdateManager.AddOnce. Later response signals patch the view piece by piece.
 * New houses are first stored in the view model and are only drawn once all popups close, animated
 * from the building or region tier recorded as their source.
 */
using System.Collections.Generic;
using Ralviria.Unity.MVC.Mediation;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameRegionSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameRegionSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameResidencySignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameViewSignals;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.VM;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Game.VM.Data;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.VM.Data;
using static Com.Talletor.Idlemayor.UI.VM.Signals.FocusVMSignals;
using Ralviria.Unity.UI.Services.Api;
using static Ralviria.Unity.UI.Signals.UISystemSignals;
using Ralviria.Unity.Update;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views {
    public class GameMediator : MediatorBase {
        #region Properties

        [Inject]
        private GameView _View;

        #region Models

        [Inject]
        private GameDataModel _GameDataModel;

        [Inject]
        private GameBuildingModel _BuildingModel;

        [Inject]
        private GameExperienceModel _ExperienceModel;

        [Inject]
        private GameWorldModel _WorldModel;

        [Inject]
        private GameSimulationModel _SimulationModel;

        [Inject]
        private GameRegionModel _RegionModel;

        [Inject]
        private GameDonationModel _DonationModel;

        [Inject]
        private GameHappinessModel _HappinessModel;

        [Inject]
        private GameResourceModel _GameResourceModel;

        /// <summary>
        /// Shared state between handlers: OnBuildingBuilt, OnBuildingUpgraded and
        /// OnRegionTierPurchased set NewHouseSource, OnNewResidencies pushes houses, and
        /// AddNewHouses pops them and reads that source to pick where they fly in from.
        /// </summary>
        [Inject]
        private GameViewModel _GameViewModel;

        #endregion // Models

        #region Utilities

        [Inject]
        private GameRegionUtils _RegionUtils;

        [Inject]
        private GameSimulationUtils _SimulationUtils;

        [Inject]
        private GameBuildingUtils _BuildingUtils;

        [Inject]
        private GameRewardUtils _RewardUtils;

        [Inject]
        private StringUtils _StringUtils;

        [Inject]
        private TutorialUtils _TutorialUtils;

        #endregion // Utilities

        #region Services

        [Inject]
        private IUISoundService _SoundService;

        #endregion // Services

        #region Request Signals

        [Inject]
        private SelectNode _SelectNodeSignal;

        [Inject]
        private UnselectNode _UnselectNodeSignal;

        [Inject]
        private SelectRegionTier _SelectRegionTierSignal;

        [Inject]
        private SelectDonation _SelectDonationSignal;

        #endregion // Request Signals

        #region Game Signals

        [Inject]
        private GameLoadCompleted _GameLoadCompletedSignal;

        [Inject]
        private GameAnimationStarted _GameAnimationStartedSignal;

        [Inject]
        private GameAnimationCompleted _GameAnimationCompletedSignal;

        [Inject]
        private AllPopupsClosed _AllPopupsClosedSignal;

        #endregion // Game Signals

        #region VM Signals

        [Inject]
        private FocusOpcode _FocusOpcodeSignal;

        [Inject]
        private WorldOpcode _WorldOpcodeSignal;

        #endregion // VM Signals

        #region Response Signals

        [Inject]
        private GameLoaded _GameLoadedSignal;

        [Inject]
        private GameUnloaded _GameUnloadedSignal;

        [Inject]
        private NodeSelected _NodeSelectedSignal;

        [Inject]
        private NodeUnselected _NodeUnselectedSignal;

        [Inject]
        private RegionTierUnlocked _RegionTierUnlockedSignal;

        [Inject]
        private RegionTierPurchased _RegionTierPurchasedSignal;

        [Inject]
        private BuildingBuilt _BuildingBuiltSignal;

        [Inject]
        private BuildingUpgraded _BuildingUpgradedSignal;

        [Inject]
        private NewResidencies _NewResidenciesSignal;

        [Inject]
        private ResearchPerformed _ResearchPerformedSignal;

        [Inject]
        private DonationAdded _DonationAddedSignal;

        [Inject]
        private DonationRedeemed _DonationRedeemedSignal;

        /// <summary>
        /// Carries the problem index that OnProblemViewRemoved passes to the view, the same index i
        /// used as the key when OnGameLoaded added each problem view.
        /// </summary>
        [Inject]
        private Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Response.ProblemRemoved _ProblemViewRemovedSignal;

        [Inject]
        private MoneyEarned _MoneyEarnedSignal;

        [Inject]
        private MoneySpend _MoneySpendSignal;

        #endregion // Response Signals

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Subscribes every handler before View.Initialize, so responses that arrive once the view
        /// can raise requests already have listeners; Initialize takes the six callbacks
        /// positionally, so their order must match its parameter list.
        /// </summary>
        public override void OnRegister()  {
            // Response Signals
            _GameLoadedSignal.AddListener(OnGameLoaded);
            _GameUnloadedSignal.AddListener(OnGameUnloaded);

            // VM Signals
            _WorldOpcodeSignal.AddListener(OnWorldOpcode);
            _FocusOpcodeSignal.AddListener(OnFocusOpcode);

            // Game signals
            _AllPopupsClosedSignal.AddListener(OnAllPopupsClosed);

            // Response Signals
            _NodeSelectedSignal.AddListener(OnNodeSelected);
            // An unselect response is routed to OnSelectionCleared, which only resets the camera
            // focus.
            _NodeUnselectedSignal.AddListener(OnSelectionCleared);
            _RegionTierUnlockedSignal.AddListener(OnRegionTierUnlocked);
            _RegionTierPurchasedSignal.AddListener(OnRegionTierPurchased);
            _BuildingBuiltSignal.AddListener(OnBuildingBuilt);
            _BuildingUpgradedSignal.AddListener(OnBuildingUpgraded);
            _NewResidenciesSignal.AddListener(OnNewResidencies);
            _ResearchPerformedSignal.AddListener(OnResearchPerformed);
            _DonationAddedSignal.AddListener(OnDonationAdded);
            _DonationRedeemedSignal.AddListener(OnDonationRedeemed);
            _ProblemViewRemovedSignal.AddListener(OnProblemViewRemoved);
            _MoneyEarnedSignal.AddListener(OnMoneyEarned);
            _MoneySpendSignal.AddListener(OnMoneySpend);

            // View Init
            _View.Initialize(OnViewNodeSelected, OnViewRegionUnlockSelected, OnDonationSelected, OnPointerTouched, OnViewAnimationStarted, OnViewAnimationCompleted);

            // Adding the view to viewmodel
            _GameViewModel.ViewCreated(_View.gameObject);
        }

        /// <summary>
        /// Must mirror the listener list in OnRegister one for one; any listener left attached
        /// would keep calling handlers that drive this mediator's view after removal.
        /// </summary>
        public override void OnRemove() {
            // Response Signals
            _GameLoadedSignal.RemoveListener(OnGameLoaded);
            _GameUnloadedSignal.RemoveListener(OnGameUnloaded);

            // VM Signals
            _WorldOpcodeSignal.RemoveListener(OnWorldOpcode);
            _FocusOpcodeSignal.RemoveListener(OnFocusOpcode);

            // Game signals
            _AllPopupsClosedSignal.RemoveListener(OnAllPopupsClosed);

            // Response Signals
            _NodeSelectedSignal.RemoveListener(OnNodeSelected);
            _NodeUnselectedSignal.RemoveListener(OnSelectionCleared);
            _RegionTierUnlockedSignal.RemoveListener(OnRegionTierUnlocked);
            _RegionTierPurchasedSignal.RemoveListener(OnRegionTierPurchased);
            _BuildingBuiltSignal.RemoveListener(OnBuildingBuilt);
            _BuildingUpgradedSignal.RemoveListener(OnBuildingUpgraded);
            _NewResidenciesSignal.RemoveListener(OnNewResidencies);
            _ResearchPerformedSignal.RemoveListener(OnResearchPerformed);
            _DonationAddedSignal.RemoveListener(OnDonationAdded);
            _DonationRedeemedSignal.RemoveListener(OnDonationRedeemed);
            _ProblemViewRemovedSignal.RemoveListener(OnProblemViewRemoved);
            _MoneyEarnedSignal.RemoveListener(OnMoneyEarned);
            _MoneySpendSignal.RemoveListener(OnMoneySpend);
        }

        #region Signal Requests

        /// <summary>
        /// The view reports grid coordinates; selection itself is decided by whoever handles
        /// SelectNode, and the camera only moves when NodeSelected comes back to OnNodeSelected.
        /// </summary>
        private void OnViewNodeSelected(int column, int row) {
            _SoundService.PlayEffect("UISelect_SoundFX");
            _SelectNodeSignal.Dispatch(column, row);
        }

        private void OnViewRegionUnlockSelected(int tier) {
            _SoundService.PlayEffect("UISelect_SoundFX");
            _SelectRegionTierSignal.Dispatch(tier);
        }

        private void OnDonationSelected(int donationId) {
            _SoundService.PlayEffect("UISelect_SoundFX");
            _SelectDonationSignal.Dispatch(donationId);
        }

        private void OnViewAnimationStarted(GameAnimations animation) {
            _GameAnimationStartedSignal.Dispatch(animation);
        }

        /// <summary>
        /// After the build animation the newly constructed building is selected, which leads to
        /// OnNodeSelected focusing the camera on it; the select request goes out before the
        /// completed signal, so listeners to the completed signal run after the selection was
        /// requested.
        /// </summary>
        private void OnViewAnimationCompleted(GameAnimations animation) {
            if (animation == GameAnimations.BuildingBuilt) {
                GameNode node = _BuildingModel.GetBuildingNode(_BuildingModel.LastConstructedBuilding);
                _SelectNodeSignal.Dispatch(node.Column, node.Row);
            }
            _GameAnimationCompletedSignal.Dispatch(animation);
        }

        /// <summary>
        /// Only sends an unselect request while the world model holds a selection, so touches on an
        /// empty selection dispatch nothing.
        /// </summary>
        private void OnPointerTouched() {
            if (_WorldModel.SelectedNode != null) {
                _UnselectNodeSignal.Dispatch();
            }
        }

        #endregion // Signal Requests

        #region Signal Responses

        /// <summary>
        /// Builds the whole view from saved state in a fixed order: grid and region tiers first,
        /// then purchase buttons, then nodes and their houses, then problem views; CreateGrid must
        /// come first because later calls place content into the grid's cells.
        /// </summary>
        private void OnGameLoaded() {
            // Initialize the grid
            _View.CreateGrid(_RegionModel.RegionColumnLimit, _RegionModel.RegionRowLimit, _GameDataModel.RegionTierCount);
            for (int column = 0; column < _GameDataModel.RegionColumns; column++) {
                for (int row = 0; row < _GameDataModel.RegionRows; row++) {
                    int tier = _GameDataModel.GetRegionTier(column, row);
                    _View.SetRegion(column, row, tier, _RegionModel.GetIsRegionTierPurchased(tier));
                }
            }

            // Add region unlock ui elements
            for (int regionTier = 0; regionTier < _GameDataModel.RegionTierCount; regionTier++) {
                // Only unpurchased tiers get a button; a tier needing level 5 is shown as
                // available at player level 5 or above, and at level 4 it is shown but
                // unavailable.
                if (!_RegionModel.GetIsRegionTierPurchased(regionTier)) {
                    Price price = _RegionUtils.CalculateRegionPrice(regionTier);
                    int levelRequirement = _GameDataModel.GetRegionTierUnlockLevel(regionTier);
                    bool isAvailable = levelRequirement <= _ExperienceModel.Level;
                    _View.AddPurchaseRegionButton(regionTier, _StringUtils.GetRegionTierName(regionTier), _StringUtils.GetMoneyString(price.Money), levelRequirement, isAvailable);
                }
            }

            // Initialize all nodes
            for (int column = 0; column < _WorldModel.ColumnCount; column++) {
                for (int row = 0; row < _WorldModel.RowCount; row++) {
                    // Building nodes with no building become empty slots keeping their lock state,
                    // others get their prefab at the saved level without animation, so a load does
                    // not replay build animations.
                    GameNode node = _WorldModel.GetNode(column, row);
                    NodeTypes nodeType = node.Data.NodeType;

                    // Building Node
                    if (nodeType == NodeTypes.Building) {
                        if (node.Data.Building == BuildingTypes.None) {
                            _View.AddEmptyBuildingNode(column, row, node.Data.IsUnlocked);
                        } else {
                            _View.AddBuilding(column, row, _GameResourceModel.GetBuildingPrefab(node.Data.Building), node.Data.BuildingLevel, animate:false);
                        }

                        // Residential Block Node
                    } else if (nodeType == NodeTypes.ResidentBlock) {
                        _View.AddResidentBlockNode(column, row, node.Data.IsUnlocked);
                        // Slots holding -1 are empty and skipped; the loop index is passed as the
                        // slot so each house reappears in the same slot it was saved in.
                        for (int i = 0; i < node.Data.HouseCount; i++) {
                            int residency = node.Data.HouseSlots[i];
                            if (residency != -1) {
                                _View.AddHouseToResidentBlockNode(column, row, i, _GameResourceModel.GetHouseSprite(residency));
                            }
                        }
                    }
                }
            }

            // Let the rest of the systems we're loaded
            UpdateManager.AddOnce(_GameLoadCompletedSignal.Dispatch);

            // Add problem views
            for (int i = 0; i < _HappinessModel.RemainingProblemCount; i++) {
                // Problem positions come from region coordinates scaled by
                // GameConstants.RegionSize plus fixed offsets: with a size of 4, region (1,2) puts
                // a Block at node (4,9) and a Street at (6,9), while a Road gets the unscaled
                // region coordinates (1,2).
                ProblemVO problem = _HappinessModel.GetProblem(i);
                switch (problem.Problem) {
                    case ProblemTypes.Block:
                        _View.AddBlockProblem(i, problem.RegionColumn * GameConstants.RegionSize, (problem.RegionRow * GameConstants.RegionSize) + 1, _GameResourceModel.GetProblemPrefab(ProblemTypes.Block, 0));
                        break;

                    case ProblemTypes.Street:
                        _View.AddStreetProblem(i, (problem.RegionColumn * GameConstants.RegionSize) + 2, (problem.RegionRow * GameConstants.RegionSize) + 1, true, _GameResourceModel.GetProblemPrefab(ProblemTypes.Street, 0));
                        break;

                    case ProblemTypes.Road:
                        _View.AddRoadProblem(i, problem.RegionColumn, problem.RegionRow, false, _GameResourceModel.GetProblemPrefab(ProblemTypes.Road, 0));
                        break;
                }
            }
        }

        /// <summary>
        /// Tears down the view first, then resets the view model that holds the view reference and
        /// pending house state.
        /// </summary>
        private void OnGameUnloaded() {
            _View.Unload();
            _GameViewModel.Reset();
        }

        /// <summary>
        /// New houses are held back while popups are open and only animated in once every popup has
        /// closed.
        /// </summary>
        private void OnAllPopupsClosed() {
           AddNewHouses();
        }

        /// <summary>
        /// Reads the selection from the world model, so the model must already hold the selected
        /// node when NodeSelected fires; the focus point is shifted 0.6 units down on y.
        /// </summary>
        private void OnNodeSelected() {
            Vector3 offset = new Vector3();
            offset.y -= 0.6f;
            _View.FocusCameraToNode(_WorldModel.SelectedNode.Column, _WorldModel.SelectedNode.Row, offset);
        }

        private void OnSelectionCleared() {
            _View.ResetCameraFocus();
        }

        /// <summary>
        /// Adds the building with animation; the end of that animation is handled in
        /// OnViewAnimationCompleted, which selects this building. The source is set so houses
        /// popped later fly in from this building.
        /// </summary>
        private void OnBuildingBuilt(int column, int row) {
            GameNode node = _WorldModel.GetNode(column, row);
            _View.AddBuilding(column, row, _GameResourceModel.GetBuildingPrefab(node.Data.Building), node.Data.BuildingLevel, animate:true);

            _GameViewModel.NewHouseSource = NewHouseSourceTypes.NewBuilding;
        }

        /// <summary>
        /// Price and milestone are checked for the next level, while the view shows the model's
        /// current level: at BuildingLevel 3 the building shows level 3 and its button reflects the
        /// cost and milestone of level 4.
        /// </summary>
        private void OnBuildingUpgraded(int column, int row) {
            _GameViewModel.NewHouseSource = NewHouseSourceTypes.UpgradedBuilding;

            GameNode node = _WorldModel.GetNode(column, row);
            int level = node.Data.BuildingLevel + 1;
            Price price = _BuildingUtils.CalculateBuildingPrice(node.Data.Building, level);
            bool canAfford = _SimulationUtils.CanAfford(price);
            bool isMilestoneLevel = _RewardUtils.IsMilestoneLevel(level);
            _View.BuildingUpgraded(column, row, node.Data.BuildingLevel);
            _View.BuildingUpdateUI(column, row, canAfford, isMilestoneLevel);
        }

        /// <summary>
        /// Houses are only stored here; AddNewHouses draws them after all popups close.
        /// </summary>
        private void OnNewResidencies(ResidencyChangeVO[] houses) {
            _GameViewModel.PushNewHouses(houses);
        }

        private void OnRegionTierUnlocked(int regionTier) {
            _View.RegionUnlocked(regionTier);
        }

        /// <summary>
        /// Removes the tier's purchase button, reveals every region cell of that tier, then unlocks
        /// building and resident-block nodes whose tier matches, and marks the region as the origin
        /// for houses that arrive next.
        /// </summary>
        private void OnRegionTierPurchased(int tier) {
            _GameViewModel.NewHouseSource = NewHouseSourceTypes.RegionTierPurchase;

            _View.RemoveRegionPurchaseButton(tier);

            // Remove the fog, remove the problem view...
            for (int column = 0; column < _GameDataModel.RegionColumns; column ++) {
                for (int row = 0; row < _GameDataModel.RegionRows; row ++) {
                    if (_GameDataModel.GetRegionTier(column, row) == tier) {
                        _View.RegionPurchased(column, row);
                    }
                }
            }

            // Initialize unlocked nodes
            for (int column = 0; column < _WorldModel.ColumnCount; column++) {
                for (int row = 0; row < _WorldModel.RowCount; row++) {
                    GameNode node = _WorldModel.GetNode(column, row);
                    NodeTypes nodeType = node.Data.NodeType;

                    // Nodes of other tiers keep their current view state; building nodes here are
                    // unlocked as empty slots.
                    if (node.Data.Tier == tier) {
                        if (nodeType == NodeTypes.Building) {
                            _View.UnlockEmptyBuildingNode(column, row);

                        // Residential Block Node
                        } else if (nodeType == NodeTypes.ResidentBlock) {
                            _View.UnlockResidentBlockNode(column, row);
                        }
                    }
                }
            }
        }

        private void OnDonationAdded(int donationId) {
            DonationVO donation = _DonationModel.GetDonation(donationId);
            _View.AddDonation(donation.Column, donation.Row, donation.Id);
        }

        /// <summary>
        /// Only the donation's view is removed by id; the redeemed amount is not used by the view.
        /// </summary>
        private void OnDonationRedeemed(int donationId, double donationAmount) {
            _View.RemoveDonation(donationId);
        }

        /// <summary>
        /// Only research whose effect is RegionPriceDropMultiplier changes anything here, by
        /// refreshing the purchase button prices; other research leaves the view unchanged.
        /// </summary>
        private void OnResearchPerformed(GameResearchTypes research) {
            ResearchDataVO data = _GameDataModel.GetResearch(research);

            if (data.Effect == ResearchEffects.RegionPriceDropMultiplier) {
                UpdateRegionPrices();
            }
        }

        private void OnProblemViewRemoved(int index) {
           _View.RemoveProblem(index);
        }

        /// <summary>
        /// Any income refreshes every building's affordability flag, since the balance decides
        /// CanAfford.
        /// </summary>
        private void OnMoneyEarned(IncomeSource source, double newAmount, double earned) {
            UpdateBuildingUIs();
        }

        /// <summary>
        /// Spending refreshes affordability the same way as earning.
        /// </summary>
        private void OnMoneySpend(double remainingAmount, double spend) {
            UpdateBuildingUIs();
       }

        #endregion // Signal Responses

        #region Methods

        /// <summary>
        /// Same next-level calculation as OnBuildingUpgraded, repeated for each active building:
        /// level is BuildingLevel + 1, and its price and milestone status drive that building's UI.
        /// </summary>
        private void UpdateBuildingUIs() {
            System.Collections.Generic.List<GameNode> buildingNodes = _BuildingModel.GetActiveBuildingNodes();
            for (int i = 0; i < buildingNodes.Count; i++) {
                GameNode node = buildingNodes[i];
                int level = node.Data.BuildingLevel + 1;
                Price price = _BuildingUtils.CalculateBuildingPrice(node.Data.Building, level);
                bool canAfford = _SimulationUtils.CanAfford(price);
                bool isMilestoneLevel = _RewardUtils.IsMilestoneLevel(level);
                _View.BuildingUpdateUI(node.Column, node.Row, canAfford, isMilestoneLevel);
            }
        }

        /// <summary>
        /// Recalculates prices only for unpurchased tiers, which are the ones that still have a
        /// purchase button after OnRegionTierPurchased removed the others.
        /// </summary>
        private void UpdateRegionPrices() {
            for (int regionTier = 0; regionTier < _GameDataModel.RegionTierCount; regionTier++) {
                if (!_RegionModel.GetIsRegionTierPurchased(regionTier)) {
                    _View.UpdateRegionPurchaseButton(regionTier, _StringUtils.GetMoneyString(_RegionUtils.CalculateRegionPrice(regionTier).Money));
                }
            }
        }

        /// <summary>
        /// Locks and unlocks camera controls and world interaction separately; opcodes not listed
        /// fall through with no effect.
        /// </summary>
        private void OnWorldOpcode(WorldVMOpcodeData opcode) {
            switch (opcode.Opcode) {
                case VMOpcodeWorldTypes.LockCameraControls:
                    _View.SetCameraControlLock(true);
                    break;

                case VMOpcodeWorldTypes.UnlockCameraControls:
                    _View.SetCameraControlLock(false);
                    break;

                case VMOpcodeWorldTypes.LockWorldInteraction:
                    _View.SetWorldInteractionLock(true);
                    break;

                case VMOpcodeWorldTypes.UnlockWorldInteraction:
                    _View.SetWorldInteractionLock(false);
                    break;

            }
        }

        /// <summary>
        /// ShowWorldMask casts to FocusVMOpcodeDataForWorldMask, so an opcode object of another
        /// type with that code throws InvalidCastException; HideMask resets the camera just as
        /// clearing a selection does.
        /// </summary>
        private void OnFocusOpcode(FocusVMOpcodeData opcode) {
            switch (opcode.Opcode) {
                case FocusVMOpcodeTypes.ShowWorldMask:
                    FocusVMOpcodeDataForWorldMask focusOpcode = (FocusVMOpcodeDataForWorldMask) opcode;
                    _View.FocusCameraToPosition(_TutorialUtils.GetMaskWorldTargetPosition(focusOpcode.Target));
                    break;

                case FocusVMOpcodeTypes.HideMask:
                    _View.ResetCameraFocus();
                    break;
            }
        }

        /// <summary>
        /// Pop returning null means nothing is pending and nothing happens; otherwise the source
        /// picks the origin: the last constructed building, the last upgraded building, or the last
        /// purchased region tier. With any other source value the popped houses are not drawn.
        /// </summary>
        private void AddNewHouses() {
           ResidencyChangeVO[] houses = _GameViewModel.PopNewHouses();
            if (houses != null) {
                if (_GameViewModel.NewHouseSource == NewHouseSourceTypes.NewBuilding) {
                    GameNode node = _BuildingModel.GetBuildingNode(_BuildingModel.LastConstructedBuilding);
                    for (int i = 0; i < houses.Length; i++) {
                        ResidencyChangeVO newHouse = houses[i];
                        _View.AddHouseToResidentBlockNodeFromBuilding(newHouse.Column, newHouse.Row, newHouse.Slot, _GameResourceModel.GetHouseSprite(newHouse.House), node.Column, node.Row);
                    }
                } else if (_GameViewModel.NewHouseSource == NewHouseSourceTypes.UpgradedBuilding) {
                    GameNode node = _BuildingModel.GetBuildingNode(_BuildingModel.LastUpgradedBuilding);
                    for (int i = 0; i < houses.Length; i++) {
                        ResidencyChangeVO newHouse = houses[i];
                        _View.AddHouseToResidentBlockNodeFromBuilding(newHouse.Column, newHouse.Row, newHouse.Slot, _GameResourceModel.GetHouseSprite(newHouse.House), node.Column, node.Row);
                    }
                } else if (_GameViewModel.NewHouseSource == NewHouseSourceTypes.RegionTierPurchase) {
                    for (int i = 0; i < houses.Length; i++) {
                        ResidencyChangeVO newHouse = houses[i];
                        _View.AddHouseToResidentBlockNodeFromRegion(newHouse.Column, newHouse.Row, newHouse.Slot, _GameResourceModel.GetHouseSprite(newHouse.House), _RegionModel.LastPurchasedRegionTier);
                    }
                }
            }
        }
        #endregion
    }
    #endregion // Methods
}
