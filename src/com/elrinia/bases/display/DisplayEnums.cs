namespace com.elrinia.bases.display
{
    /// <summary>
    /// How an action event's condition compares a value with its target.
    /// </summary>
    public enum EqualsType
    {
        Equals = 0,
        NotEqual = 1,
        Greater = 2,
        Less = 3,
    }
}
