using System;

namespace com.game.data
{
    /// <summary>
    /// Serializable with only int fields. rate is an int, so a fractional chance has to be scaled
    /// in the table data.
    /// </summary>
    [Serializable]
    public class SysOpenHoleVo {
        public uint unikey;

        /// <summary>
        /// 孔数
        /// </summary>
        public int hole;

        /// <summary>
        /// 当前开孔成功率
        /// </summary>
        public int rate;

        /// <summary>
        /// 需要道具
        /// </summary>
        public int use_item;

        /// <summary>
        /// 需要等级
        /// </summary>
        public int need_lvl;

        /// <summary>
        /// 花费金币
        /// </summary>
        public int cost;
    }
}
