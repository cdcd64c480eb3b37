namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Where a ZiFuRoleItemView is shown: the attack list, or the attack or defense log.
    /// </summary>
    public enum ZifuRoleItemType
    {
        none,
        attack,
        attackLog,
        defenseLog
    }
}
