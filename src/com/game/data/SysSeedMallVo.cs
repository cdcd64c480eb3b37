using System;
namespace com.game.data
{
    /// <summary>
    /// money holds a currency code, and an int outside 1 to 3 is stored without a check.
    /// </summary>
    [Serializable]
    public class SysSeedMallVo
    {
        public uint unikey;
        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// 种子类型
        /// </summary>
        public int type;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 购买货币类型  1 金币2 钻石 3声誉
        /// </summary>
        public int money;

        /// <summary>
        /// 购买价格
        /// </summary>
        public int price;

        /// <summary>
        /// 购买次数
        /// </summary>
        public int buy_max;

        public int queue;
    }
}
