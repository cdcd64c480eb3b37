namespace com.game.vo.shortcut
{
    /// <summary>
    /// Action states (ActionMgr.State) in which the figure is moving.
    /// </summary>
    public class ACTState
    {
        public const int LOGICAL_RUN = 1;
        public const int LOGICAL_WALK = 44;
    }
}
