namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Which member list is asked for with 31_53 (GuildConst.GUILD_MEMBER_TYPE_GIFT is the gift grant list).
    /// </summary>
    public static class GuildMemberCheckType
    {
        public const byte GRANT = 1;
    }
}
