/*
 * Immutable value that records a column and row position together with a slot index and a house
 * index, all set once by the constructor.
 */
#region Using Directives


#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public class ResidencyChangeVO
    {
        #region Fields


        public readonly int Column;
        public readonly int Row;
        public readonly int Slot;
        public readonly int House;

        #endregion

        #region Construct & Destruct

        public ResidencyChangeVO(int column, int row, int slot, int house)
        {
            this.Column = column;
            this.Row = row;
            this.Slot = slot;
            this.House = house;
        }


        #endregion
    }
}
