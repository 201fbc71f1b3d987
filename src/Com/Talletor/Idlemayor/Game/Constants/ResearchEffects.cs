/*
 * Names two research effects: a total tax multiplier and a region price drop multiplier.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum ResearchEffects
    {
        TotalTaxAddMultiplier,
        RegionPriceDropMultiplier
    }
}
