/*
 * Stores static game tables: building and research records keyed by type, and arrays for regions
 * and tiers. Each table is filled through its Add or Set method and later read by key or index.
 * The Set methods keep the given array reference rather than copying it. Region grids are indexed
 * by column, then row, and tier arrays are indexed by tier number. Reading a table before its Set
 * call runs hits a null field.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.VO;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	/// <summary>
	/// various game configs and table related data
	/// </summary>
	public class GameDataModel
	{
		private Dictionary<BuildingTypes, BuildingDataVO> _Buildings;
		private Dictionary<GameResearchTypes, ResearchDataVO> _Researchs;
		private int[,] _RegionTiers;
		private int[,] _RegionUserNodes;
		private Price[] _RegionTierPrice;
		private string[] _RegionTierName;
		private int[] _RegionTierUnlockLevel;
		private long[] _LevelMaxExperience;

		public GameDataModel()
		{
			_Buildings = new Dictionary<BuildingTypes, BuildingDataVO>();
			_Researchs = new Dictionary<GameResearchTypes, ResearchDataVO>();
		}

		// **** PROPERTIES **** //
		public int RegionColumns { get { return _RegionTiers.GetLength(0); } }
		/// <summary>
		/// Dimension 1 of the tier grid gives the row count, and dimension 0 gives the column
		/// count.
		/// </summary>
		public int RegionRows { get { return _RegionTiers.GetLength(1); } }
		/// <summary>
		/// The tier count comes from the price array alone, while the name and unlock-level lookups
		/// use the same tier indices.
		/// </summary>
		public int RegionTierCount { get { return _RegionTierPrice.Length; } }
		/// <summary>
		/// This is one less than the array length: a table of 11 entries reports 10.
		/// </summary>
		public int MaxExperienceForLevelCount { get { return _LevelMaxExperience.Length - 1; } }

		// **** PUBLIC METHODS **** //
		public void AddBuilding(BuildingDataVO data)
		{
			// Dictionary.Add throws when the same building type is added twice, so each type can
			// be loaded only once.
			_Buildings.Add(data.BuildingType, data);
		}

		public void AddResearch(ResearchDataVO data)
		{
			// As with buildings, adding a research type a second time throws.
			_Researchs.Add(data.ResearchType, data);
		}

		public void SetRegionTiers(int[,] regionTiers)
		{
			_RegionTiers = regionTiers;
		}

		public void SetRegionUserNode(int[,] regionUserNodes)
		{
			_RegionUserNodes = regionUserNodes;
		}

		public void SetRegionTierPrices(Price[] prices)
		{
			_RegionTierPrice = prices;
		}

		public void SetRegionTierNames(string[] names)
		{
			_RegionTierName = names;
		}

		public void SetRegionTierUnlockLevels(int[] levels)
		{
			_RegionTierUnlockLevel = levels;
		}

		public void SetLevelMaxExperience(long[] levelMaxExperience)
		{
			_LevelMaxExperience = levelMaxExperience;
		}

		public BuildingDataVO GetBuilding(BuildingTypes type)
		{
			// The indexer throws KeyNotFoundException for a type that was never added.
			return _Buildings[type];
		}

		public ResearchDataVO GetResearch(GameResearchTypes type)
		{
			return _Researchs[type];
		}

		public IEnumerator<ResearchDataVO> GetResearchEnumerator()
		{
			// Enumerates the research records in dictionary order, which has no documented
			// ordering.
			return _Researchs.Values.GetEnumerator();
		}

		public int GetRegionTier(int regionColumn, int regionRow)
		{
			return _RegionTiers[regionColumn, regionRow];
		}

		public int GetRegionUserNode(int regionColumn, int regionRow)
		{
			return _RegionUserNodes[regionColumn, regionRow];
		}

		public Price GetRegionTierPrice(int regionTier)
		{
			return _RegionTierPrice[regionTier];
		}

		public string GetRegionTierName(int regionTier)
		{
			return _RegionTierName[regionTier];
		}

		public int GetRegionTierUnlockLevel(int regionTier)
		{
			return _RegionTierUnlockLevel[regionTier];
		}

		public long GetLevelMaxExperience(int level)
		{
			return _LevelMaxExperience[level];
		}
	}
}
