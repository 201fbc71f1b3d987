/*
 * Renders the city grid and turns touch input into camera movement and tap selections, which it
 * reports through callbacks. Initialize stores the callbacks and sets up the camera, the input
 * slots and the cars. CreateGrid then sizes the region and node arrays and places region ground,
 * after which the Add, Set and Remove methods fill cells with empty nodes, buildings, resident
 * blocks, problems and donations. Each frame, Update reads touches into two pointer slots: one
 * pointer drags the camera, two pinch-zoom it, and a short single-finger release hit-tests the
 * world. All tweens share one id so Unload can stop them before it clears the grid.
 */
using Ralviria.Unity.MVC.Mediation;
using DG.Tweening;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class GameView : ViewBase
    {
        /// <summary>
        /// Every tween this view starts is tagged with this id, so the single DOTween.Kill in
        /// Unload stops all of them at once.
        /// </summary>
        private const int TWEEN_ID = 35;
        private const float BUILT_ANIMATION_DELAY = 0.5f;
        private const float BUILT_ANIMATION_DURATION = 0.5f;
        private const Ease BUILT_ANIMATION_EASE = Ease.OutElastic;
        private const float REMOVE_PROBLEM_ANIMATION_DELAY = 0.25f;
        private const float REMOVE_PROBLEM_ANIMATION_DURATION = 0.25f;
        private const Ease REMOVE_PROBLEM_ANIMATION_EASE = Ease.InQuad;

        /// <summary>
        /// Marks an empty slot in _PointerInputs; a slot holding this id counts as not tracked.
        /// </summary>
        private const int INVALID_POINTER_ID = 0xFFFF;
        private const int MOUSE_POINTER_ID = -1;
        private const int MOUSE_LEFT_BUTTON = 0;

        [SerializeField]
        private GameObject _StaticGround;
        [SerializeField]
        private GameObject _GroundContainer;
        [SerializeField]
        private GameObject _NodeContainer;
        /// <summary>
        /// Added to the z of every node-level object (nodes, buildings, problems, donations) and
        /// passed to the car controller; region ground stays at z 0.
        /// </summary>
        [SerializeField]
        private float _NodeZOffset;
        [SerializeField]
        private GameObject _RegionGroundPrefab;
        [SerializeField]
        private GameObject _RegionPurchasePrefab;
        [SerializeField]
        private GameObject _EmptyBuildingNodePrefab;
        [SerializeField]
        private GameObject _BuildingUIPrefab;
        [SerializeField]
        private GameObject _ResidentBlockNodePrefab;
        [SerializeField]
        private GameObject _NewHouseEffectPrefab;
        [SerializeField]
        private GameObject _DonationPrefab;
        [SerializeField]
        private CarControllerView _CarController;

        private Action<int, int> _OnNodeSelected;
        private Action<int> _OnRegionPurchaseSelected;
        private Action<int> _OnDonationSelected;
        private Action _OnPointerTouched;
        private Action<GameAnimations> _OnAnimationStarted;
        private Action<GameAnimations> _OnAnimationCompleted;
        /// <summary>
        /// Indexed [regionColumn, regionRow]. CreateGrid fills every entry, which
        /// GetRegionTierCenter relies on when it reads each Tier.
        /// </summary>
        private RegionGroundScript[,] _Regions;
        /// <summary>
        /// Indexed [column, row] across the whole node grid, which is the region count times
        /// RegionSize on each axis. Entries stay null until an Add method places a view.
        /// </summary>
        private NodeViewScript[,] _Nodes;
        private int _ColumnCount;
        private int _RowCount;
        private GameObject _SelectedObject;
        /// <summary>
        /// One entry per region tier. An entry is null until AddPurchaseRegionButton fills it and
        /// is null again after RemoveRegionPurchaseButton.
        /// </summary>
        private RegionPurchaseScript[] _RegionPurchaseButtons;
        private Dictionary<int, ProblemViewScript> _Problems;
        private Dictionary<int, DonationViewScript> _Donations;

        /// <summary>
        /// Slot 0 is the drag pointer and slot 1 the second pinch finger. Slot 1 is only filled
        /// while slot 0 is, and RemovePointerInput moves slot 1 back into slot 0, so this holds
        /// after every call.
        /// </summary>
        private PointerInputData[] _PointerInputs;

        private bool _IsDragging;
        private bool _IsZooming;
        private float _InitialCameraSize;

        /// <summary>
        /// Together with _TapDuration and _TapCanceled, this decides in RemovePointerInput whether
        /// a release is a tap: the first finger must lift within the duration, and no second finger
        /// may have touched in between.
        /// </summary>
        private DateTime _FirstTouchStartTime;
        private TimeSpan _TapDuration;
        private bool _TapCanceled;

        /// <summary>
        /// Blocks camera drag and pinch while pointers keep being tracked; _WorldInteractionLock
        /// only blocks tap selection.
        /// </summary>
        private bool _CameraControlLock;
        private bool _WorldInteractionLock;

        private GameCameraScript _Camera;
        /// <summary>
        /// Starts at 0, so the first UpdateCamera always computes zoom limits; after that they are
        /// recomputed only when the aspect changes.
        /// </summary>
        private float _LastCameraAspectRatio;

        /// <summary>
        /// Input runs before the camera update, so targets set by a drag or pinch this frame reach
        /// this same frame's UpdateCameraTargeting call.
        /// </summary>
        void Update()
        {
            UpdateInput();
            UpdateCamera();
            _CarController.UpdateCars();
        }

        /// <summary>
        /// Must run before CreateGrid, because CreateGrid and the input handlers use _Camera and
        /// the dictionaries created here. The six callbacks are later invoked without null checks.
        /// </summary>
        public void Initialize(Action<int, int> onNodeSelected, Action<int> onRegionPurchaseSelected, Action<int> onDonationSelected, Action onPointerTouched, Action<GameAnimations> onAnimationStarted, Action<GameAnimations> onAnimationCompleted)
        {
            _OnNodeSelected = onNodeSelected;
            _OnRegionPurchaseSelected = onRegionPurchaseSelected;
            _OnDonationSelected = onDonationSelected;
            _OnPointerTouched = onPointerTouched;
            _OnAnimationStarted = onAnimationStarted;
            _OnAnimationCompleted = onAnimationCompleted;
            _Problems = new Dictionary<int, ProblemViewScript>();
            _Donations = new Dictionary<int, DonationViewScript>();
            InitializeInput();

            // The camera script is read from this same GameObject.
            _Camera = GetComponent<GameCameraScript>();
            _Camera.InitializeCamera();
            _Camera.SetFastCameraFollow();
            _CarController.Initialize(_NodeZOffset);
        }

        public void Unload()
        {
            // DOTween.Kill without completing skips OnComplete, so once the grid is gone no
            // animation-completed callback or deferred SetHouse follows.
            DOTween.Kill(TWEEN_ID);
            _CarController.RemoveCars();
            ClearGrid();
            _CameraControlLock = false;
            _WorldInteractionLock = false;
        }

        /// <summary>
        /// Sizes the grids from region counts and places one ground object per region, leaving node
        /// cells empty for the Add methods. For example, 3 by 2 regions with a region size of 4
        /// give a 12 by 8 node grid, and ground goes at nodes whose column and row are both
        /// multiples of 4, so node (8, 4) becomes region (2, 1).
        /// </summary>
        public void CreateGrid(int maxRegionColumns, int maxRegionRows, int regionTierCount)
        {
            _Regions = new RegionGroundScript[maxRegionColumns, maxRegionRows];

            _ColumnCount = maxRegionColumns * GameConstants.RegionSize;
            _RowCount = maxRegionRows * GameConstants.RegionSize;
            _Nodes = new NodeViewScript[_ColumnCount, _RowCount];

            for (int row = 0; row < _RowCount; ++row)
            {
                for (int column = 0; column < _ColumnCount; ++column)
                {
                    var worldPosition = GameWorldUtils.GetNodePosition(column, row);
                    // Ground sits at z 0, while node-level objects use _NodeZOffset instead.
                    worldPosition.z = 0f;

                    if (row % GameConstants.RegionSize == 0 && column % GameConstants.RegionSize == 0)
                    {
                        int regionColumn = column / GameConstants.RegionSize;
                        int regionRow = row / GameConstants.RegionSize;

                        var go = Instantiate(_RegionGroundPrefab, _GroundContainer.transform);
                        go.transform.position = worldPosition;

                        var rg = go.GetComponent<RegionGroundScript>();
                        rg.Setup(regionColumn, regionRow);
                        _Regions[regionColumn, regionRow] = rg;
                    }
                }
            }

            // Empty slots, one per tier, that AddPurchaseRegionButton fills.
            _RegionPurchaseButtons = new RegionPurchaseScript[regionTierCount];

            // InitCamera reads the size of the node array allocated above, so it has to come after
            // it.
            InitCamera();
            UpdateCamera();
            _CarController.AddCars();
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so the child transforms stay enumerable
        /// during these loops. Purchase buttons, problems, donations and house effects go too,
        /// because they are parented to these containers.
        /// </summary>
        private void ClearGrid()
        {
            foreach (Transform child in _NodeContainer.transform)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in _GroundContainer.transform)
            {
                Destroy(child.gameObject);
            }

            _Nodes = null;
        }

        private void InitCamera()
        {
            // The limits come from the world size of the full node grid, not only the purchased
            // regions.
            _Camera.SetCameraLimits(GameWorldUtils.GetGridWorldSize(_Nodes.GetLength(0),  _Nodes.GetLength(1), 3));
        }

        private void UpdateCamera()
        {
            // Any change in aspect recomputes the limits, which also replaces the fixed limits set
            // by a camera focus.
            if(_LastCameraAspectRatio != _Camera.CameraAspect)
            {
                SetCameraZoomLimits();
            }

            _Camera.UpdateCameraTargeting();
        }

        private void SetCameraZoomLimits()
        {
            // Stored first so that UpdateCamera treats this aspect as handled.
            _LastCameraAspectRatio = _Camera.CameraAspect;

            float minY = 6.826667f;
            float maxY = minY * 2;

            // Dividing by the aspect makes the limits fix the visible width rather than the
            // height. An orthographic view is 2 × size × aspect wide, so minSize shows minY world
            // units across and maxSize twice that. At aspect 0.5, minSize is 6.826667 and maxSize
            // is 13.653334.
            float minSize = minY * 0.5f * (1f / _LastCameraAspectRatio);
            float maxSize = maxY * 0.5f * (1f / _LastCameraAspectRatio);
            _Camera.SetZoomLimits(minSize, maxSize);
        }

        private void SetCameraZoomLimitsToFocus()
        {
            float minY = 4f;
            // Equal min and max pin the zoom at size 4 while focused; ResetCameraFocus restores
            // the aspect-based range.
            _Camera.SetZoomLimits(minY, minY);
            _Camera.SetTargetSizeToMin();
        }

        public void SetCameraControlLock(bool state)
        {
            _CameraControlLock = state;
        }

        public void FocusCameraToPosition(Vector3 worldPosition)
        {
            // Keeps the camera's current depth so only x and y change.
            worldPosition.z = Camera.main.transform.position.z;
            _Camera.SetTargetPosition(worldPosition);
            _Camera.SetSlowCameraFollow();
            SetCameraZoomLimitsToFocus();
        }

        public void FocusCameraToNode(int column, int row, Vector3 offset)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            // The offset is added in world units after the cell is converted, so callers can aim
            // beside the node.
            worldPosition += offset;
            worldPosition.z = _Camera.CameraPosition.z;
            _Camera.SetTargetPosition(worldPosition);
            _Camera.SetSlowCameraFollow();
            SetCameraZoomLimitsToFocus();
        }

        public void ResetCameraFocus()
        {
            _Camera.SetFastCameraFollow();
            SetCameraZoomLimits();
            // After the limits are restored, the target size snaps to the new minimum, and
            // targeting is refreshed now rather than on the next Update.
            _Camera.SetTargetSizeToMin();
            _Camera.UpdateCameraTargeting();
        }

        public void SetRegion(int regionColumn, int regionRow, int tier, bool isPurchased)
        {
            // The tier is always applied, but purchase is only ever set, never cleared.
            // GetRegionTierCenter groups regions by this tier, so this must run for every region
            // before AddPurchaseRegionButton.
            _Regions[regionColumn, regionRow].SetTier(tier);

            if (isPurchased)
            {
                _Regions[regionColumn, regionRow].SetAsPurchased();
            }
        }

        public void RegionUnlocked(int regionTier)
        {
            // Needs a button for this tier; after RemoveRegionPurchaseButton the slot is null and
            // this throws.
            _RegionPurchaseButtons[regionTier].Unlock();
        }

        public void RegionPurchased(int regionColumn, int regionRow)
        {
            _Regions[regionColumn, regionRow].SetAsPurchased();
        }

        public void AddPurchaseRegionButton(int tier, string name, string price, int unlockLevel, bool isUnlocked)
        {
            // Reads region tiers, so SetRegion must already have run for the regions of this tier.
            Vector3 worldPosition = GetRegionTierCenter(tier);

            var go = Instantiate(_RegionPurchasePrefab, _GroundContainer.transform);
            go.transform.position = worldPosition;

            var bs = go.GetComponent<RegionPurchaseScript>();
            bs.Setup(tier, name, price, unlockLevel);

            if (isUnlocked)
            {
                bs.Unlock();
            }

            _RegionPurchaseButtons[tier] = bs;
        }

        public void UpdateRegionPurchaseButton(int tier, string price)
        {
            _RegionPurchaseButtons[tier].UpdatePrice(price);
        }

        public void RemoveRegionPurchaseButton(int tier)
        {
            Destroy(_RegionPurchaseButtons[tier].gameObject);
            // Nulled so the slot reads as empty; the Destroy itself only happens at the end of the
            // frame.
            _RegionPurchaseButtons[tier] = null;
        }

        /// <summary>
        /// Averages the positions of all regions with this tier. The y offset is added once per
        /// region, so it survives the division: regions at y 0 and 4 give (0 + 2.4225 + 4 + 2.4225)
        /// / 2 = 4.4225, which is the mean plus 2.4225. count is the divisor, so at least one
        /// region must match.
        /// </summary>
        private Vector3 GetRegionTierCenter(int tier)
        {
            Vector3 center;
            center = new Vector3();

            int count = 0;

            for (int regionColumn = 0; regionColumn < _Regions.GetLength(0); ++regionColumn)
            {
                for (int regionRow = 0; regionRow < _Regions.GetLength(1); ++regionRow)
                {
                    if (_Regions[regionColumn, regionRow].Tier == tier)
                    {
                        center += _Regions[regionColumn, regionRow].transform.position;
                        center.y += 2.4225f;
                        ++count;
                    }
                }
            }

            center /= count;

            return center;
        }

        public void AddEmptyBuildingNode(int column, int row, bool isUnlocked)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(_EmptyBuildingNodePrefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var bs = go.GetComponent<NodeViewScript>();
            bs.Setup(column, row, isUnlocked);

            // Overwrites the cell without destroying any earlier view; only AddBuilding destroys
            // the previous one.
            _Nodes[column, row] = bs;
        }

        public void UnlockEmptyBuildingNode(int column, int row)
        {
            _Nodes[column, row].Unlock();
        }

        public void AddBuilding(int column, int row, GameObject prefab, int level, bool animate)
        {
            // Replaces whatever view the cell holds, such as an empty node, with a building that
            // is always active.
            if (_Nodes[column, row] != null)
            {
                Destroy(_Nodes[column, row].gameObject);
            }

            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(prefab, _NodeContainer.transform);
            go.transform.position = worldPosition;
            var node = go.GetComponent<BuildingViewScript>();
            node.Setup(column, row, true);
            _Nodes[column, row] = node;

            // The UI is a child of the building, so it moves and is destroyed with it. Init has to
            // come before node.UI is used for SetLevel.
            var ui = Instantiate(_BuildingUIPrefab, node.transform).GetComponent<BuildingUI>();
            node.Init(ui);
            node.UI.SetLevel(level);

            if (animate)
            {
                // Starting from zero scale, the building grows to full size over 0.5 s after a 0.5
                // s delay. The started callback fires now and the completed one from OnComplete,
                // so listeners get a matched pair unless Unload kills the tween.
                go.transform.localScale = Vector3.zero;

                go.transform.DOScale(Vector3.one, BUILT_ANIMATION_DURATION)
                    .SetDelay(BUILT_ANIMATION_DELAY)
                    .SetEase(BUILT_ANIMATION_EASE)
                    .OnComplete(() =>
                    {
                        _OnAnimationCompleted(GameAnimations.BuildingBuilt);
                    })
                    .SetId(TWEEN_ID);

                _OnAnimationStarted(GameAnimations.BuildingBuilt);
            }
        }

        public void BuildingUpgraded(int column, int row, int level)
        {
            // This is a direct cast, so it throws if the cell holds no building, whereas
            // BuildingUpdateUI below skips such cells.
            var node = (BuildingViewScript)_Nodes[column, row];
            node.UI.SetLevel(level);
        }

        public void BuildingUpdateUI(int column, int row, bool isUpgradable, bool isMilestone)
        {
            if (_Nodes[column, row] is BuildingViewScript)
            {
                var node = (BuildingViewScript)_Nodes[column, row];
                node.UI.Change(isUpgradable, isMilestone);
            }
        }

        public void AddResidentBlockNode(int column, int row, bool isUnlocked)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(_ResidentBlockNodePrefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var bs = go.GetComponent<ResidentBlockViewScript>();
            // Init is called before Setup, which deactivates the object when the cell is locked.
            bs.Init();
            bs.Setup(column, row, isUnlocked);

            _Nodes[column, row] = bs;
        }

        public void UnlockResidentBlockNode(int column, int row)
        {
            _Nodes[column, row].Unlock();
        }

        public void AddHouseToResidentBlockNode(int column, int row, int slot, Sprite sprite)
        {
            // The cell must hold a resident block, or the cast throws.
            var node = (ResidentBlockViewScript)_Nodes[column, row];
            node.SetHouse(slot, sprite);
        }

        public void AddHouseToResidentBlockNodeFromBuilding(int column, int row, int slot, Sprite sprite, int buildingColumn, int buildingRow)
        {
            // An effect flies from the building's cell to the slot, and the house sprite appears
            // only when it arrives, so the slot looks empty for the 0.5 s flight. The slot
            // position is read once, when the tween is created.
            var node = (ResidentBlockViewScript)_Nodes[column, row];

            GameObject effectObject = Instantiate(_NewHouseEffectPrefab, _NodeContainer.transform);
            effectObject.transform.position = _Nodes[buildingColumn, buildingRow].transform.position;

            effectObject.transform.DOMove(node.GetSlotWorldPosition(slot), BUILT_ANIMATION_DURATION)
                .SetEase(Ease.OutCirc)
                .OnComplete(() =>
                {
                    Destroy(effectObject);
                    node.SetHouse(slot, sprite);
                })
                .SetId(TWEEN_ID);
        }

        public void AddHouseToResidentBlockNodeFromRegion(int column, int row, int slot, Sprite sprite, int regionTier)
        {
            var node = (ResidentBlockViewScript)_Nodes[column, row];

            GameObject effectObject = Instantiate(_NewHouseEffectPrefab, _NodeContainer.transform);
            // Starts from the same tier center used to place that tier's purchase button.
            effectObject.transform.position = GetRegionTierCenter(regionTier);

            effectObject.transform.DOMove(node.GetSlotWorldPosition(slot), BUILT_ANIMATION_DURATION)
                .SetEase(Ease.OutCirc)
                .OnComplete(() =>
                {
                    Destroy(effectObject);
                    node.SetHouse(slot, sprite);
                })
                .SetId(TWEEN_ID);
        }

        public void AddDonation(int column, int row, int id)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(_DonationPrefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var ds = go.GetComponent<DonationViewScript>();
            ds.Setup(id);
            // Because this is indexer assignment, an existing id replaces the stored entry while
            // the earlier object stays in the scene.
            _Donations[id] = ds;
        }

        public void RemoveDonation(int id)
        {
            // A missing id throws KeyNotFoundException.
            GameObject go = _Donations[id].gameObject;
            _Donations.Remove(id);
            Destroy(go);
        }

        public void AddBlockProblem(int id, int column, int row, GameObject prefab)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(prefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var ps = go.GetComponent<ProblemViewScript>();
            // Block problems are never flipped, unlike street and road problems.
            ps.Setup(id, false);
            _Problems[id] = ps;
        }

        public void AddStreetProblem(int id, int column, int row, bool flip, GameObject prefab)
        {
            var worldPosition = GameWorldUtils.GetNodePosition(column, row);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(prefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var ps = go.GetComponent<ProblemViewScript>();
            ps.Setup(id, flip);
            _Problems[id] = ps;
        }

        public void AddRoadProblem(int id, int regionColumn, int regionRow, bool flip, GameObject prefab)
        {
            // Placed on the region's first node, the same corner where CreateGrid put the region's
            // ground.
            var worldPosition = GameWorldUtils.GetNodePosition(regionColumn * GameConstants.RegionSize, regionRow * GameConstants.RegionSize);
            worldPosition.z += _NodeZOffset;

            var go = Instantiate(prefab, _NodeContainer.transform);
            go.transform.position = worldPosition;

            var ps = go.GetComponent<ProblemViewScript>();
            ps.Setup(id, flip);
            _Problems[id] = ps;
        }

        public void RemoveProblem(int id)
        {
            var problem = _Problems[id];
            // The entry leaves _Problems at once, so GetProblemWorldPosition and RemoveProblem
            // throw for this id even while the shrink is still playing.
            _Problems.Remove(id);

            // Only Container shrinks, over 0.25 s after a 0.25 s delay. The root object is
            // destroyed when the shrink ends, and completion is reported after that.
            problem.Container.transform.DOScale(new Vector3(0, 0, 0), REMOVE_PROBLEM_ANIMATION_DURATION)
                .SetDelay(REMOVE_PROBLEM_ANIMATION_DELAY)
                .SetEase(REMOVE_PROBLEM_ANIMATION_EASE)
                .OnComplete(() =>
                {
                    Destroy(problem.gameObject);
                    _OnAnimationCompleted(GameAnimations.ProblemRemoved);
                })
                .SetId(TWEEN_ID);

            _OnAnimationStarted(GameAnimations.ProblemRemoved);

            // Removing the GameElementScript right away means a tap on the shrinking problem finds
            // no script and selects nothing.
            Destroy(problem.gameObject.GetComponent<GameElementScript>());
        }

        public Vector3 GetProblemWorldPosition(int id)
        {
            return _Problems[id].Container.transform.position;
        }

        public void SetWorldInteractionLock(bool state)
        {
            _WorldInteractionLock = state;
        }

        private void InitializeInput()
        {
            // Both slots start empty, and a tap counts only if the first finger lifts within 0.3
            // s.
            _PointerInputs = new PointerInputData[2];
            _PointerInputs[0].Id = INVALID_POINTER_ID;
            _PointerInputs[1].Id = INVALID_POINTER_ID;
            _TapDuration = TimeSpan.FromSeconds(0.3d);
        }

        private void UpdateInput()
        {
            UpdateTouchInput();
        }

        private void UpdateMouseInput()
        {
            if(!_CameraControlLock)
            {
                if (Input.mouseScrollDelta.y > 0f)
                {
                    _Camera.SetTargetSize(_Camera.CameraTargetSize + 1);
                }

                if (Input.mouseScrollDelta.y < 0f)
                {
                    _Camera.SetTargetSize(_Camera.CameraTargetSize - 1);
                }
            }

            if (_PointerInputs[0].Id != INVALID_POINTER_ID)
            {
                if(Input.GetMouseButtonUp(MOUSE_LEFT_BUTTON))
                {
                    RemovePointerInput(MOUSE_POINTER_ID);
                }
                else if(_PointerInputs[0].CurrentPosition != (Vector2)Input.mousePosition)
                {
                    PointerInputMoved(MOUSE_POINTER_ID, Input.mousePosition);
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(MOUSE_LEFT_BUTTON))
                {
                    AddPointerInput(MOUSE_POINTER_ID, Input.mousePosition);
                }
            }
        }

        private void UpdateTouchInput()
        {
            // Stationary touches are ignored, while Began, Ended or Canceled, and Moved map to
            // add, remove and move. Fingers beyond the first two reach AddPointerInput but get no
            // slot.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    AddPointerInput(touch.fingerId, touch.position);
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    RemovePointerInput(touch.fingerId);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    PointerInputMoved(touch.fingerId, touch.position);
                }
            }
        }

        private void AddPointerInput(int id, Vector2 position)
        {
            // The first pointer is refused if it starts over a UI object, so UI touches neither
            // drag nor select. The second finger skips this check.
            if (_PointerInputs[0].Id == INVALID_POINTER_ID)
            {
                if(!EventSystem.current.IsPointerOverGameObject(id))
                {
                    _PointerInputs[0].Id = id;
                    _PointerInputs[0].StartPosition = position;
                    _PointerInputs[0].StartWorldPosition = Camera.main.ScreenToWorldPoint(position);
                    _PointerInputs[0].CurrentPosition = position;

                    // Tap timing and the cancel flag are reset only for the first finger, and
                    // _OnPointerTouched fires only for it.
                    _FirstTouchStartTime = DateTime.UtcNow;
                    _TapCanceled = false;
                    _OnPointerTouched();
                }
            }
            else if (_PointerInputs[1].Id == INVALID_POINTER_ID)
            {
                _PointerInputs[1].Id = id;
                _PointerInputs[1].StartPosition = position;
                _PointerInputs[1].StartWorldPosition = Camera.main.ScreenToWorldPoint(position);
                _PointerInputs[1].CurrentPosition = position;

                // A second finger cancels the pending tap for the rest of the gesture, since only
                // a new first pointer clears the flag.
                _TapCanceled = true;
            }

            // The mode follows slot occupancy: one pointer drags and two pinch. If the first
            // pointer was refused over UI, both slots stay empty and nothing starts.
            if (_PointerInputs[0].Id != INVALID_POINTER_ID && _PointerInputs[1].Id == INVALID_POINTER_ID)
            {
                StartDrag();
            }
            else if (_PointerInputs[0].Id != INVALID_POINTER_ID && _PointerInputs[1].Id != INVALID_POINTER_ID)
            {
                StartPinch();
            }
        }

        /// <summary>
        /// When one pointer of a pinch lifts, the remaining one's start is reset to where it is
        /// now, so the drag carries on from that point without the camera jumping. A finger that
        /// was never tracked, such as one refused over UI, is ignored.
        /// </summary>
        private void RemovePointerInput(int id)
        {
            if (_PointerInputs[0].Id != id && _PointerInputs[1].Id != id)
            {
                return;
            }

            if (_PointerInputs[0].Id == id)
            {
                _PointerInputs[0].Id = INVALID_POINTER_ID;
                _PointerInputs[1].StartPosition = _PointerInputs[1].CurrentPosition;
                _PointerInputs[1].StartWorldPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[1].CurrentPosition);
            }
            else if (_PointerInputs[1].Id == id)
            {
                _PointerInputs[1].Id = INVALID_POINTER_ID;
                _PointerInputs[0].StartPosition = _PointerInputs[0].CurrentPosition;
                _PointerInputs[0].StartWorldPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[0].CurrentPosition);
            }

            // By now slot 0 holds the last finger's final position, either directly or through the
            // move into slot 0 on an earlier release, so the hit test uses where the gesture
            // ended.
            if(_PointerInputs[0].Id == INVALID_POINTER_ID && _PointerInputs[1].Id == INVALID_POINTER_ID)
            {
                EndDrag();

                Vector2 worldPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[0].CurrentPosition);
                Collider2D[] colliders = Physics2D.OverlapPointAll(worldPosition);

                // A tap is judged only by time and finger count, not by distance moved, so a drag
                // shorter than 0.3 s still selects. Only the first collider returned is looked at.
                if(colliders != null && colliders.Length > 0 && !_TapCanceled && (DateTime.UtcNow - _FirstTouchStartTime) < _TapDuration && !_WorldInteractionLock)
                {
                    GameObject go = colliders[0].gameObject;
                    GameElementScript script = go.GetComponent<GameElementScript>();

                    if(script != null)
                    {
                        _SelectedObject = go;

                        if(script.ElementType == GameElements.BuildingNode)
                        {
                            var worldNode = _SelectedObject.GetComponent<NodeViewScript>();
                            _OnNodeSelected(worldNode.Column, worldNode.Row);
                        }
                        else if (script.ElementType == GameElements.RegionPurchase)
                        {
                            var regionPurchase = _SelectedObject.GetComponent<RegionPurchaseScript>();

                            if(regionPurchase.IsUnlocked)
                            {
                                _OnRegionPurchaseSelected(regionPurchase.Tier);
                            }
                            else
                            {
                                // A tap on a locked button shakes its locked content instead of
                                // reporting the tier. The old shake effect is removed before a new
                                // one is added.
                                UIEffectBaseScript<UIShakeEffectScript>.Remove(regionPurchase.gameObject);
                                UIEffectBaseScript<UIShakeEffectScript>.Add(regionPurchase.gameObject)
                                    .SetTarget(regionPurchase.LockedContent)
                                    .SetToRemoveOnComplete()
                                    .SetMovement(0.02f)
                                    .SetDuration(0.25f, 1f);
                            }
                        }
                        else if(script.ElementType == GameElements.Problem)
                        {
                        }
                        else if(script.ElementType == GameElements.Donation)
                        {
                            var donation = _SelectedObject.GetComponent<DonationViewScript>();
                            _OnDonationSelected(donation.Id);
                        }
                    }
                }
            }
            else if (_PointerInputs[0].Id == INVALID_POINTER_ID && _PointerInputs[1].Id != INVALID_POINTER_ID)
            {
                // The remaining finger moves into slot 0 with the start position reset above, so
                // the drag carries on from its current point and slot 1 is free again.
                _PointerInputs[0].Id = _PointerInputs[1].Id;
                _PointerInputs[0].StartPosition = _PointerInputs[1].StartPosition;
                _PointerInputs[0].StartWorldPosition = _PointerInputs[1].StartWorldPosition;
                _PointerInputs[0].CurrentPosition = _PointerInputs[1].CurrentPosition;

                _PointerInputs[1].Id = INVALID_POINTER_ID;
                StartDrag();
            }
            else if(_PointerInputs[0].Id != INVALID_POINTER_ID && _PointerInputs[1].Id == INVALID_POINTER_ID)
            {
                StartDrag();
            }
        }

        /// <summary>
        /// Ids that aren't tracked still trigger the drag or pinch update, with positions
        /// unchanged.
        /// </summary>
        private void PointerInputMoved(int id, Vector2 position)
        {
            if(_PointerInputs[0].Id == id)
            {
                _PointerInputs[0].CurrentPosition = position;
            }
            else if(_PointerInputs[1].Id == id)
            {
                _PointerInputs[1].CurrentPosition = position;
            }

            if(_IsDragging)
            {
                UpdateDrag();
            }

            if(_IsZooming)
            {
                UpdatePinch();
            }
        }

        private void StartDrag()
        {
            _IsDragging = true;
            _IsZooming = false;
        }

        /// <summary>
        /// Moves the camera so the world point grabbed at the start stays under the finger. If the
        /// finger grabbed x 5 and now maps to x 4 through the current camera, the target shifts by
        /// +1; once the camera has moved, the finger maps to 5 again and the shift drops to 0.
        /// </summary>
        private void UpdateDrag()
        {
            if(!_CameraControlLock)
            {
                Vector3 currentPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[0].CurrentPosition);
                Vector3 distance = _PointerInputs[0].StartWorldPosition - currentPosition;
                _Camera.SetTargetPosition(_Camera.CameraPosition + distance);
            }
        }

        private void StartPinch()
        {
            _IsDragging = false;
            _IsZooming = true;
            // Zoom is computed relative to the size when the second finger landed, not the size in
            // the previous frame.
            _InitialCameraSize = Camera.main.orthographicSize;
        }

        /// <summary>
        /// Pans by how far the fingers' midpoint has moved and scales the start size by start
        /// distance over current distance. Fingers 2 units apart that spread to 4 halve the size,
        /// which zooms in.
        /// </summary>
        private void UpdatePinch()
        {
            if(!_CameraControlLock)
            {
                var previousMidPoint = (_PointerInputs[0].StartWorldPosition + _PointerInputs[1].StartWorldPosition) * 0.5f;

                var firstPointPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[0].CurrentPosition);
                var secondPointPosition = Camera.main.ScreenToWorldPoint(_PointerInputs[1].CurrentPosition);
                Vector3 currentMidPoint = (firstPointPosition + secondPointPosition) * 0.5f;

                var cameraOffset = previousMidPoint - currentMidPoint;
                _Camera.SetTargetPosition(_Camera.CameraPosition + cameraOffset);

                var initialTouchDistance = (_PointerInputs[0].StartWorldPosition - _PointerInputs[1].StartWorldPosition).magnitude;
                var currentTouchDistance = (firstPointPosition - secondPointPosition).magnitude;
                _Camera.SetTargetSize(_InitialCameraSize * (initialTouchDistance / currentTouchDistance));
            }
        }

        /// <summary>
        /// Turns both modes off; AddPointerInput or a release that leaves one finger turns one back
        /// on.
        /// </summary>
        private void EndDrag()
        {
            _IsDragging = false;
            _IsZooming = false;
        }
    }
}
