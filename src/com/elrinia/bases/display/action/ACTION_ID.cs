namespace com.elrinia.bases.display.action
{
    /// <summary>
    /// Action states (ActionMgr.State) a convoy's controller sets.
    /// </summary>
    public class ACTION_ID
    {
        public const int IDLE = 0;
        public const int RUN = 1;
    }
}
