/*
 * Immutable description of one research type: the effect it applies, how much effect each step
 * adds and the price charged per step.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Models.VO
{
    public class ResearchDataVO
    {
        #region Fields

        public readonly GameResearchTypes ResearchType;
        public readonly ResearchEffects Effect;
        public readonly double EffectPerStep;
        /// <summary>
        /// Price is a struct, so the stored value is a copy that does not depend on the caller's
        /// variable.
        /// </summary>
        public readonly Price PricePerStep;

        #endregion

        #region Construct & Destruct

        public ResearchDataVO(
            GameResearchTypes researchType,
            ResearchEffects effect,
            double effectPerStep,
            Price pricePerStep)
        {
            this.ResearchType = researchType;
            this.Effect = effect;
            this.EffectPerStep = effectPerStep;
            this.PricePerStep = pricePerStep;

        }

        #endregion
    }
}
