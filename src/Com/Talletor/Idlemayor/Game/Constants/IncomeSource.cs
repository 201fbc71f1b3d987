namespace Com.Talletor.Idlemayor.Game.Constants
{
    /// <summary>
    /// The enum is declared as IncomeSource, singular; search by that name, not the file's.
    /// </summary>
    public enum IncomeSource
    {
        Tax,
        OfflineTax,
        Donation,
        LevelupReward
    }
}
