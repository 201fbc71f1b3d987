/*
 * Names four sources of income, including tax earned while offline.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum IncomeSource
    {
        Tax,
        OfflineTax,
        Donation,
        LevelupReward
    }
}
