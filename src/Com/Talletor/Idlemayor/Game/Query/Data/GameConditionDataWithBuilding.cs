/*
 * Condition that carries a building type, used by the checks for affording a new building or an
 * upgrade; the evaluator casts to this class for those condition types.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithBuilding : GameConditionData
    {
        #region Fields

        public readonly BuildingTypes Building;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithBuilding(GameConditionTypes condition, BuildingTypes building) : base(condition)
        {
            this.Building = building;
        }

        #endregion
    }
}
