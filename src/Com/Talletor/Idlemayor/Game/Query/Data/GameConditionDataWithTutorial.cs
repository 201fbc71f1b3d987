/*
 * Condition that carries a tutorial type for the completed and not-completed checks. The evaluator
 * casts to this class for both, so both must be created with it.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Tutorial.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithTutorial : GameConditionData
    {
        #region Fields

        public readonly TutorialTypes Tutorial;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithTutorial(GameConditionTypes condition, TutorialTypes tutorial) : base(condition)
        {
            this.Tutorial = tutorial;
        }

        #endregion
    }
}
