/*
 * Mount positions with explicit values; zero leaves the weapon's position to the map.
 */
using com.elrinia.bases.controller;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// 玩家所拥有的佩，坐骑，武器，翅膀的挂载位置,武器挂载位自动判断
    /// </summary>
    public enum WeaponParentPos
    {
        AutoJudgeByMap = 0,
        onHand = 1,
        OnBack = 2
    }
}
