namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Panel ids of the guild's depot and gift views.
    /// </summary>
    public enum PanelType
    {
        GuildDepotView = 216,
        GuildGiftView = 217,
    }
}
