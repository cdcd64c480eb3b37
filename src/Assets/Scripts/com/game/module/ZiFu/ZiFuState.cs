namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The rune slot's state as ZifuInfoMsg_123_1.state gives it (ZiFuMode shows a tip at 2).
    /// </summary>
    public enum ZiFuState
    {
        free = 0,
        working = 1,
        finished = 2
    }
}
