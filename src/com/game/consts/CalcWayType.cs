namespace com.game.consts
{
    /// <summary>
    /// How an attribute value is counted: a plain value, thousandths, or a percent (the number ends each name).
    /// </summary>
    public enum CalcWayType
    {
        Value_0 = 0,
        X_One_Thousandth_1 = 1,
        Percent_2 = 2,
    }
}
