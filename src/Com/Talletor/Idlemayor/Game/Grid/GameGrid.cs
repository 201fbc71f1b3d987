/*
 * Defines the game's grid types on top of the library's rectangle graph. GameGrid builds a grid of
 * the given size with a fixed configuration and the default node allocator. GameNode and GamePath
 * specialise the library types for GameNodeData. GameNodeData holds one cell's tier, unlock state,
 * node type, building and residency fields.
 */
using Ralviria.Unity.Graph.Grid;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Grid
{
    public class GameGrid : RectangleGraph<GameNodeData, GameNode, GamePath>
    {
        public GameGrid(int columnCount, int rowCount)
            : base(columnCount,
                rowCount,
                new RectangleGraphConfig(new Vector3(1,0,0), new Vector3(0,-1,0), false , true, false),
                new GridGraphDefaultAllocator<GameNodeData, GameNode>())
        { }
    }

    public class GameNode : GridGraphNode<GameNodeData>
    {
    }

    public class GameNodeData
    {
        /// <summary>
        /// Tier is set only through Init, and IsUnlocked only through Unlock. Once unlocked, a node
        /// has no method that locks it again.
        /// </summary>
        public int Tier { get; private set; }
        public bool IsUnlocked { get; private set; }
        public Constants.NodeTypes NodeType { get; private set; }
        public Constants.BuildingTypes Building { get; private set; }
        public int BuildingLevel { get; private set; }

        /// <summary>
        /// The residency fields are public and written from outside. HouseSlots stays null unless
        /// SetAsResidentBlockNode has run.
        /// </summary>
        public float NewResidencyRate;
        public int HouseCount;
        public int[] HouseSlots;

        public void Init(int tier)
        {
            Tier = tier;
        }

        public void Unlock()
        {
            IsUnlocked = true;
        }

        public void SetAsBuildingNode()
        {
            NodeType = Constants.NodeTypes.Building;
            // Turning a node into a building node clears any building and level it held before.
            Building = Constants.BuildingTypes.None;
            BuildingLevel = 0;
        }

        public void SetAsResidentBlockNode()
        {
            NodeType = Constants.NodeTypes.ResidentBlock;
            // Each call allocates a new array of MaxResidentBlockHouse (4) slots, all set to −1,
            // so calling it again discards the earlier house assignments.
            HouseSlots = new int[Constants.GameConstants.MaxResidentBlockHouse];

            for (int i = 0; i < Constants.GameConstants.MaxResidentBlockHouse; i++)
            {
                HouseSlots[i] = -1;
            }
        }

        public void LoadBuilding(Constants.BuildingTypes building, int buildingLevel)
        {
            // Loading from a save sets NodeType to Building together with the building and level.
            // AddBuilding, below, leaves NodeType unchanged and expects the node to be a building
            // node already.
            NodeType = Constants.NodeTypes.Building;
            Building = building;
            BuildingLevel = buildingLevel;
        }

        public void AddBuilding(Constants.BuildingTypes building)
        {
            Building = building;
            // A newly added building always starts at level 1, replacing whatever level the node
            // had.
            BuildingLevel = 1;
        }

        public void UpgradeBuilding()
        {
            // The level is raised by one with no upper bound here. Any cap has to be checked by
            // the caller.
            BuildingLevel++;
        }
    }

    public class GamePath : GridGraphPath<GameNodeData, GameNode>
    {
    }
}
