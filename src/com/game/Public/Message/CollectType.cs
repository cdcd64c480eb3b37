namespace com.game.Public.Message
{
    /// <summary>
    /// What is gathered: a trap (map object) or a monster; the value is the type byte of the
    /// gather request and reply.
    /// </summary>
    public enum CollectType
    {
        Trap = 1,
        Monster = 2,
    }
}
