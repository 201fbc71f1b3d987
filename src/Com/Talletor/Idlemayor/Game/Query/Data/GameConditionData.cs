/*
 * Base query condition that carries only its condition type. Subclasses add one payload field, and
 * the evaluator uses this type to choose which subclass to cast to.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Tutorial.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionData
    {
        #region Fields

        public readonly GameConditionTypes Condition;

        #endregion

        #region Construct & Destruct

        public GameConditionData(GameConditionTypes condition)
        {
            this.Condition = condition;
        }

        #endregion
    }
}
