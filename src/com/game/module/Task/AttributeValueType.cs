namespace com.game.module.Task
{
    /// <summary>
    /// How an attribute value of a table row is given: as is, in hundredths (percent) or in
    /// ten-thousandths.
    /// </summary>
    public enum AttributeValueType
    {
        ValueType_Fixed = 1,
        ValueType_Percent = 2,
        ValueType_TenPercent = 3,
    }
}
