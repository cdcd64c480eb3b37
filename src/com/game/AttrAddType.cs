namespace com.game
{
    /// <summary>
    /// How a config attribute entry adds its value: a flat amount or a percentage (×100).
    /// </summary>
    public enum AttrAddType
    {
        Fixed = 1,
        Percent = 2
    }
}
