/*
 * Immutable value that pairs a column and row position with an integer id and a double amount; all
 * four are set once by the constructor and stay readonly afterwards.
 */
#region Using Directives


#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public class DonationVO
    {
        #region Fields


        public readonly int Column;
        public readonly int Row;
        public readonly int Id;
        public readonly double Amount;

        #endregion

        #region Construct & Destruct

        public DonationVO(int column, int row, int id, double amount)
        {
            this.Column = column;
            this.Row = row;
            this.Id = id;
            this.Amount = amount;

        }


        #endregion
    }
}
