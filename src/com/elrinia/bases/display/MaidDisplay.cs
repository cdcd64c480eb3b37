namespace com.elrinia.bases.display
{
    /// <summary>
    /// A player's maid (MaidVo), walked by MaidAiController; its name label is a HUD item.
    /// </summary>
    public class MaidDisplay : ActionDisplay
    {
    }
}
