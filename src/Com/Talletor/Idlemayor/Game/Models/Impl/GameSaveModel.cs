/*
 * Exposes the saved game held by the UserDataModel base as read-only properties and per-node
 * lookups. The base receives the file name and version 0. Per-node arrays are indexed by column,
 * then row, and the tutorial flags are indexed by the tutorial's enum value. UpdateData hands over
 * a whole new snapshot at once.
 */
using System;
using Ralviria.Unity.UserData.Models.Impl;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Tutorial.Constants;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameSaveModel : UserDataModel<GameSaveVO_V0>
	{
		private const string FILENAME = "SaveData.sbr";
		/// <summary>
		/// This value is handed to the base constructor together with FILENAME.
		/// </summary>
		private const int VERSION = 0;

		public GameSaveModel() : base(FILENAME, VERSION)
		{
		}

		// **** PROPERTIES **** //
		public long Experience { get { return _Data.Experience; } }
		public int Level { get { return _Data.Level; } }
		public double PopulationLimit { get { return _Data.PopulationLimit; } }
		public double Population { get { return _Data.Population; } }
		public int HouseCount { get { return _Data.HouseCount; } }
		public double Money { get { return _Data.Money; } }
		public long Gold { get { return _Data.Gold; } }
		public double Happiness { get { return _Data.Happiness; } }
		public TimeSpan SimulationStep { get { return _Data.SimulationStep; } }
		public DateTime SimulationLastUpdate { get { return _Data.SimulationLastUpdate; } }
		public long SimulationStepCounter { get { return _Data.SimulationStepCounter; } }
		public bool IsResearchUnlocked { get { return _Data.IsResearchUnlocked; } }
		public bool IsHappinessUnlocked { get { return _Data.IsHappinessUnlocked; } }
		public int LastPurchasedRegionTier { get { return _Data.LastPurchasedRegionTier; } }

		// **** PUBLIC METHODS **** //
		public void UpdateData(GameSaveVO_V0 data)
		{
			// The full snapshot goes to the base ResetData. There is no per-field update path.
			ResetData(data);
		}

		public NodeTypes GetNodeType(int column, int row)
		{
			return _Data.NodeType[column, row];
		}

		public BuildingTypes GetNodeBuildingType(int column, int row)
		{
			return _Data.NodeBuildingType[column, row];
		}

		public int GetNodeBuildingLevel(int column, int row)
		{
			return _Data.NodeBuildingLevel[column, row];
		}

		public int GetNodeHouseCount(int column, int row)
		{
			return _Data.NodeHouseCount[column, row];
		}

		public int[] GetNodeHouseSlots(int column, int row)
		{
			// Returns the stored array for that node, so changes made to it reach the saved data.
			return _Data.NodeHouseSlots[column, row];
		}

		public bool[] GetIsRegionTierPurchased()
		{
			return _Data.IsRegionTierPurchased;
		}

		public int[] GetResearchLevels()
		{
			return _Data.ResearchLevels;
		}

		public BuildingTypes GetLastConstructedBuilding()
		{
			return _Data.LastConstructedBuilding;
		}

		public BuildingTypes GetLastUpgradedBuilding()
		{
			return _Data.LastUpgradedBuilding;
		}

		public bool GetIsTutorialCompleted(TutorialTypes tutorial)
		{
			// The enum value is used as the array index, so the order of TutorialTypes must match
			// the order of the saved flag array.
			return _Data.IsTutorialCompleted[(int)tutorial];
		}
	}
}
