namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>The tournament's stage, as module 65 action 1 sends it (0 to 4).</summary>
    public enum KingWarState
    {
        none = 0,
        ranking,
        rankingEnd,
        finals,
        finalsEnd
    }
}
