namespace com.game.module.GuardSprite
{
    /// <summary>
    /// None is pinned to 0. The members after it count up from there, so No_Active = 1 and Equipt =
    /// 5.
    /// </summary>
    public enum GuardState
    {
        None = 0,
        No_Active,  /// 没开启
        Prev_No_Active,  /// 之前未开启
        Can_Active,// 可激活
        Active,/// 已激活
        Equipt,/// 装备
    }
}
