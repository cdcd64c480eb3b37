namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat channels as the server numbers them (SystemSettingMode: 1 world, 3 guild, 4 team,
    /// 7 private). The upper-case names are the ones the show-in-chat callers use for the same
    /// channels.
    /// </summary>
    public enum ChatType : byte
    {
        World = 1,
        CHANNEL = 1,
        CHAT_SHOW = 1,
        System = 2,
        Guild = 3,
        GUILD = 3,
        CHAT_GUILD = 3,
        Team = 4,
        SiLiao = 7,
    }
}
