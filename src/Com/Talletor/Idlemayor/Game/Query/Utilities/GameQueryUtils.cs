/*
 * Evaluates query objects against live game state. The constructor fills a table with one
 * evaluator delegate per condition type, indexed by the enum's integer value and grouped by area.
 * Each delegate casts the condition to the subclass its type is built with and reads injected
 * models or utilities when it is invoked. ExecuteQuery walks a query's conditions in order and
 * combines them with short-circuit OR for Any and AND for All. The delegates read the injected
 * fields only when called, so registering them in the constructor can come before injection, but
 * evaluating them cannot.
 */
#region Using Directives

using System;

using Ralviria.Unity.Logging;
using Ralviria.Unity.UI.Models.Api;

using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Utilities
{
    public class GameQueryUtils
    {
        #region Private delegates

        /// <summary>
        /// Every evaluator takes the base condition and downcasts it as its type requires.
        /// </summary>
        private delegate bool ExecuteConditionDelegate(GameConditionData condition);

        #endregion

        #region Construct & Destruct

        public GameQueryUtils()
        {
            // Sized from the number of enum names, so indexing by the integer type works only if
            // condition values run from 0 without gaps; a larger value throws
            // IndexOutOfRangeException.
            this._ConditionExecuters = new ExecuteConditionDelegate[Enum.GetNames(typeof(GameConditionTypes)).Length];

            // Each Add method writes its own slots. A condition type that none of them registers
            // stays null and makes EvaluateCondition throw NullReferenceException. Every condition
            // the builder can add is registered here.
            this.AddSimulation();
            this.AddExperience();
            this.AddUI();
            this.AddTutorial();
            this.AddBuilding();
            this.AddResearch();
            this.AddProblem();
            this.AddGameView();
            this.AddVM();
        }

        #endregion

        #region Public Functions

        public bool ExecuteQuery(GameQueryData query)
        {
            for (var i = 0; i < query.ConditionCount; i++)
            {
                var condition = query.GetCondition(i);

                // Example: Any over [false, true, false] returns true at the second condition, and
                // All over [true, false, true] returns false at the second; in both cases the
                // third is never evaluated.
                var result = this.EvaluateCondition(condition);

                // Operator:OR
                // First success breaks the loop
                if (result && query.Query == GameQueryTypes.Any)
                {
                    return true;
                }

                // Operator:AND
                // First failure breaks the loop
                if (!result && query.Query == GameQueryTypes.All)
                {
                    return false;
                }
            }

            // No success in OR operation
            if (query.Query == GameQueryTypes.Any)
            {
                // An Any query with no conditions also ends here, so an empty Any is false, while
                // an empty All skips the loop and returns true.
                return false;
            }

            // We did not encounter any failures in AND operation
            return true;
        }
        public bool EvaluateCondition(GameConditionData condition)
        {
            // No null or range check is made: the slot for the condition's type must be filled,
            // and the payload must be the subclass that slot's delegate casts to, or an
            // InvalidCastException follows.
            return this._ConditionExecuters[(int)condition.Condition].Invoke(condition);
        }

        #endregion

        #region Private Functions

        #region Evaluation Functions

        #region Simulation Functions

        private void AddSimulation()
        {
            this._ConditionExecuters[(int)GameConditionTypes.HasOfflineEarnings] = condition =>
            {
                // True only for a strictly positive amount; zero or negative earnings count as
                // none.
                return this._GameStateModel.OfflineEarnings > 0;
            };
        }

        #endregion

        #region Experience Functions

        private void AddExperience()
        {
            this._ConditionExecuters[(int)GameConditionTypes.IsLevel] = condition =>
            {
                // The cast throws InvalidCastException if an IsLevel condition was built without a
                // count.
                var c = (GameConditionDataWithCount)condition;

                return this._ExperienceModel.Level == c.Count;
            };
            this._ConditionExecuters[(int)GameConditionTypes.CanLevelUp] = condition =>
            {

                // Level-up is possible once experience reaches the current level's maximum.
                // Equality counts, so 100 of 100 passes.
                return this._ExperienceModel.Experience >= this._GameDataModel.GetLevelMaxExperience(this._ExperienceModel.Level);
            };
        }

        #endregion

        #region UI Functions

        private void AddUI()
        {
            this._ConditionExecuters[(int)GameConditionTypes.AllPopupsClosed] = condition =>
            {
                // Both the active popup and the queue must be empty, so a queued popup with
                // nothing shown still counts as open.
                return this._UISystemModel.ActivePopupInstance == null && this._UISystemModel.PopupQueueCount == 0;
            };
            this._ConditionExecuters[(int)GameConditionTypes.APopupIsOpen] = condition =>
            {
                // Exact negation of AllPopupsClosed by De Morgan, so exactly one of the two holds.
                return this._UISystemModel.ActivePopupInstance != null || this._UISystemModel.PopupQueueCount > 0;
            };
            this._ConditionExecuters[(int)GameConditionTypes.PopupIsActive] = condition =>
            {
                var c = (GameConditionDataWithName)condition;
                // String == compares contents, not references.
                return this._UISystemModel.ActivePopupName == c.Name;
            };
            this._ConditionExecuters[(int)GameConditionTypes.PopupIsNotActive] = condition =>
            {
                var c = (GameConditionDataWithName)condition;
                return this._UISystemModel.ActivePopupName != c.Name;
            };
        }

        #endregion

        #region Tutorial Functions

        private void AddTutorial()
        {
            this._ConditionExecuters[(int)GameConditionTypes.TutorialActive] = condition =>
            {
                // Any tutorial value other than None counts as active; NoActiveTutorial below is
                // its exact negation.
                return this._TutorialModel.ActiveTutorial != TutorialTypes.None;
            };

            this._ConditionExecuters[(int)GameConditionTypes.NoActiveTutorial] = condition =>
            {
                return this._TutorialModel.ActiveTutorial == TutorialTypes.None;
            };

            this._ConditionExecuters[(int)GameConditionTypes.TutorialCompleted] = condition =>
            {
                var c = (GameConditionDataWithTutorial)condition;
                return this._TutorialModel.GetIsTutorialCompleted(c.Tutorial);
            };
            this._ConditionExecuters[(int)GameConditionTypes.TutorialNotCompleted] = condition =>
            {
                var c = (GameConditionDataWithTutorial)condition;
                return !this._TutorialModel.GetIsTutorialCompleted(c.Tutorial);
            };
        }

        #endregion

        #region Building

        private void AddBuilding()
        {
            this._ConditionExecuters[(int)GameConditionTypes.ActiveBuildingCount] = condition =>
            {
                var c = (GameConditionDataWithCount)condition;
                // Requires an exact count match rather than at-least, so a count of 2 fails when
                // three buildings are active.
                return this._BuildingModel.ActiveBuildingCount == c.Count;
            };
            this._ConditionExecuters[(int)GameConditionTypes.CanAffordNewBuilding] = condition =>
            {
                var c = (GameConditionDataWithBuilding)condition;
                // Level 1 is the price of a first building of this type.
                var price = this._BuildingUtils.CalculateBuildingPrice(c.Building, 1);

                return this._SimulationUtils.CanAfford(price);
            };
            this._ConditionExecuters[(int)GameConditionTypes.CanNotAffordNewBuilding] = condition =>
            {
                var c = (GameConditionDataWithBuilding)condition;
                var price = this._BuildingUtils.CalculateBuildingPrice(c.Building, 1);

                // Uses the same price as CanAffordNewBuilding; only the result is inverted.
                return !this._SimulationUtils.CanAfford(price);
            };
            this._ConditionExecuters[(int)GameConditionTypes.CanAffordBuildingUpgrade] = condition =>
            {
                var c = (GameConditionDataWithBuilding)condition;
                var node = this._BuildingModel.GetBuildingNode(c.Building);
                // Prices the next level of the existing node, so a building at level 3 is checked
                // against the level-4 price.
                var price = this._BuildingUtils.CalculateBuildingPrice(c.Building, node.Data.BuildingLevel + 1);

                return this._SimulationUtils.CanAfford(price);
            };
        }

        #endregion

        #region Research

        private void AddResearch()
        {
            this._ConditionExecuters[(int)GameConditionTypes.ResearchLocked] = condition =>
            {
                // ResearchLocked and ResearchUnlocked read the same flag, so exactly one of them
                // holds.
                return !this._ResearchModel.IsResearchUnlocked;
            };
            this._ConditionExecuters[(int)GameConditionTypes.ResearchUnlocked] = condition =>
            {
                return this._ResearchModel.IsResearchUnlocked;
            };
            this._ConditionExecuters[(int)GameConditionTypes.ActiveResearchCount] = condition =>
            {
                var c = (GameConditionDataWithCount)condition;

                return this._ResearchModel.ActiveResearchCount == c.Count;
            };
            this._ConditionExecuters[(int)GameConditionTypes.CanAffordResearch] = condition =>
            {
                var c = (GameConditionDataWithResearch)condition;
                // Uses the next level, so research at level 0 is priced at level 1 and research at
                // level 2 is priced at level 3.
                var level = this._ResearchModel.GetResearchLevel(c.Research) + 1;
                var price = this._ResearchUtils.CalculateResearchPrice(c.Research, level);

                return this._SimulationUtils.CanAfford(price);
            };
        }

        #endregion

        #region Problem

        private void AddProblem()
        {
            this._ConditionExecuters[(int)GameConditionTypes.ThereAreProblems] = condition =>
            {
                // True while at least one problem remains.
                return this._HappinessModel.RemainingProblemCount > 0;
            };
        }
        #endregion

        #region GameView

        private void AddGameView()
        {
            this._ConditionExecuters[(int)GameConditionTypes.GameAnimationIsActive] = condition =>
            {
                var c = (GameConditionDataWithGameAnimation)condition;
                return this._GameViewModel.IsAnimationActive(c.Animation);
            };
            this._ConditionExecuters[(int)GameConditionTypes.GameAnimationIsNotActive] = condition =>
            {
                var c = (GameConditionDataWithGameAnimation)condition;
                // Inverse of the active check for the same animation.
                return !this._GameViewModel.IsAnimationActive(c.Animation);
            };
        }

        #endregion

        #region VM

        private void AddVM()
        {
            this._ConditionExecuters[(int)GameConditionTypes.IsVMBusy] = condition =>
            {
                // Busy exactly when an active program is set.
                return this._VMStateData.ActiveProgram != null;
            };
        }

        #endregion

        #endregion

        #endregion

        #region Injections

        /// <summary>
        /// These fields are filled by injection after construction, and any evaluator that reads
        /// them throws if it runs before then.
        /// </summary>
        [Inject] private IUISystemModel _UISystemModel;

        [Inject] private GameDataModel _GameDataModel;
        [Inject] private GameBuildingModel _BuildingModel;
        [Inject] private GameExperienceModel _ExperienceModel;
        [Inject] private GameHappinessModel _HappinessModel;
        [Inject] private GameResearchModel _ResearchModel;
        [Inject] private GameSimulationModel _GameStateModel;
        [Inject] private GameViewModel _GameViewModel;
        [Inject] private TutorialDataModel _TutorialDataModel;
        [Inject] private TutorialModel _TutorialModel;
        [Inject] private VMStateData _VMStateData;


        [Inject] private InfoLogger _InfoLogger;

        [Inject] private GameBuildingUtils _BuildingUtils;
        [Inject] private GameSimulationUtils _SimulationUtils;
        [Inject] private GameResearchUtils _ResearchUtils;

        #endregion

        #region Private Fields

        /// <summary>
        /// One slot per condition type, written only by the Add methods during construction.
        /// </summary>
        private ExecuteConditionDelegate[] _ConditionExecuters;

        #endregion
    }
}
