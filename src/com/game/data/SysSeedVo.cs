using System;

namespace com.game.data
{
    /// <summary>
    /// mature_time is in minutes, so 90 means 1.5 hours, or 5400 seconds. The gains columns are
    /// text the reader must parse.
    /// </summary>
    [Serializable]
    public class SysSeedVo
    {
        public uint unikey;

        /// <summary>
        ///ID
        /// </summary>
        public int id;

        /// <summary>
        /// 种子名字
        /// </summary>
        public string name;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// 阶级
        /// </summary>
        public int lvl;

        /// <summary>
        /// 基础产出
        /// </summary>
        public string normal_gains;

        /// <summary>
        /// 触发产出已经几率
        /// </summary>
        public string rate_gains;

        /// <summary>
        /// 经验产出（金币）
        /// </summary>
        public int exp_reward;

        /// <summary>
        /// 成熟时间（分钟）
        /// </summary>
        public int mature_time;
    }
}
