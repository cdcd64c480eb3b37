namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Which screen a companion select row is shown for.
    /// </summary>
    public enum SelectFromMode
    {
        RentSelectVieMode,
    }
}
