namespace com.game.data
{
    /// <summary>
    /// reward is three array levels deep and any level may be null, so check each before indexing.
    /// </summary>
    public class SysRechargeVo {

        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        /// <summary>
        /// ID
        /// </summary>
        public uint id;

        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        /// <summary>
        /// 图标
        /// </summary>
        public uint[] icon;

        /// <summary>
        /// A single unsigned value, never negative.
        /// </summary>
        public uint condition;

        /// <summary>
        /// 奖励内容
        /// </summary>
        public uint[][][] reward;

        /// <summary>
        /// 形象类型
        /// </summary>
        public uint model_type;

        /// <summary>
        /// 形象
        /// </summary>
        public uint[] model;

        /// <summary>
        /// 战力
        /// </summary>
        public uint zhanli;
    }
}
