namespace com.game.data
{
    /// <summary>
    /// data_per is per ten-thousand, so 2500 stands for 25%. job is a byte (0–255), while
    /// skill_group, lvl and skill_lvl are ushort (0–65535). att holds codes 1 to 7.
    /// </summary>
    public class SysSkillRefineVo
    {
        public uint unikey;

        /// <summary>
        /// 经脉ID
        /// </summary>
        public uint id;

        /// <summary>
        /// 经脉名
        /// </summary>
        public string name;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 图标
        /// </summary>
        public uint icon;

        /// <summary>
        /// 技能组编号
        /// </summary>
        public ushort skill_group;

        /// <summary>
        /// 经脉等级
        /// </summary>
        public ushort lvl;

        /// <summary>
        /// 职业限制
        /// </summary>
        public byte job;

        /// <summary>
        /// 下级ID
        /// </summary>
        public uint next;

        /// <summary>
        /// 播访点数消耗
        /// </summary>
        public uint refine_point;

        /// <summary>
        /// 技能等级
        /// </summary>
        public ushort skill_lvl;

        /// <summary>
        /// 类型
        /// </summary>
        public byte type;

        /// <summary>
        /// 提供的一级属性系数，万分比
        /// </summary>
        public uint data_per;

        /// <summary>
        /// 提供的一级属性固定值
        /// </summary>
        public uint data_fixed;

        /// <summary>
        /// 一级属性类型：1力量 2经力 3敏捷 4技能 5体力 6防御 7魔防
        /// </summary>
        public uint[] att;

        /// <summary>
        /// 附加战斗力的属性类型和百分比，[][属性类型 百分比]
        /// </summary>
        public uint[] extra_fight_point;

        public SysSkillRefineVo() { }

    }

}
