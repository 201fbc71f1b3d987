/*
 * Serializable snapshot of game state kept in public mutable fields: two-dimensional grids for
 * node types, buildings, levels and houses, plus flat values for flow, experience, happiness,
 * regions, research, population, accounting and tutorials.
 */
#region Using Directives

using System;

using Com.Talletor.Idlemayor.Game.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    /// <summary>
    /// Marks the type for .NET serialization, which covers all of its fields; the array fields
    /// start null until they are assigned.
    /// </summary>
    [Serializable]
    public class GameSaveVO_V0
    {
        #region Fields

        // Flow
        public TimeSpan SimulationStep = TimeSpan.MinValue;
        /// <summary>
        /// Starts at DateTime.MaxValue, and the step above at TimeSpan.MinValue, instead of the
        /// type defaults until real values are assigned.
        /// </summary>
        public DateTime SimulationLastUpdate = DateTime.MaxValue;

        // Nodes
        public NodeTypes[,] NodeType;

        // Building
        public BuildingTypes[,] NodeBuildingType;
        public int[,] NodeBuildingLevel;
        public BuildingTypes LastConstructedBuilding;
        public BuildingTypes LastUpgradedBuilding;

        // Experience
        public long Experience;
        public int Level;

        // Happiness
        public bool IsHappinessUnlocked;
        public double Happiness;

        // Region
        public bool[] IsRegionTierPurchased;
        public int LastPurchasedRegionTier;

        // Research
        public bool IsResearchUnlocked;
        public int[] ResearchLevels;

        // Population
        public double PopulationLimit;
        public double Population;
        public int HouseCount;

        // Population
        public int[,] NodeHouseCount;
        /// <summary>
        /// Jagged per-cell arrays: each grid cell holds its own int array, whose length is set
        /// independently of the other cells.
        /// </summary>
        public int[,][] NodeHouseSlots;


        // Accounting
        public long SimulationStepCounter;
        public double Money;
        public long Gold;

        // Tutorials
        public bool[] IsTutorialCompleted;

        #endregion
    }
}
