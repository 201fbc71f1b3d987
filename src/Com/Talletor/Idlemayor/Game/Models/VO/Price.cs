/*
 * Immutable cost made of fractional money and whole gold, which can be scaled by a factor.
 */
#region Using Directives

using System;

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public struct Price
    { 
        #region Fields

        public readonly double Money;
        public readonly long Gold;

        #endregion

        #region Construct & Destruct

        public Price(double money, long gold)
        {
            this.Money = money;
            this.Gold = gold;
        }
        #endregion

        #region Functions

        #region Operations

        /// <summary>
        /// Money scales exactly while gold is floored, so a Gold of 5 times 1.5 gives 7 and times
        /// -0.5 gives -3.
        /// </summary>
        public static Price operator *(Price a, double b)
        {
            return new Price(
                a.Money * b,
                (long)Math.Floor(a.Gold * b));
        }

        #endregion

        #endregion
    }
}
