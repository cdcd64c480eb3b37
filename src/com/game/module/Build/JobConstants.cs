namespace Com.Game.Module.Build
{
    /// <summary>
    /// The action sets (DisplayVo.job) of the figures that are not roles: pets, guards and maids.
    /// </summary>
    public enum JobConstants
    {
        Tian = 1,
        Di = 2,
        DaiLinBu = 3,
    }
}
