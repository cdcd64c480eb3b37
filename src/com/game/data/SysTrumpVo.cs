namespace com.game.data
{
    /// <summary>
    /// The stat fields from hp to hurt_final are text, so parse them before any arithmetic. title
    /// and type are bytes (0–255) and call_lvl is a ushort (0–65535). evolve, advance_needs,
    /// advance and rebirth_attr nest three array levels whose rows may differ in length;
    /// reborn_skill and source_1 are flat.
    /// </summary>
    public class SysTrumpVo
    {
        public uint unikey;

        /// <summary>
        /// 法宝模板ID
        /// </summary>
        public uint id;

        /// <summary>
        /// 模型ID
        /// </summary>
        public int model;

        /// <summary>
        /// 法宝资源编号，用于显示新手宝箱中的法宝模型
        /// </summary>
        public int trump_res;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// ICON
        /// </summary>
        public int icon;

        /// <summary>
        /// 是否称号
        /// </summary>
        public byte title;

        /// <summary>
        /// 召唤等级
        /// </summary>
        public ushort call_lvl;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 类型:1=普通,2=编织类,3=称号,4=技能类编织，5攻击，6辅助，7防御
        /// </summary>
        public byte type;

        /// <summary>
        /// 法魂模板ID,来源：sys_trump_soul表
        /// </summary>
        public int soul_id;

        /// <summary>
        /// 复合法魂模板ID,来源：sys_trump_soul表
        /// </summary>
        public int[] compound_soul;

        /// <summary>
        /// 培养等级限制
        /// </summary>
        public uint[][][] evolve;

        /// <summary>
        /// 培养描述
        /// </summary>
        public string evolve_desc;

        /// <summary>
        /// 法宝技能,来源：sys_skill_trump表
        /// </summary>
        public string normal_skill;

        /// <summary>
        /// 行动顺序/速度
        /// </summary>
        public int speed;

        /// <summary>
        /// 血量、体力
        /// </summary>
        public string hp;

        /// <summary>
        /// 物伤-最小值
        /// </summary>
        public string att_p_min;

        /// <summary>
        /// 物伤-最大值、攻击力
        /// </summary>
        public string att_p_max;

        /// <summary>
        /// 法伤-最小值
        /// </summary>
        public string att_m_min;

        /// <summary>
        /// 法伤-最大值、魔力
        /// </summary>
        public string att_m_max;

        /// <summary>
        /// 物防
        /// </summary>
        public string def_p;

        /// <summary>
        /// 法防
        /// </summary>
        public string def_m;

        /// <summary>
        /// 物伤加成
        /// </summary>
        public string hurt_p;

        /// <summary>
        /// 魔伤加成
        /// </summary>
        public string hurt_m;

        /// <summary>
        /// 火墙伤害提升比率
        /// </summary>
        public string ratio_fire_wall;

        /// <summary>
        /// 雷光爆炸伤害提升比率
        /// </summary>
        public string ratio_thunder;

        /// <summary>
        /// 冰霜雪暴伤害提升比率
        /// </summary>
        public string ratio_ice_frost;

        /// <summary>
        /// 火墙伤害扩增值
        /// </summary>
        public string hurt_fire_wall;

        /// <summary>
        /// 雷光爆炸伤害扩增值
        /// </summary>
        public string hurt_thunder;

        /// <summary>
        /// 冰霜雪暴伤害扩增值
        /// </summary>
        public string hurt_ice_frost;

        /// <summary>
        /// 火墙防御降低比率
        /// </summary>
        public string def_fire_wall;

        /// <summary>
        /// 雷光防御降低比率
        /// </summary>
        public string def_thunder;

        /// <summary>
        /// 冰霜防御降低比率
        /// </summary>
        public string def_ice_frost;

        /// <summary>
        /// 最终伤害加成
        /// </summary>
        public string hurt_final;

        /// <summary>
        /// 进阶条件 ,进阶等级，进阶材料，属性
        /// </summary>
        public uint[][][] advance_needs;

        /// <summary>
        /// 人形进阶属性
        /// </summary>
        public uint[][][] advance;

        /// <summary>
        /// 人形兽形属性
        /// </summary>
        public uint[][][] rebirth_attr;

        /// <summary>
        /// 人形兽形消耗
        /// </summary>
        public uint reborn_cost;

        /// <summary>
        /// 兽性之力
        /// </summary>
        public uint[] reborn_skill;

        /// <summary>
        /// model_radio and model_radio2 are signed ints, unlike the unsigned model_radio of other
        /// tables.
        /// </summary>
        public int model_radio;

        public int model_radio2;

        public int show_angle;

        /// <summary>
        /// show_high and image_size are signed as well.
        /// </summary>
        public int show_high;

        public int image_size;

        public uint[] source_1;

        /// <summary>
        /// Declaring another constructor removes the implicit default one, so this explicit one
        /// stays.
        /// </summary>
        public SysTrumpVo() { }

    }

}
