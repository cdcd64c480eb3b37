namespace Game.Msg
{
    /// <summary>
    /// How a fallen role comes back (the revive request's kind).
    /// </summary>
    public enum ReliveResult
    {
        ReliveResult_Locatalrevive = 1,
    }
}
