/*
 * Grants rewards for three game events. When a building is built or upgraded, it reads the node at
 * the given grid coordinates and asks GameRewardUtils for a reward based on the node's building
 * (and, for upgrades, its level), then redeems that reward. Level-ups pay a money reward looked up
 * by the new level.
 */
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameRewardCommands
    {
        public class BuildingBuilt : Signals.GameBuildingSignals.Response.BuildingBuilt.Command
        {
            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private GameRewardUtils _RewardUtils;

            protected override void ExecuteMethod(int column, int row)
            {
                // The node is read after it has been changed, so node.Data.Building is the
                // building that was just placed.
                GameNode node = _WorldModel.GetNode(column, row);
                Reward reward = _RewardUtils.GetNewBuildingReward(node.Data.Building);
                _RewardUtils.RedeemReward(reward);
            }
        }

        public class BuildingUpgraded : Signals.GameBuildingSignals.Response.BuildingUpgraded.Command
        {
            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private GameRewardUtils _RewardUtils;

            protected override void ExecuteMethod(int column, int row)
            {
                GameNode node = _WorldModel.GetNode(column, row);
                // BuildingLevel is read from the node as it is when this handler runs. The reward
                // lookup therefore gets whatever level the node holds after the upgrade step that
                // raised the signal.
                Reward reward = _RewardUtils.GetBuildingUpgrade(node.Data.Building, node.Data.BuildingLevel);
                _RewardUtils.RedeemReward(reward);
            }
        }

        public class LevelledUp : Signals.GameExperienceSignals.Response.LevelledUp.Command
        {
            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameRewardUtils _RewardUtils;

            protected override void ExecuteMethod(int newLevel)
            {
                // The money reward is looked up for the level just reached.
                double moneyReward = _RewardUtils.GetLevelUp(newLevel);
                _SimulationModel.CollectLevelupReward(moneyReward);
            }
        }
    }
}
