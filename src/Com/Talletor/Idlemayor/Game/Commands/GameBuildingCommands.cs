/*
 * Handles requests to build or upgrade a building at a grid cell given by column and row. Each
 * command first changes the building model, then prices that change and spends it from the
 * simulation model. It then refreshes stats, residency rates and houses in that order, requests a
 * save, and dispatches its response signal with the same coordinates. Dependencies arrive through
 * the private [Inject] fields, which ReflectionCache finds because it scans non-public members.
 */
namespace Com.Talletor.Idlemayor.Game.Commands
{
    /// <summary>
    /// Game building commands.
    /// </summary>
    public class GameBuildingCommands
    {
        /// <summary>
        /// <see cref="Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Request.BuildBuilding.Command"/>
        /// </summary>
        public class BuildBuilding : Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Request.BuildBuilding.Command
        {
            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameBuildingModel _BuildingModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameSimulationModel _SimulationModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameBuildingUtils _BuildingUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameSimulationUtils _SimulationUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameResidencyUtils _ResidencyUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request.SaveGame _SaveGameSignal;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response.BuildingBuilt _BuildingBuiltSignal;

            protected override void ExecuteMethod(Com.Talletor.Idlemayor.Game.Constants.BuildingTypes building, int column, int row)
            {
                // The building is placed before anything else, so the later stat and residency
                // refreshes run against a model that already holds it.
                this._BuildingModel.ConstructBuilding(building, column, row);

                // A new building is always priced at level 1, whatever its type; the upgrade path
                // reads the level from the node instead.
                Com.Talletor.Idlemayor.Game.Models.VO.Price price = this._BuildingUtils.CalculateBuildingPrice(building, 1);
                this._SimulationModel.Spend(price);

                // The three refreshes run in a fixed order after the spend, the same order
                // UpgradeBuilding uses.
                this._SimulationUtils.UpdateStats();
                this._ResidencyUtils.UpdateResidencyRates();
                this._ResidencyUtils.UpdateHouses();
                // The save request goes out before BuildingBuilt, so listeners of the response run
                // after saving was asked for.
                this._SaveGameSignal.Dispatch();
                this._BuildingBuiltSignal.Dispatch(column, row);
            }
        }

        /// <summary>
        /// <see cref="Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Request.UpgradeBuilding.Command"/>
        /// </summary>
        public class UpgradeBuilding : Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Request.UpgradeBuilding.Command
        {
            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameBuildingModel _BuildingModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameSimulationModel _SimulationModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameWorldModel _WorldModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameBuildingUtils _BuildingUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameSimulationUtils _SimulationUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameResidencyUtils _ResidencyUtils;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request.SaveGame _SaveGameSignal;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response.BuildingUpgraded _BuildingUpgradedSignal;

            protected override void ExecuteMethod(int column, int row)
            {
                // The upgrade must run before the node is read below; reading first would price
                // the old level.
                this._BuildingModel.UpgradeBuilding(column, row);

                // The node at the same coordinates gives both the building type and its now raised
                // level.
                Com.Talletor.Idlemayor.Game.Grid.GameNode node = this._WorldModel.GetNode(column, row);
                // Charges the level just reached, as the popup shows. For example, going from 3 to
                // 4 reads 4 and prices level 4.
                Com.Talletor.Idlemayor.Game.Models.VO.Price price = this._BuildingUtils.CalculateBuildingPrice(node.Data.Building, node.Data.BuildingLevel);
                this._SimulationModel.Spend(price);

                this._SimulationUtils.UpdateStats();
                this._ResidencyUtils.UpdateResidencyRates();
                this._ResidencyUtils.UpdateHouses();
                this._SaveGameSignal.Dispatch();
                // Sent last, with the coordinates passed in, once the model, stats and save
                // request are all done.
                this._BuildingUpgradedSignal.Dispatch(column, row);
            }
        }
    }
}
