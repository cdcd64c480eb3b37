using System;


namespace com.game.data
{
    /// <summary>
    /// 精炼系统
    /// </summary>
    [Serializable]
    public class SysRefine
    {
        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        /// <summary>
        /// 等级
        /// </summary>
        public int lvl;

        /// <summary>
        /// 加成精炼值
        /// </summary>
        public int value;

        /// <summary>
        /// 失败掉落成功率
        /// </summary>
        public int fake_pro;

        /// <summary>
        /// 精炼所需银币
        /// </summary>
        public int money;

        /// <summary>
        /// 额外材料
        /// </summary>
        public string goods;
    }
}
