namespace Com.Game.Module.Character
{
    /// <summary>
    /// Action states (ActionMgr.State) the AI controllers set and test: standing is the idle clip.
    /// </summary>
    public enum EnumAnimatorType
    {
        IDLE = 0,
        STAND = 0,
        RUN = 1
    }
}
