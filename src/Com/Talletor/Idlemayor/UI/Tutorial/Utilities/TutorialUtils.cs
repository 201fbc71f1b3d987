/*
 * Starts, postpones, resumes and finishes tutorial programs, and turns pointer targets into world
 * positions. StartTutorial checks a tutorial's queries and either queues it as postponed or starts
 * its VM program with the shared VMStateData, using TutorialCompleted as the completion callback.
 * When a program completes, TutorialCompleted records and saves the result, then retries the
 * postponed queue, where each entry may be skipped, started or left waiting. The two position
 * methods read live game, popup and screen views.
 */
using Ralviria.Unity.Logging;
using Ralviria.Unity.UI.Models.Api;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Game.Views;
using Com.Talletor.Idlemayor.Main;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Models.VO;
using Com.Talletor.Idlemayor.Tutorial.VM.Signals;
using Com.Talletor.Idlemayor.UI.Building.Views;
using Com.Talletor.Idlemayor.UI.Experience.Views;
using Com.Talletor.Idlemayor.UI.Game.Views;
using Com.Talletor.Idlemayor.UI.Region.Views;
using Com.Talletor.Idlemayor.UI.Research.Views;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Tutorial.Utilities
{
    public class TutorialUtils
    {
        #region Injects
        [Inject]
        private IUISystemModel _UISystemModel;
        
        [Inject]
        private GameSimulationModel _GameStateModel;

        [Inject]
        private TutorialDataModel _TutorialDataModel;

        [Inject]
        private TutorialModel _TutorialModel;

        [Inject]
        private GameViewModel _GameViewModel;

        [Inject]
        private GameHappinessModel _HappinessModel;

        [Inject]
        private GameWorldModel _WorldModel;

        [Inject]
        private VMStateData _VMStateData;

        [Inject]
        private InfoLogger _InfoLogger;

        [Inject]
        private GameSimulationUtils _SimulationUtils;

        [Inject]
        private GameQueryUtils _GameQueryUtils;

        [Inject]
        private VMProgramExecuter _VMProgramExecuter;

        [Inject]
        private SaveGame _SaveGameSignal;

        [Inject]
        private TutorialVMSignals.TutorialProgramStarted _TutorialProgramStartedSignal;        
        
        [Inject]
        private TutorialVMSignals.TutorialProgramCompleted _TutorialVMCompletedSignal;
        #endregion

        #region Public
        public void StartTutorial(TutorialTypes tutorial)
        {
            TutorialDataVO tutorialData = _TutorialDataModel.GetTutorial(tutorial);
            // Completed or already queued tutorials return before any query runs, so a repeated
            // call cannot add a second queue entry.
            if (_TutorialModel.GetIsTutorialCompleted(tutorial))
                return;

            if (_TutorialModel.IsPostponed(tutorial))
                return;

            // If the start query is true and the postpone query is present and true, the tutorial
            // is queued; a null or false postpone query starts it at once; a false start query
            // does nothing.
            if (_GameQueryUtils.ExecuteQuery(tutorialData.StartQuery))
            {
                if (tutorialData.PostponeQuery != null && _GameQueryUtils.ExecuteQuery(tutorialData.PostponeQuery))
                {
                    _InfoLogger.Log("Tutorial queued:" + tutorial);
                    _TutorialModel.AddPostpone(tutorial);
                }
                else
                {
                    _InfoLogger.Log("Tutorial started:" + tutorial);
                    // The model is marked as started and the save is requested before the started
                    // signal is sent and the program is started.
                    _TutorialModel.Start(tutorial);
                    _SaveGameSignal.Dispatch();
                    _TutorialProgramStartedSignal.Dispatch(tutorial);
                    // TutorialCompleted is the executer's completion callback, and it reads the
                    // tutorial back from the model's ActiveTutorial.
                    _VMProgramExecuter.Start(tutorialData.Program, _VMStateData, TutorialCompleted);
                }
            }
        }

        public void LateStartPostponedTutorials()
        {
            TutorialTypes tutorial = TutorialTypes.None;
            TutorialDataVO tutorialDataVO = null;

            // Entries are removed during this loop; the index steps back with each removal, so the
            // entry after a removed one is still checked in the same pass.
            for (int tutorialIndex = 0; tutorialIndex < _TutorialModel.PostponedCount; tutorialIndex++)
            {
                tutorial = _TutorialModel.GetPostponed(tutorialIndex);

                tutorialDataVO = _TutorialDataModel.GetTutorial(tutorial);
                // Skip is checked before late start, so when both queries hold, the tutorial is
                // marked completed without running, and the completed signal still fires so that
                // listeners treat it as finished.
                if (tutorialDataVO.SkipQuery != null && _GameQueryUtils.ExecuteQuery(tutorialDataVO.SkipQuery))
                {
                    _InfoLogger.Log("Tutorial skipped:" + tutorial);
                    _TutorialModel.RemovePostponed(tutorial);
                    tutorialIndex--;
                    _TutorialModel.SetTutorialAsCompleted(tutorial);
                    _TutorialVMCompletedSignal.Dispatch(tutorial);
                }
                else if (_GameQueryUtils.ExecuteQuery(tutorialDataVO.LateStartQuery))
                {
                    _InfoLogger.Log("Tutorial started from queued:" + tutorial);
                    // A started entry leaves the queue just like a skipped one, so it is not
                    // retried on a later pass.
                    _TutorialModel.RemovePostponed(tutorial);
                    tutorialIndex--;
                    _TutorialModel.Start(tutorial);
                    _TutorialProgramStartedSignal.Dispatch(tutorial);
                    _VMProgramExecuter.Start(tutorialDataVO.Program, _VMStateData, TutorialCompleted);
                }
                else
                {
                    _InfoLogger.Log("Tutorial still postponed:" + tutorial);
                }
            }
        }
        public void ResumeTutorial()
        {
            // Continues the program held in the shared VMStateData, the same object given to
            // Start; this is needed after a WaitForContinueButton opcode, whose handler returns
            // false.
            _VMProgramExecuter.Resume(_VMStateData);
        }
        public Vector3 GetMaskWorldTargetPosition(TutorialMaskWorldTargets target)
        {
            switch (target)
            {
                case TutorialMaskWorldTargets.FirstEmptyNode:
                    // Scans rows, then columns, from 0 to RegionSize - 1 and returns the first
                    // node of building type that has no building, with the fixed vertical offset
                    // added to its position.
                    for (int nodeRow = 0; nodeRow < GameConstants.RegionSize; nodeRow++)
                    {
                        for (int nodeColumn = 0; nodeColumn < GameConstants.RegionSize; nodeColumn++)
                        {
                            if (_WorldModel.GetNode(nodeRow, nodeColumn).Data.NodeType == NodeTypes.Building && _WorldModel.GetNode(nodeRow, nodeColumn).Data.Building == BuildingTypes.None)
                            {
                                return GameWorldUtils.GetNodePosition(nodeRow, nodeColumn) + new Vector3(0, 0.8075f, 0);                            }
                        }
                    }
                    // If no free node is found, control leaves the switch and the zero vector is
                    // returned.
                    break;
                case TutorialMaskWorldTargets.SecondEmptyNode:
                    // The same scan shifted down by RegionSize rows: with a RegionSize of 4, rows
                    // 4 to 7 are searched instead of rows 0 to 3.
                    for (int nodeRow = 0; nodeRow < GameConstants.RegionSize; nodeRow++)
                    {
                        for (int nodeColumn = 0; nodeColumn < GameConstants.RegionSize; nodeColumn++)
                        {
                            if (_WorldModel.GetNode(nodeRow + GameConstants.RegionSize, nodeColumn).Data.NodeType == NodeTypes.Building && _WorldModel.GetNode(nodeRow + GameConstants.RegionSize, nodeColumn).Data.Building == BuildingTypes.None)
                            {
                                return GameWorldUtils.GetNodePosition(nodeRow + GameConstants.RegionSize, nodeColumn) + new Vector3(0, 0.8075f, 0);
                            }
                        }
                    }
                    break;
                case TutorialMaskWorldTargets.LastAvailableProblem:
                    // The last problem's index is the remaining count minus one, so with 3
                    // problems left, problem 2 is targeted.
                    return _GameViewModel.ViewInstance.GetComponent<GameView>().GetProblemWorldPosition(_HappinessModel.RemainingProblemCount - 1);
            }

            // Any target without a case also gets the zero vector.
            return new Vector3();
        }
        public Vector3 GetMaskUITargetPosition(TutorialUITargets target)
        {
            switch (target)
            {
                case TutorialUITargets.ConstructionListItem:
                    // Popup targets read ActivePopupInstance and screen targets read
                    // TopScreenInstance; GetComponent returns null when the named view is not the
                    // one shown, so each target must be requested only while its view is open.
                    return _UISystemModel.ActivePopupInstance.GetComponent<ConstructionPopupView>().GetListWorldPosition();
                case TutorialUITargets.BuildButton:
                    return _UISystemModel.ActivePopupInstance.GetComponent<NewBuildingPopupView>().GetBuildButtonWorldPosition();
                case TutorialUITargets.UpgradeButton:
                    return _UISystemModel.ActivePopupInstance.GetComponent<UpgradeBuildingPopupView>().GetUpgradeButtonWorldPosition();
                case TutorialUITargets.UnlockRegionPopup:
                    return _UISystemModel.ActivePopupInstance.GetComponent<PurchaseRegionPopupView>().GetPopupWorldPosition();
                case TutorialUITargets.ResearchPopupButton:
                    return _UISystemModel.TopScreenInstance.GetComponent<GameScreenView>().GetResearchPopupButtonWorldPosition();
                case TutorialUITargets.HappinessBar:
                    return _UISystemModel.TopScreenInstance.GetComponent<GameScreenView>().GetHappinessBarWorldPosition();
                case TutorialUITargets.ResearchListItem:
                    return _UISystemModel.ActivePopupInstance.GetComponent<ResearchsPopupView>().GetListWorldPosition();
                case TutorialUITargets.ResearchButton:
                    return _UISystemModel.ActivePopupInstance.GetComponent<ResearchDetailPopupView>().GetResearchButtonWorldPosition();
                case TutorialUITargets.LevelUpReadyButton:
                    return _UISystemModel.TopScreenInstance.GetComponent<GameScreenView>().GetLevelUpButtonReadyPosition();
                case TutorialUITargets.LevelUpButton:
                    return _UISystemModel.ActivePopupInstance.GetComponent<LevelUpPopupView>().GetLevelUpButtonPosition();
            }

            return new Vector3();
        }
        #endregion

        #region Private
        private void TutorialCompleted()
        {
            // Read before End() so that the log, the completed flag and the signal all use the
            // tutorial that just finished, whatever End() does to the model.
            TutorialTypes tutorial = _TutorialModel.ActiveTutorial;

            _InfoLogger.Log("Tutorial completed:" + tutorial);
            _TutorialModel.End();
            _TutorialModel.SetTutorialAsCompleted(tutorial);
            // The save follows the completion mark, so the saved state records the tutorial as
            // done.
            _SaveGameSignal.Dispatch();
            _TutorialVMCompletedSignal.Dispatch(tutorial);

            _InfoLogger.Log("Tutorial late start:After tutorial " + tutorial + " completed");
            // Retrying the queue here lets a postponed tutorial start as soon as this one
            // finishes, if its late-start query holds.
            LateStartPostponedTutorials();
        }
        #endregion
    }
}
