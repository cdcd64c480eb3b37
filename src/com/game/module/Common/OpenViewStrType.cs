namespace Com.Game.Module.Common
{
    /// <summary>
    /// Map types whose entry opens a view of its own (SysMapVo.type). The quiz is held on the guild
    /// land (type 9, MapParser.IsGuildMap): activity 49 enters map 42000 for it, and QuizFightView
    /// gives the guild map's quit button back when it closes.
    /// </summary>
    public enum OpenViewStrType
    {
        QUIZFIGHTVIEW = 9
    }
}
