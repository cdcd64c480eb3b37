namespace Com.Game.Module.Charger
{
    /// <summary>
    /// Level-limit ids of the charger functions (the same id as the charger view's panelID).
    /// </summary>
    public enum OpenFunctionType
    {
        OPEN_CHANGE_HORSE = 363
    }
}
