/*
 * Condition that carries a popup name string, compared with == against the active popup name by
 * the popup-active and popup-not-active checks.
 */
#region Using Directives

using System;

using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithName : GameConditionData
    {
        #region Fields

        public readonly String Name;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithName(GameConditionTypes condition, String name) : base(condition)
        {
            this.Name = name;
        }

        #endregion
    }
}
