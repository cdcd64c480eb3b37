namespace Com.Game.Module.Bag
{
    /// <summary>
    /// The repository (repos) byte of the goods messages: where a stack lies.
    /// </summary>
    public enum BagType
    {
        BAG = 1,
        EQUIP = 2,
        WAREHOUSE = 3,
        TRUMP_EQUIPUP = 11,
        IMPRESS_BAG = 13,
        IMPRESS_EQUIP = 14,
    }
}
