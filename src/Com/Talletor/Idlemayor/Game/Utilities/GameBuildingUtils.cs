using System;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// Reads the building table: prices, population and tax adds per level, and whether a building
    /// may be constructed yet.
    /// </summary>
    public class GameBuildingUtils
    {
        [Inject] private GameDataModel       _DataModel;
        [Inject] private GameBuildingModel   _BuildingModel;
        [Inject] private GameExperienceModel _ExperienceModel;

        public GameBuildingUtils()
        {
        }

        /// <summary>
        /// level is the level being reached: 1 for a new building, the next level for an upgrade.
        /// Each level above 1 multiplies the base price by PriceMultiplier, so a base of 10 with
        /// 1.15 gives 10, 11.5 and 13.225 for levels 1 to 3.
        /// </summary>
        public Price CalculateBuildingPrice( BuildingTypes building, int level )
        {
            BuildingDataVO buildingData = _DataModel.GetBuilding( building );
            return buildingData.PriceBase * Math.Pow( buildingData.PriceMultiplier, level - 1 );
        }

        /// <summary>
        /// The citizens a building at this level houses: the base at level 1, plus the increment
        /// for every level above it.
        /// </summary>
        public double CalculateBuildingPopulationAdd( BuildingTypes building, int level )
        {
            BuildingDataVO buildingData = _DataModel.GetBuilding( building );
            return buildingData.PopulationAddBase + buildingData.PopulationAddIncrement * ( level - 1 );
        }

        /// <summary>
        /// Tax per citizen; it does not change with the building's level.
        /// </summary>
        public double CalculateBuildingTaxAdd( BuildingTypes building )
        {
            return _DataModel.GetBuilding( building ).TaxAdd;
        }

        /// <summary>
        /// True when every prerequisite building already stands somewhere on the map; a building
        /// without prerequisites always passes.
        /// </summary>
        public bool AreBuildingPrerequisitesBuilt( BuildingTypes building )
        {
            BuildingTypes[] prerequisites = _DataModel.GetBuilding( building ).PrerequisiteBuildings;
            for( int i = 0; i < prerequisites.Length; ++i )
            {
                if( _BuildingModel.GetBuildingNode( prerequisites[ i ] ) == null )
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsBuildingUnlockLevelReached( BuildingTypes building )
        {
            return _ExperienceModel.Level >= _DataModel.GetBuilding( building ).UnlockLevel;
        }
    }
}
