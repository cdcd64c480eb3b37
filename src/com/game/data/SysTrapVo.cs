namespace com.game.data
{
    /// <summary>
    /// How data reads depends on type. For a collectible it is a per-ten-thousand speed factor, so
    /// 12000 means 120%; for a teleport point it holds map ID and headcount as text.
    /// </summary>
    public class SysTrapVo
    {
        public uint unikey;

        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 类型 1 = 传送点 2=采集物 3消耗品 4range陷阱技能 5npc
        /// </summary>
        public int type;

        /// <summary>
        /// 子类型 采集类型1 为灵池  4表示技能陷阱（场景内特效）
        /// </summary>
        public int subType;

        /// <summary>
        /// delay
        /// </summary>
        public int delay;

        /// <summary>
        /// interval
        /// </summary>
        public int interval;

        /// <summary>
        /// 范围
        /// </summary>
        public int range;

        /// <summary>
        /// 采集物为加速或者减速的系数 万分比；传送点为地图ID，人数
        /// </summary>
        public string data;

        /// <summary>
        /// 资源ID
        /// </summary>
        public int res;

        /// <summary>
        /// print
        /// </summary>
        public uint print;

        /// <summary>
        /// 可否收取
        /// </summary>
        public bool recycle;

        public bool show_name;

        /// <summary>
        /// model_radio is unsigned, unlike the signed res.
        /// </summary>
        public uint model_radio;

        /// <summary>
        /// 采集时间
        /// </summary>
        public uint collect_time;

        /// <summary>
        /// NPC对话
        /// </summary>
        public string text;

        public SysTrapVo() { }

    }

}
