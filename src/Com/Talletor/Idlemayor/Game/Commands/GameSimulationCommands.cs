/*
 * Controls the per-frame simulation. Every command registers or removes
 * GameSimulationUtils.UpdateSimulation in UpdateManager, using the utils instance as the key.
 * Start and Resume add it; Pause, Stop and the GameUnloaded handler remove it by that instance.
 * Resume also tells the simulation model to resume first. Redeeming offline earnings credits them
 * and then requests a save.
 */
using Ralviria.Unity.Update;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Response;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameSimulationCommands
    {
        public class StartSimulation : Signals.GameSimulationSignals.Request.StartSimulation.Command
        {
            [Inject]
            private GameSimulationUtils _SimulationUtils;

            protected override void ExecuteMethod()
            {
                // The _SimulationUtils instance is passed as the owner, and the Remove calls below
                // use that same instance to unregister the update.
                UpdateManager.Add(_SimulationUtils.UpdateSimulation, _SimulationUtils);
            }
        }

        public class PauseSimulation : Signals.GameSimulationSignals.Request.PauseSimulation.Command
        {
            [Inject]
            private GameSimulationUtils _SimulationUtils;

            protected override void ExecuteMethod()
            {
                // Pause and Stop perform the same removal. Any difference between pausing and
                // stopping has to live elsewhere.
                UpdateManager.Remove(_SimulationUtils);
            }
        }

        public class ResumeSimulation : Signals.GameSimulationSignals.Request.ResumeSimulation.Command
        {
            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameSimulationUtils _SimulationUtils;

            protected override void ExecuteMethod()
            {
                // The model resumes before the update callback is added again, so the first
                // UpdateSimulation call after resuming sees the resumed model.
                _SimulationModel.ResumeSimulation();
                UpdateManager.Add(_SimulationUtils.UpdateSimulation, _SimulationUtils);
            }
        }

        public class StopSimulation : Signals.GameSimulationSignals.Request.StopSimulation.Command
        {
            [Inject]
            private GameSimulationUtils _SimulationUtils;

            protected override void ExecuteMethod()
            {
                UpdateManager.Remove(_SimulationUtils);
            }
        }

        public class RedeemOfflineEarning : Signals.GameSimulationSignals.Request.RedeemOfflineEarning.Command
        {
            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private SaveGame _SaveGameSignal;

            protected override void ExecuteMethod()
            {
                _SimulationModel.RedeemOfflineEarnings();
                // The save is requested after the redeem, so SaveGame's HasOfflineEarnings check
                // runs against the model after RedeemOfflineEarnings has been applied.
                _SaveGameSignal.Dispatch();
            }
        }

        public class GameUnloaded : Signals.GameSaveSignals.Response.GameUnloaded.Command
        {
            [Inject]
            private GameSimulationUtils _SimulationUtils;

            protected override void ExecuteMethod()
            {
                // Unloading the game also unregisters the simulation update, so the update does
                // not keep running against models that UnloadGame has just reset.
                UpdateManager.Remove(_SimulationUtils);
            }
        }
    }
}
