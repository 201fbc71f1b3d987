/*
 * Immutable bundle of gold, happiness and experience amounts. As a struct, its default value has
 * all three at zero.
 */
#region Using Directives


#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public struct Reward
    {
        #region Fields

        public readonly long Gold;
        public readonly double Happiness;
        public readonly long Experience;

        #endregion

        #region Construct & Destruct

        public Reward(long gold, double happiness, long experience)
        {
            this.Gold = gold;
            this.Happiness = happiness;
            this.Experience = experience;
        }
        #endregion
    }
}
