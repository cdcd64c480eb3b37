namespace com.game.data
{
    /// <summary>
    /// Shares id and walk_time with SysMonsterAi but has stand_time and attack_interval instead of
    /// attack_time, so the two types are not interchangeable.
    /// </summary>
    public class SysMonsterAiVo
    {
        public uint unikey;

        /// <summary>
        /// AI编号
        /// </summary>
        public int id;

        /// <summary>
        /// 走路时间
        /// </summary>
        public int walk_time;

        /// <summary>
        /// 站立时间
        /// </summary>
        public int stand_time;

        /// <summary>
        /// 攻击间隔
        /// </summary>
        public int attack_interval;

        /// <summary>
        /// 战力影响幅度
        /// </summary>
        public int fight_capacity_influence;

        /// <summary>
        /// 移动加速幅度
        /// </summary>
        public int move_speed_add;

        /// <summary>
        /// 攻击速度减少幅度
        /// </summary>
        public int attack_speed_reduce;
    }
}
