namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// PAdventureInfo.status: a stage not yet open, open to fight, or beaten with its chest.
    /// </summary>
    public enum ENAdventureStatus
    {
        ADVENTURE_STATUS_NOT_ACTIVE = 1,
        ADVENTURE_STATUS_CAN_FIGHT = 2,
        ADVENTURE_STATUS_DONE_REWARD = 3
    }
}
