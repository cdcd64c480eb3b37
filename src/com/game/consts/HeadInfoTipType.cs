namespace com.game.consts
{
    /// <summary>
    /// How a head number is signed: a tip shows its value as a gain.
    /// </summary>
    public enum HeadInfoTipType
    {
        TIP = 1
    }
}
