/*
 * Handles node selection and region-tier unlocks driven by level. Selecting a node looks it up by
 * column and row in GameWorldModel, stores it as the selection and announces it. Unselecting
 * stores null. On each level-up, every region tier whose unlock level equals the new level is
 * announced as unlocked.
 */
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameRegionSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Response;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameWorldCommands
    {
        public class SelectNode : Signals.GameWorldSignals.Request.SelectNode.Command
        {
            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private NodeSelected _NodeSelectedSignal;

            protected override void ExecuteMethod(int column, int row)
            {
                // The node is fetched from the world grid by coordinates. NodeSelected carries no
                // arguments, so listeners read the selection back from GameWorldModel.
                _WorldModel.SelectNode(_WorldModel.GetNode(column, row));
                _NodeSelectedSignal.Dispatch();
            }
        }

        public class UnselectNode : Signals.GameWorldSignals.Request.UnselectNode.Command
        {
            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private NodeUnselected _NodeUnselectedSignal;

            protected override void ExecuteMethod()
            {
                // Unselecting is stored as a null node, so readers of the selection must handle
                // null.
                _WorldModel.SelectNode(null);
                _NodeUnselectedSignal.Dispatch();
            }
        }

        public class LevelledUp : Signals.GameExperienceSignals.Response.LevelledUp.Command
        {
            [Inject]
            private GameDataModel _DataModel;

            [Inject]
            private RegionTierUnlocked _RegionTierUnlockedSignal;

            protected override void ExecuteMethod(int newLevel)
            {
                // Every tier is checked on every level-up. Zero, one or several tiers can be
                // announced: for example, if tiers 1 and 2 both unlock at level 5, reaching level
                // 5 dispatches RegionTierUnlocked twice, once with 1 and once with 2.
                for (int i = 0; i < _DataModel.RegionTierCount; i++)
                {
                    int unlockLevel = _DataModel.GetRegionTierUnlockLevel(i);
                    if (unlockLevel == newLevel)
                    {
                        _RegionTierUnlockedSignal.Dispatch(i);
                    }
                }
            }
        }
    }
}
