using System;

namespace com.game.data
{
    /// <summary>
    /// Each pos field is text in [time][gift ID] form and is parsed before use.
    /// </summary>
    [System.Serializable]
    public class SysVipMallLimitVo
    {
        public uint unikey;

        /// <summary>
        /// 预显示[1]位置轮换（格式：[时间][礼包ID]
        /// </summary>
        public string pos1;

        /// <summary>
        /// 预显示[2]位置轮换（格式：[时间][礼包ID]
        /// </summary>
        public string pos2;

        /// <summary>
        /// 人气商品（格式：[时间][礼包ID]
        /// </summary>
        public string pos3;

        /// <summary>
        /// 备用，默认显示
        /// </summary>
        public string alternate;

        public SysVipMallLimitVo() { }

    }

}
