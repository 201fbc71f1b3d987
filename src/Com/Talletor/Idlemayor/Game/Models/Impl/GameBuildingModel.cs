/*
 * Holds the building state of a loaded grid: a list of nodes that hold buildings, a list of active
 * building nodes, and the building types most recently constructed and upgraded. Init must run
 * before the methods that use the grid or the lists, and Uninit clears them again.
 * ConstructBuilding and UpgradeBuilding look up a node on the grid by column and row and change
 * its data in place. Construction also appends that node to the active list.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
    public class GameBuildingModel
	{
		private GameGrid _Grid;
		private List<GameNode> _BuildingNodes;
		private List<GameNode> _ActiveBuildingNodes;

		// **** PROPERTIES **** //
		public int ActiveBuildingCount { get { return _ActiveBuildingNodes.Count; } }

		public BuildingTypes LastConstructedBuilding { get; private set; }
		public BuildingTypes LastUpgradedBuilding { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(GameGrid grid, List<GameNode> buildingNodes, List<GameNode> activeBuildingNodes, BuildingTypes lastConstructedBuilding, BuildingTypes lastUpgradedBuilding)
		{
			_Grid = grid;
			_BuildingNodes = buildingNodes;
			_ActiveBuildingNodes = activeBuildingNodes;

			LastConstructedBuilding = lastConstructedBuilding;
			LastUpgradedBuilding = lastUpgradedBuilding;
		}

		public void Uninit()
		{
			_Grid = null;
			_BuildingNodes = null;
			_ActiveBuildingNodes = null;

			LastConstructedBuilding = BuildingTypes.None;
			LastUpgradedBuilding = BuildingTypes.None;
		}

		public void ConstructBuilding(BuildingTypes building, int column, int row)
		{
			GameNode node = _Grid.GetNodeByLocation(column, row);
			node.Data.AddBuilding(building);
			LastConstructedBuilding = building;

			// The node is appended without a duplicate check, so two constructions on the same
			// node add it twice and raise ActiveBuildingCount by two.
			_ActiveBuildingNodes.Add(node);
		}

		public void UpgradeBuilding(int column, int row)
		{
			GameNode node = _Grid.GetNodeByLocation(column, row);
			// The type is read before the node's data is upgraded, so LastUpgradedBuilding records
			// the type as it was before the upgrade call.
			BuildingTypes building = node.Data.Building;
			node.Data.UpgradeBuilding();
			LastUpgradedBuilding = building;
		}

		public IEnumerator<GameNode> GetBuildingNodesEnumerator()
		{
			return _BuildingNodes.GetEnumerator();
		}

		public List<GameNode> GetActiveBuildingNodes()
		{
			// Returns the stored list itself, so any change the caller makes to it also changes
			// this model's state.
			return _ActiveBuildingNodes;
		}

		public GameNode GetBuildingNode(BuildingTypes building)
		{
			// Returns the first node in the building list whose data holds the given type, or null
			// when no node does.
			foreach(GameNode node in _BuildingNodes)
			{
				if(node.Data.Building == building)
					return node;
			}

			return null;
		}
	}
}
