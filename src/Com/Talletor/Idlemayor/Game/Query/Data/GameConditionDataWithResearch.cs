/*
 * Condition that carries a research type, used to price the next level of that research and to
 * check whether it can be afforded.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithResearch : GameConditionData
    {
        #region Fields

        public readonly GameResearchTypes Research;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithResearch(GameConditionTypes condition, GameResearchTypes research) : base(condition)
        {
            this.Research = research;
        }

        #endregion
    }
}
