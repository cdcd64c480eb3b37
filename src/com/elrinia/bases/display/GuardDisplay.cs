namespace com.elrinia.bases.display
{
    /// <summary>
    /// A player's guard spirit (GuardVo), kept beside its master by GuardBaseController.
    /// </summary>
    public class GuardDisplay : ActionDisplay
    {
    }
}
