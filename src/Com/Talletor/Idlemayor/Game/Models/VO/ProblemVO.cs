/*
 * Immutable value that names a problem type at a region column and row; the three fields are set
 * once in the constructor.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public class ProblemVO
    {
        #region Fields


        public readonly int RegionColumn;
        public readonly int RegionRow;
        public readonly ProblemTypes Problem;

        #endregion

        #region Construct & Destruct

        /// <summary>
        /// No range check is made, so any integers are accepted as column and row.
        /// </summary>
        public ProblemVO(int regionColumn, int regionRow, ProblemTypes problem)
        {
            this.RegionColumn = regionColumn;
            this.RegionRow = regionRow;
            this.Problem = problem;
        }

        #endregion
    }
}
