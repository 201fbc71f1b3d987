/*
 * Builds query objects fluently. Each condition method appends one condition to a growing list and
 * returns the same builder so calls can chain, and CreateQuery copies the list into a new query.
 * The combining type is fixed at construction. Conditions keep the order they were added in, which
 * matters because the evaluator stops at the first deciding result. The list is never cleared, so
 * a second CreateQuery after more additions also contains the earlier conditions.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Utilities
{
    public class GameQueryBuilder
    {
        #region Construct & Destruct

        public GameQueryBuilder(GameQueryTypes query)
        {
            this._Query = query;
            this._Conditions = new List<GameConditionData>();
        }

        #endregion


        #region Public Functions

        /// <summary>
        /// ToArray takes a snapshot of the list, so conditions added after this call only appear in
        /// later queries. An empty builder yields an empty query, which evaluates to false for Any
        /// and true for All.
        /// </summary>
        public GameQueryData CreateQuery()
        {
            return new GameQueryData(this._Query, this._Conditions.ToArray());
        }

        #region Conditions

        #region Simulation

        /// <summary>
        /// Parameterless conditions use the base class, since their evaluator reads nothing beyond
        /// the type.
        /// </summary>
        public GameQueryBuilder HasOfflineEarnings()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.HasOfflineEarnings));

            return this;
        }

        #endregion

        #region Experience

        /// <summary>
        /// Stores the level in the count subclass. The check is exact equality, so IsLevel(3) fails
        /// at level 4.
        /// </summary>
        public GameQueryBuilder IsLevel(int level)
        {
            this._Conditions.Add(new GameConditionDataWithCount(GameConditionTypes.IsLevel, level));

            return this;
        }

        public GameQueryBuilder CanLevelUp()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.CanLevelUp));

            return this;
        }

        #endregion

        #region UI

        /// <summary>
        /// AllPopupsClosed and APopupIsOpen are exact opposites: closed needs no active popup and
        /// an empty queue, while open needs either one.
        /// </summary>
        public GameQueryBuilder AllPopupsClosed()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.AllPopupsClosed));

            return this;
        }
        public GameQueryBuilder APopupIsOpen()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.APopupIsOpen));

            return this;
        }
        /// <summary>
        /// The name is stored without checks and is matched at evaluation by string equality with
        /// the active popup name.
        /// </summary>
        public GameQueryBuilder PopupIsActive(String popupName)
        {
            this._Conditions.Add(new GameConditionDataWithName(GameConditionTypes.PopupIsActive, popupName));

            return this;
        }
        public GameQueryBuilder PopupIsNotActive(String popupName)
        {
            this._Conditions.Add(new GameConditionDataWithName(GameConditionTypes.PopupIsNotActive, popupName));

            return this;
        }

        #endregion

        #region Tutorial

        public GameQueryBuilder TutorialActive()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.TutorialActive));

            return this;
        }
        public GameQueryBuilder NoActiveTutorial()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.NoActiveTutorial));

            return this;
        }
        /// <summary>
        /// TutorialCompleted and TutorialNotCompleted are separate condition types rather than one
        /// type with a flag; the evaluator negates the lookup for the second.
        /// </summary>
        public GameQueryBuilder TutorialCompleted(TutorialTypes tutorial)
        {
            this._Conditions.Add(new GameConditionDataWithTutorial(GameConditionTypes.TutorialCompleted, tutorial));

            return this;
        }
        public GameQueryBuilder TutorialNotCompleted(TutorialTypes tutorial)
        {
            this._Conditions.Add(new GameConditionDataWithTutorial(GameConditionTypes.TutorialNotCompleted, tutorial));

            return this;
        }

        #endregion

        #region Building


        /// <summary>
        /// Matches only when the active building count equals count exactly.
        /// </summary>
        public GameQueryBuilder ActiveBuildingCount(int count)
        {
            this._Conditions.Add(new GameConditionDataWithCount(GameConditionTypes.ActiveBuildingCount, count));

            return this;
        }
        /// <summary>
        /// Priced at level 1, which is the cost of a new building of this type.
        /// </summary>
        public GameQueryBuilder CanAffordNewBuilding(BuildingTypes building)
        {
            this._Conditions.Add(new GameConditionDataWithBuilding(GameConditionTypes.CanAffordNewBuilding, building));

            return this;
        } 
        /// <summary>
        /// Uses the same level-1 price as CanAffordNewBuilding, with the affordability result
        /// negated.
        /// </summary>
        public GameQueryBuilder CanNotAffordNewBuilding(BuildingTypes building)
        {
            this._Conditions.Add(new GameConditionDataWithBuilding(GameConditionTypes.CanNotAffordNewBuilding, building));

            return this;
        }
        /// <summary>
        /// Priced at the building's current level plus one. The level is read from its node at
        /// evaluation time, not when the condition is added.
        /// </summary>
        public GameQueryBuilder CanAffordBuildingUpgrade(BuildingTypes building)
        {
            this._Conditions.Add(new GameConditionDataWithBuilding(GameConditionTypes.CanAffordBuildingUpgrade, building));

            return this;
        }

        #endregion

        #region Research 

        public GameQueryBuilder ResearchLocked()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.ResearchLocked));

            return this;
        }
        public GameQueryBuilder ResearchUnlocked()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.ResearchUnlocked));

            return this;
        }
        public GameQueryBuilder ActiveResearchCount(int count)
        {
            this._Conditions.Add(new GameConditionDataWithCount(GameConditionTypes.ActiveResearchCount, count));

            return this;
        }
        /// <summary>
        /// Prices the next research level at evaluation time, so the same query can give a
        /// different result as research levels rise.
        /// </summary>
        public GameQueryBuilder CanAffordResearch(GameResearchTypes research)
        {
            this._Conditions.Add(new GameConditionDataWithResearch(GameConditionTypes.CanAffordResearch, research));

            return this;
        }

        #endregion

        #region Problem

        public GameQueryBuilder ThereAreProblems()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.ThereAreProblems));

            return this;
        }

        #endregion

        #region GameView


        /// <summary>
        /// Animation state is read at evaluation time. The not-active variant is a separate type
        /// that is evaluated as the negation.
        /// </summary>
        public GameQueryBuilder GameAnimationIsActive(GameAnimations animation)
        {
            this._Conditions.Add(new GameConditionDataWithGameAnimation(GameConditionTypes.GameAnimationIsActive, animation));

            return this;
        }
        public GameQueryBuilder GameAnimationIsNotActive(GameAnimations animation)
        {
            this._Conditions.Add(new GameConditionDataWithGameAnimation(GameConditionTypes.GameAnimationIsNotActive, animation));

            return this;
        }

        #endregion

        #region VM

        public GameQueryBuilder IsVMBusy()
        {
            this._Conditions.Add(new GameConditionData(GameConditionTypes.IsVMBusy));

            return this;
        }

        #endregion
        #endregion
        #endregion

        #region Private Fields

        private GameQueryTypes _Query;
        /// <summary>
        /// Owned by this builder. Each CreateQuery copies it, and the list only ever grows.
        /// </summary>
        private List<GameConditionData> _Conditions;

        #endregion
    }
}
