using System;

namespace com.game.data
{
    /// <summary>
    /// Diamonds received = recharged diamonds * 10 + giving * 60, so 30 recharged with giving 5
    /// gives 300 + 300 = 600. In buy_group and show_time, '|' separates periods and '*' separates
    /// start from end. buy_group puts the group first, so 2*8*10|14*16 is group 2 with periods 8–10
    /// and 14–16.
    /// </summary>
    [System.Serializable]
    public class SysVipMallVo
    {
        public uint unikey;

        /// <summary> 
        /// 类型(1赠送钻石、2礼包、3钻石、4月卡、5普通礼包、6神圣礼包、7灵玉、8图鉴礼包、9限时商店、10VIP直冲）
        /// </summary>
        public int type;

        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// 礼包名称
        /// </summary>
        public string name;

        /// <summary>
        /// 礼包图标ID
        /// </summary>
        public int icon_big;

        /// <summary>
        /// 价格RMB
        /// </summary>
        public int money;

        /// <summary>
        /// 原价RMB
        /// </summary>
        public int former_price;

        /// <summary>
        /// 现价RMB
        /// </summary>
        public int curr_price;

        /// <summary>
        /// 是否显示角标，0无，1新品，2热销，3特惠
        /// </summary>
        public int mark;

        /// <summary>
        /// 每轮限制购买次数
        /// </summary>
        public int buy_max;

        /// <summary>
        /// 显示顺序
        /// </summary>
        public int queue;

        /// <summary>
        /// 赠送钻石* 60可得赠送的钻石；而充值获得的是* 10。实际玩家获得钻石=充值过钻石* 10 +赠送钻石* 60
        /// </summary>
        public int giving;

        /// <summary>
        /// 小分类排序(5普通类礼包、6神圣礼包、7灵玉、9限时礼包；其余分类排序请填写为0）
        /// </summary>
        public int small_type;

        /// <summary>
        /// 头像
        /// </summary>
        public string avatar;

        /// <summary>
        /// 每轮购买组（结构 购买组*开始时段1*结束时段1|开始时段2*结束时段1|开始时段1*结束时段1|开始时段2*结束时段1）
        /// </summary>
        public string buy_group;

        /// <summary>
        /// 购买时段（结构 开始时段1*结束时段1|开始时段2*结束时段1|开始时段1*结束时段1|开始时段2*结束时段1）
        /// </summary>
        public string show_time;

        public SysVipMallVo() { }

    }

}
