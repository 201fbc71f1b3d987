/*
 * Immutable query: a combining type such as Any or All, and an ordered array of conditions read by
 * index.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameQueryData
    {
        #region Public Fields

        public readonly GameQueryTypes Query;

        #endregion

        #region Construct & Destruct

        public GameQueryData(GameQueryTypes query,GameConditionData[] conditions)
        {
            this.Query = query;
            // Stores the array reference. The builder passes in a fresh copy, so later builder
            // calls do not change this query.
            this._Conditions = conditions;
        }

        #endregion

        #region Properties 

        public int ConditionCount
        {
            get
            {
                // Throws NullReferenceException if the query was built with a null array.
                return this._Conditions.Length;
            }
        }

        #endregion

        #region Public Functions

        public GameConditionData GetCondition(int index)
        {
            return this._Conditions[index];
        }

        #endregion

        #region Private Fields

        GameConditionData[] _Conditions;

        #endregion
    }
}
