namespace com.game.module.theater
{
    /// <summary>
    /// Store ids on the wire; the values are StoreShopConst.StoreType's.
    /// </summary>
    public enum eCS_StoreType : byte
    {
        AdventureJiFen = 16
    }
}
