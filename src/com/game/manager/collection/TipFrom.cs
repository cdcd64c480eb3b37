namespace com.game.manager.collection
{
    /// <summary>
    /// Where a head number comes from; a drug's gain floats straight up (direction 4).
    /// </summary>
    public enum TipFrom
    {
        DRUG = 4
    }
}
