/*
 * Holds the fixed numbers for world layout, simulation timing, residency multipliers, donations,
 * happiness, research, rewards and the screen projection of grid nodes.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Constants
{
    public static class GameConstants
    {
        /// <summary>
        /// Combined with MaxRegionColumns and MaxRegionRows, a full 4 × 4 layout of 3 × 3 regions
        /// would span 12 × 12 nodes, and the initial 2 × 2 regions would span 6 × 6.
        /// </summary>
        public const int RegionSize = 3;
        public const int MaxRegionColumns = 4;
        public const int MaxRegionRows = 4;
        public const int InitialUnlockedRegionColumns = 2;
        public const int InitialUnlockedRegionRows = 2;
        public const double InitialCycleDuration = 1d;
        public const double OfflineEarningShortDuration = 60d;
        public const int MaxResidentBlockHouse = 4;
        /// <summary>
        /// All six residency multipliers are currently 2, so any difference in how they are
        /// weighted comes from code that reads them, not from these values.
        /// </summary>
        public const float ResidentMultiplier_NextToBuilding = 2f;
        public const float ResidentMultiplier_LastConstructedBuilding = 2f;
        public const float ResidentMultiplier_LastUpgradedBuilding = 2f;
        public const float ResidentMultiplier_RegionIncludingAnyBuilding = 2f;
        public const float ResidentMultiplier_RegionIncludingLastConstructedBuilding = 2f;
        public const float ResidentMultiplier_RegionIncludingLastUpgradedBuilding = 2f;
        
        public class Building
        {
            public const int MilestoneLevel = 25;
        }

        public static class Donation
        {
            public const float DonationToIncomeRatioMin = 45f;
            public const float DonationToIncomeRatioMax = 90f;

            /// <summary>
            /// Both arrays hold four entries.
            /// </summary>
            public static readonly double[] HappinessForLevels = new double[] { 0, 50, 80, 100 };
            public static readonly int[] DonationCountForLevel = new int[] { 0, 1, 1, 1 };
        }

        public static class Happiness
        {
            public const int UnlockAtLevel = 3;

            public const double Minimum = 0d;
            public const double Average = 50d;
            public const double Maximum = 100d;

            /// <summary>
            /// The duration is 120. ShortTermOfflineDropRate works out to 50 / 120 ≈ 0.4167 per
            /// unit and LongTermOfflineDropRate to 25 / 120 ≈ 0.2083, exactly half the short-term
            /// rate.
            /// </summary>
            public const double ShortTermOfflineDropDuration = 2 * 60d;
            public const double ShortTermOfflineDropRate = 50d / ShortTermOfflineDropDuration; // 50% decrease per 2 minutes
            public const double LongTermOfflineDropRate = 25d / ShortTermOfflineDropDuration; // 25% decrease per 2 minutes

            public const double GainPerProblemSolving = 10d;
        }

        public static class Research
        {
            public const int UnlockAtLevel = 4;
            public const int MaxLevel = 10;
        }

        public static class Reward
        {
            public const long NewBuilding_Gold = 3;
            public const double NewBuilding_Happiness = 3;
            public const long NewBuilding_Experience = 5;

            /// <summary>
            /// The base upgrade reward gives no gold. Gold is only granted through the milestone
            /// values, whose level comes from Building.MilestoneLevel (25).
            /// </summary>
            public const long BuildingUpgraded_Gold = 0;
            public const double BuildingUpgraded_Happiness = 2;
            public const long BuildingUpgraded_Experience = 1;

            public const long BuildingUpgradedMilestone_Gold = 2;
            public const double BuildingUpgradedMilestone_Happiness = 2;
            public const long BuildingUpgradedMilestone_Experience = 1;
        }
    }

    public static class GameWorldConstants
    {
        public const float PIXEL_PER_UNIT = 200f;
        public const float NODE_HEIGHT = 323f;
        public const float NODE_WIDTH = 682.6667f;

        /// <summary>
        /// With NODE_WIDTH 682.6667 and NODE_HEIGHT 323, one column step is (341.33, 161.5, 100)
        /// and one row step is (−341.33, 161.5, 100). Both raise y by half a node height and move x
        /// in opposite directions. These are static fields, not constants, so they are computed
        /// once at type initialization.
        /// </summary>
        public static Vector3 COLUMN_AXIS = new Vector3(NODE_WIDTH / 2, NODE_HEIGHT / 2, 100);
        public static Vector3 ROW_AXIS = new Vector3(-NODE_WIDTH / 2, NODE_HEIGHT / 2, 100);
    }
}
