using System;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// The rewards for building, upgrading and levelling up, and handing a reward to the models.
    /// </summary>
    public class GameRewardUtils
    {
        [Inject] private GameDataModel       _DataModel;
        [Inject] private GameSimulationModel _SimulationModel;
        [Inject] private GameHappinessModel  _HappinessModel;
        [Inject] private GameExperienceModel _ExperienceModel;

        public GameRewardUtils()
        {
        }

        public Reward GetNewBuildingReward( BuildingTypes building )
        {
            return new Reward( GameConstants.Reward.NewBuilding_Gold,
                               GameConstants.Reward.NewBuilding_Happiness,
                               GameConstants.Reward.NewBuilding_Experience );
        }

        /// <summary>
        /// level is the level reached by the upgrade; only milestone levels give gold.
        /// </summary>
        public Reward GetBuildingUpgrade( BuildingTypes building, int level )
        {
            if( IsMilestoneLevel( level ) )
            {
                return new Reward( GameConstants.Reward.BuildingUpgradedMilestone_Gold,
                                   GameConstants.Reward.BuildingUpgradedMilestone_Happiness,
                                   GameConstants.Reward.BuildingUpgradedMilestone_Experience );
            }
            return new Reward( GameConstants.Reward.BuildingUpgraded_Gold,
                               GameConstants.Reward.BuildingUpgraded_Happiness,
                               GameConstants.Reward.BuildingUpgraded_Experience );
        }

        /// <summary>
        /// Every MilestoneLevel-th level: 25, 50, 75 and so on.
        /// </summary>
        public bool IsMilestoneLevel( int level )
        {
            return level > 0 && level % GameConstants.Building.MilestoneLevel == 0;
        }

        /// <summary>
        /// Each part goes to its model only when above zero. Happiness counts only once it is
        /// unlocked, so no donation comes before the player has seen happiness.
        /// </summary>
        public void RedeemReward( Reward reward )
        {
            if( reward.Gold > 0 )
            {
                _SimulationModel.GoldEarned( reward.Gold );
            }
            if( reward.Happiness > 0 && _HappinessModel.IsHappinessUnlocked )
            {
                _HappinessModel.HappinessIncreased( reward.Happiness );
            }
            if( reward.Experience > 0 )
            {
                _ExperienceModel.ExperienceGained( reward.Experience );
            }
        }

        /// <summary>
        /// The money gift for reaching a level: the level 1 price of the buildings that level
        /// unlocks, so the new building can be bought at once. Every level from 2 to 16 unlocks
        /// one building, e.g. level 2 gives 240 for the Water Works.
        /// </summary>
        public double GetLevelUp( int level )
        {
            double reward = 0;
            Array allBuildingTypes = Enum.GetValues( typeof( BuildingTypes ) );
            foreach( BuildingTypes building in allBuildingTypes )
            {
                if( building != BuildingTypes.None )
                {
                    BuildingDataVO buildingData = _DataModel.GetBuilding( building );
                    if( buildingData.UnlockLevel == level )
                    {
                        reward += buildingData.PriceBase.Money;
                    }
                }
            }
            return reward;
        }
    }
}
