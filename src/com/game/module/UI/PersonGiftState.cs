namespace com.game.module.UI
{
    /// <summary>
    /// The player's guild gift state (GuildWelfareMsg_31_45.giftState): 0 and 1 can still open it.
    /// </summary>
    public enum PersonGiftState : byte
    {
        HAS_SHAKED = 2,
    }
}
