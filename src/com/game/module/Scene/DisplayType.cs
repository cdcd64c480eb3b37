namespace Com.Game.Module.Scene
{
    /// <summary>
    /// Display type codes (DisplayVo.Type) of the figures placed by the scene's own code rather
    /// than by the server's role data.
    /// </summary>
    public enum DisplayType
    {
        NPC_DISPLAY = 200,
        SERVER_NPC_DISPLAY = 201,
        Monument_Type = 800,
        GuildTemperance_Type = 900,
    }
}
