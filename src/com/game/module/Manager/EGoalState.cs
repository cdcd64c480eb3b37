namespace Com.Game.Module.Manager
{
    /// <summary>
    /// State of a growth goal (PGrowTask.state).
    /// </summary>
    public enum EGoalState
    {
        UNDONE = 0,
        COMPLETE = 1,
        REWARDED = 2,
    }
}
