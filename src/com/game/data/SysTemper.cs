namespace com.game.data
{
    /// <summary>
    /// percent_max is per ten-thousand, so 5000 stands for 50%. All costs and rates are signed, and
    /// probability rows are jagged.
    /// </summary>
    public class SysTemper
    {
        public uint unikey;

        /// <summary>
        /// 阶id
        /// </summary>
        public int id;

        /// <summary>
        /// 等级
        /// </summary>
        public int lvl;

        /// <summary>
        /// 消耗1
        /// </summary>
        public int cost_1;

        /// <summary>
        /// 消耗2
        /// </summary>
        public int cost_2;

        /// <summary>
        /// 类型
        /// </summary>
        public int type;

        /// <summary>
        /// 概率基数
        /// </summary>
        public int percent;

        /// <summary>
        /// 百分比系数 万分比
        /// </summary>
        public int percent_max;

        /// <summary>
        /// 上一阶的升阶系数
        /// </summary>
        public int percent_pre;

        /// <summary>
        /// 概率
        /// </summary>
        public uint[][] probability;

        public SysTemper() { }

    }

}
