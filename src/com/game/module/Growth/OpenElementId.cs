namespace com.game.module.Growth
{
    /// <summary>
    /// Guide-limit ids of the power parts: the first part's id, the next parts follow it.
    /// </summary>
    public enum OpenElementId
    {
        Elem_ForceParts = 400,
    }
}
