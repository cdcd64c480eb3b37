/*
 * One integer constant, fixed at compile time, with no unit given.
 */
namespace com.game.consts
{
    public class SpeedConst
    {
        /// <summary>
        /// 玩家被击退的速度
        /// </summary>
        public const int PlayerHurtBackMoveSpeed = 4;
    }
}
