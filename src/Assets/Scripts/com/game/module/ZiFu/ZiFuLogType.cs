namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Which side of a rune fight a team or log belongs to; the values are the log type the
    /// server sends (ZiFuMode.updateZifuLog treats 2 as the attack log).
    /// </summary>
    public enum ZiFuLogType
    {
        defense = 1,
        attack = 2
    }
}
