namespace com.game.data
{
    /// <summary>
    /// The att_p and att_m min and max values are separate fields, and nothing here keeps min at or
    /// below max.
    /// </summary>
    public class SysMonsterAdaptRuleVo
    {
        public uint unikey;
        /// <summary>
        /// Signed int key, separate from the uint unikey.
        /// </summary>
        public int lvl;

        // 战力
        public int fight_capacity;

        // 生命
        public int hp;

        // 物攻
        public int att_p_min;

        // 物攻
        public int att_p_max;

        // 魔攻
        public int att_m_min;

        // 魔攻
        public int att_m_max;

        // 物防
        public int def_p;

        // 魔防
        public int def_m;

        // 物理增伤
        public int hurt_p;

        // 魔法增伤
        public int hurt_m;

        // 最终伤害
        public int hurt_final;

        // 防火墙
        public int def_fire_wall;

        // 防雷电
        public int def_thunder;

        // 防冰霜
        public int def_ice_frost;

        // 经验
        public int exp;

        // 银币
        public int gold;
    }
}
