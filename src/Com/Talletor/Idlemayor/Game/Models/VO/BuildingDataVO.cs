/*
 * Immutable description of one building type: a base price and a price multiplier, two population
 * figures, a tax figure, an unlock level and the building types it requires. Every field is
 * readonly and is set once by the single constructor.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public class BuildingDataVO
    {
        #region Fields

        public readonly BuildingTypes BuildingType;
        public readonly Price PriceBase;
        public readonly double PriceMultiplier;
        public readonly double PopulationAddBase;
        public readonly double PopulationAddIncrement;
        public readonly double TaxAdd;
        public readonly int UnlockLevel;
        /// <summary>
        /// Holds the array passed to the constructor by reference, so readonly fixes the reference
        /// but not the elements.
        /// </summary>
        public readonly BuildingTypes[] PrerequisiteBuildings;
        #endregion

        #region Construct & Destruct
        /// <summary>
        /// Any trailing arguments become the prerequisite array. With none given, the array is
        /// empty rather than null.
        /// </summary>
        public BuildingDataVO(
            BuildingTypes buildingType,
            Price priceBase,
            double priceMultiplier,
            double populationAddBase,
            double populationAddIncrement,
            double taxAdd,
            int unlockLevel,
            params BuildingTypes[] prerequisites)
        {
            this.BuildingType = buildingType;
            this.PriceBase = priceBase;
            this.PriceMultiplier = priceMultiplier;
            this.PopulationAddBase = populationAddBase;
            this.PopulationAddIncrement = populationAddIncrement;
            this.TaxAdd = taxAdd;
            this.UnlockLevel = unlockLevel;
            this.PrerequisiteBuildings = prerequisites;
        }

        #endregion
    }
}
