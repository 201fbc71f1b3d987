/*
 * Condition that carries an integer, compared for exact equality by the checks for level, active
 * building count and active research count.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithCount : GameConditionData
    {
        #region Fields

        public readonly int Count;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithCount(GameConditionTypes condition, int count) : base(condition)
        {
            this.Count = count;
        }

        #endregion
    }
}
