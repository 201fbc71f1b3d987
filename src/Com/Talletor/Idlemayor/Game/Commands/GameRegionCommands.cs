/*
 * Handles region tiers. SelectRegionTier records the chosen tier in GameRegionModel and broadcasts
 * it. PurchaseRegionTier marks the tier as bought and unlocks every grid node of that tier. It
 * then charges the tier's price, refreshes residency rates and houses, saves the game, and finally
 * announces the purchase. Listeners of RegionTierPurchased therefore only run after the world and
 * the save already reflect the new tier.
 */
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameRegionSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameRegionCommands
    {
        public class SelectRegionTier : Signals.GameRegionSignals.Request.SelectRegionTier.Command
        {
            [Inject]
            private GameRegionModel _RegionModel;

            [Inject]
            private RegionTierSelected _RegionTierSelectedSignal;

            protected override void ExecuteMethod(int tier)
            {
                // The model is updated before the signal goes out, so listeners that read
                // GameRegionModel see the new selection.
                _RegionModel.SelectRegionTier(tier);
                _RegionTierSelectedSignal.Dispatch(tier);
            }
        }

        public class PurchaseRegionTier : Signals.GameRegionSignals.Request.PurchaseRegionTier.Command
        {
            [Inject]
            private GameDataModel _DataModel;

            [Inject]
            private GameRegionModel _RegionModel;

            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private GameRegionUtils _RegionUtils;

            [Inject]
            private GameResidencyUtils _ResidencyUtils;

            [Inject]
            private SaveGame _SaveGameSignal;

            [Inject]
            private RegionTierPurchased _RegionTierPurchasedSignal;

            protected override void ExecuteMethod(int tier)
            {
                _RegionModel.RegionTierPurchased(tier);

                int colCount = _WorldModel.ColumnCount;
                int rowCount = _WorldModel.RowCount;
                // This loop scans the whole grid rather than a tier's own area: it visits
                // ColumnCount × RowCount nodes and unlocks those whose Data.Tier matches. Nodes of
                // other tiers are not touched, and nodes of this tier that were already unlocked
                // stay unlocked.
                for (int column = 0; column < colCount; column++)
                {
                    for (int row = 0; row < rowCount; row++)
                    {
                        GameNode node = _WorldModel.GetNode(column, row);

                        if (node.Data.Tier == tier)
                        {
                            node.Data.Unlock();
                        }
                    }
                }

                // The price comes from GameRegionUtils for the purchased tier. Spend is called
                // with no balance check here, so any affordability check has to happen before the
                // request is dispatched.
                Models.VO.Price regionPrice = _RegionUtils.CalculateRegionPrice(tier);
                _SimulationModel.Spend(regionPrice);
                
                // Residency is recalculated only after the unlock loop and the spend, so it works
                // on the grid with the new tier's nodes already unlocked.
                _ResidencyUtils.UpdateResidencyRates();
                _ResidencyUtils.UpdateHouses();
                
                // The save is requested before RegionTierPurchased is dispatched. Listeners of
                // that signal run after the purchase has been handed to SaveGame.
                _SaveGameSignal.Dispatch();

                _RegionTierPurchasedSignal.Dispatch(tier);
            }
        }
    }
}
