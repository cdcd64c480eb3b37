namespace com.elrinia.bases.display
{
    /// <summary>
    /// Goods or money lying on the map after a kill; picked up by walking over it unless
    /// cannotAutoPick is set.
    /// </summary>
    public class DropDisplay : BaseDisplay
    {
    }
}
