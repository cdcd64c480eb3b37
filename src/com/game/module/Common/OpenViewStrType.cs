namespace Com.Game.Module.Common
{
    /// <summary>
    /// Map types whose entry opens a view of its own (SysMapVo.type).
    /// </summary>
    public enum OpenViewStrType
    {
        QUIZFIGHTVIEW = 46
    }
}
