/*
 * Loads, saves, unloads and deletes the game state. LoadGame either restores all models from the
 * save file or builds a fresh state, then applies offline income and happiness drop for the time
 * since the last update. SaveGame gathers every model's data into a GameSaveVO_V0, stores it
 * through IUserDataService, and skips saving while certain tutorial or offline-earning conditions
 * hold. UnloadGame resets all models and announces the unload. GameSaveModel is the object that
 * IUserDataService loads into, stores from and deletes; each of these commands goes through it.
 */
using System;
using Ralviria.Unity.Logging;
using Ralviria.Unity.UserData.Services.Api;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Response;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using GameLoad = Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request.LoadGame;
using GameSave = Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request.SaveGame;
using GameUnload = Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request.UnloadGame;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameSaveCommands
    {
        public class LoadGame : GameLoad.Command
        {
            [Inject]
            private GameSaveModel _GameSaveModel;

            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameHappinessModel _HappinessModel;

            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private InfoLogger _InfoLogger;

            [Inject]
            private WarningLogger _WarningLogger;

            [Inject]
            private GameHappinessUtils _HappinessUtils;

            [Inject]
            private GameSimulationUtils _SimulationUtils;

            [Inject]
            private GameSaveUtils _SaveUtils;

            [Inject]
            private IUserDataService _UserDataService;

            [Inject]
            private GameLoaded _GameLoadedSignal;

            protected override void ExecuteMethod()
            {
                // LoadFromFile fills _GameSaveModel and reports whether a save was found. The
                // false branch covers both a missing file and a failed load, and both start a new
                // game.
                if (_UserDataService.LoadFromFile(_GameSaveModel))
                {
                    _InfoLogger.Log("Save file loaded");

                    LoadGameStateFromSave();
                }
                else
                {
                    _WarningLogger.Log("No save file found, creating new one");

                    CreateInitialGameState();
                }

                // GameLoaded is dispatched on both branches, so listeners cannot tell a loaded
                // game from a new one by this signal alone.
                _GameLoadedSignal.Dispatch();
            }

            private void CreateInitialGameState()
            {
                // The world model gets its empty grid before any Init step runs. Every later step
                // that takes the grid works on the same instance the world model now holds.
                GameGrid grid = _SaveUtils.CreateEmptyGrid();
                _WorldModel.Init(grid);

                // InitGrid runs before InitBuildings and InitResidency, which receive the same
                // grid afterwards. Keep this order when adding steps that depend on the grid's
                // layout.
                _SaveUtils.InitGrid(grid);
                _SaveUtils.InitBuildings(grid);
                _SaveUtils.InitExperience();
                _SaveUtils.InitHappiness();
                _SaveUtils.InitRegion();
                _SaveUtils.InitResearch();
                _SaveUtils.InitResidency(grid);
                _SaveUtils.InitSimulation();
                _SaveUtils.InitTutorial();
            }

            private void LoadGameStateFromSave()
            {
                // The same fresh empty grid is created as for a new game. The Load steps then
                // rebuild the grid's contents from the save instead of keeping any earlier grid.
                GameGrid grid = _SaveUtils.CreateEmptyGrid();
                _WorldModel.Init(grid);

                _SaveUtils.LoadBuildings(grid);
                _SaveUtils.LoadExperience();
                _SaveUtils.LoadHappiness();
                _SaveUtils.LoadRegion(grid);
                _SaveUtils.LoadResearch();
                _SaveUtils.LoadResidency(grid);
                _SaveUtils.LoadSimulation();
                _SaveUtils.LoadTutorial();

                // The offline period is measured in UTC against the LastUpdate restored by
                // LoadSimulation. It must therefore be computed after the Load calls.
                DateTime now = DateTime.UtcNow;
                TimeSpan offlinePeriod = now - _SimulationModel.LastUpdate;
                // A negative period means LastUpdate lies after the current clock. For example,
                // with LastUpdate at 12:00:10 and now at 12:00:00, the period is −10 s and is
                // clamped to 0, so no negative earnings or happiness gain are applied.
                if (offlinePeriod.TotalSeconds < 0d)
                {
                    offlinePeriod = TimeSpan.FromSeconds(0);
                }
                
                // The income rate is recomputed from the loaded state before ApplyOfflineEarnings
                // runs, so offline earnings are calculated after the rate has been refreshed.
                _SimulationModel.UpdateIncomePerStep(_SimulationUtils.CalculateEarningPerCycle());
                
                _SimulationUtils.ApplyOfflineEarnings(now, offlinePeriod);
                // Happiness drop uses the same clamped period as earnings, but unlike
                // ApplyOfflineEarnings it is not passed the current time.
                _HappinessUtils.ApplyOfflineHappinessDrop(offlinePeriod);
            }
        }

        public class UnloadGame : GameUnload.Command
        {
            [Inject]
            private GameWorldModel _WorldModel;

            [Inject]
            private GameBuildingModel _BuildingModel;

            [Inject]
            private GameExperienceModel _ExperienceModel;

            [Inject]
            private GameDonationModel _DonationModel;

            [Inject]
            private GameHappinessModel _HappinessModel;

            [Inject]
            private GameRegionModel _RegionModel;

            [Inject]
            private GameResearchModel _ResearchModel;

            [Inject]
            private GameResidencyModel _ResidencyModel;

            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private TutorialModel _TutorialModel;

            [Inject]
            private GameSaveUtils _SaveUtils;

            [Inject]
            private GameUnloaded _GameUnloadedSignal;

            protected override void ExecuteMethod()
            {
                // All ten models are reset here, then GameUnloaded is dispatched. A new model that
                // holds per-game state needs its own Uninit call in this list.
                _WorldModel.Uninit();
                _BuildingModel.Uninit();
                _ExperienceModel.Uninit();
                _DonationModel.Uninit();
                _HappinessModel.Uninit();
                _RegionModel.Uninit();
                _ResearchModel.Uninit();
                _ResidencyModel.Uninit();
                _SimulationModel.Uninit();
                _TutorialModel.Uninit();

                _GameUnloadedSignal.Dispatch();
            }
        }

        public class SaveGame : GameSave.Command
        {
            [Inject]
            private GameSaveModel _GameSaveModel;

            [Inject]
            private InfoLogger _InfoLogger;

            [Inject]
            private WarningLogger _WarningLogger;

            [Inject]
            private GameSaveUtils _SaveUtils;

            [Inject]
            private GameQueryUtils _GameQueryUtils;

            [Inject]
            private IUserDataService _UserDataService;

            [Inject]
            private GameSaved _GameSavedSignal;

            /// <summary>
            /// The query is built once in the constructor and reused on every execution of this
            /// instance.
            /// </summary>
            private GameQueryData _PreventSaveQuery;

            public SaveGame()
            {
                // The query combines three conditions with GameQueryTypes.Any: the intro tutorial
                // is not completed, a tutorial is active, or offline earnings are pending.
                // RedeemOfflineEarning redeems first and saves afterwards because of the
                // HasOfflineEarnings condition.
                _PreventSaveQuery = new GameQueryBuilder(GameQueryTypes.Any)
                    .TutorialNotCompleted(TutorialTypes.Intro)
                    .TutorialActive()
                    .HasOfflineEarnings()
                    .CreateQuery();
            }

            protected override void ExecuteMethod()
            {
                bool preventSave = _GameQueryUtils.ExecuteQuery(_PreventSaveQuery);
                if (preventSave)
                {
                    // A prevented save returns without any log entry and without dispatching
                    // GameSaved.
                    return;
                }

                try
                {
                    // A new save object is filled on every call, so nothing from the previous save
                    // carries over except what the Save* calls copy from the models.
                    GameSaveVO_V0 save = new GameSaveVO_V0();

                    _SaveUtils.SaveGrid(save);
                    _SaveUtils.SaveBuilding(save);
                    _SaveUtils.SaveExperience(save);
                    _SaveUtils.SaveHappiness(save);
                    _SaveUtils.SaveRegion(save);
                    _SaveUtils.SaveResearch(save);
                    _SaveUtils.SaveResidency(save);
                    _SaveUtils.SaveSimulation(save);
                    _SaveUtils.SaveTutorial(save);

                    // The model is updated before StoreToFile. If storing throws, _GameSaveModel
                    // already holds the new data even though GameSaved is not dispatched.
                    _GameSaveModel.UpdateData(save);

                    _UserDataService.StoreToFile(_GameSaveModel);

                    // GameSaved is dispatched inside the try block, so an exception thrown by one
                    // of its listeners is also caught and logged as a failed save.
                    _GameSavedSignal.Dispatch();
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The stack trace is dropped, and the
                    // early return skips the success log.
                    _WarningLogger.Log("Saving failed with error:" + ex.Message);
                    return;
                }

                _InfoLogger.Log("Save successful");
            }
        }

        public class DeleteSave : Signals.GameSaveSignals.Request.DeleteSave.Command
        {
            [Inject]
            private GameSaveModel _GameSaveModel;

            [Inject]
            private IUserDataService _UserDataService;

            protected override void ExecuteMethod()
            {
                // Only the stored file is deleted. The in-memory GameSaveModel and the game models
                // keep their current state.
                _UserDataService.DeleteFile(_GameSaveModel);
            }
        }
    }
}
