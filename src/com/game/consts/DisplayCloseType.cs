namespace com.game.consts
{
    /// <summary>
    /// Kinds of display the server can switch off by id (GameConfig.IsDisplayClose compares the
    /// byte value with the pushed list's type).
    /// </summary>
    public enum DisplayCloseType : byte
    {
        Fashion = 1,
        Mount = 2,
        Pet = 3,
        Title = 4,
        FightSprit = 5
    }
}
