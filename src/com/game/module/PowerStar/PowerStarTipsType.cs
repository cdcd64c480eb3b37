/*
 * Two tip kinds with explicit values: STAR is zero, ORDER is one.
 */
using com.game.vo;
namespace com.game.module.PowerStar
{
    public enum PowerStarTipsType
    {
        STAR = 0,//强化石TIPs
        ORDER = 1,//强化订单TIPs
    }
}
