namespace speed
{
    /// <summary>
    /// Panel (function) ids named by the fame files; the fame panel is 180, the id its go-to tip
    /// opens.
    /// </summary>
    public enum PANEL
    {
        FAME = 180,
    }
}
