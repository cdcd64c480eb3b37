/*
 * Supplies cost data and a success notification for the equipment change. Item cost is always 1.
 * Gold cost is the first gold entry of price record 4777. The cost item id depends on the
 * equipment color.
 */
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Proto;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiMode : BaseMode<EquipZhuanZhiMode>
    {
        public const byte UPDATE_ZHUANZHI_SUCC = 1;
        public bool AutoBuyTips = true;
        public bool AutoBuyItem;

        public uint GetItemCost(PCustomDataType.PGoods pGoods)
        {
            return 1;
        }

        public uint GetGoldCost(PCustomDataType.PGoods pGoods)
        {
            SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4777u);
            return price.gold[0];
        }

        /// <summary>
        /// For example, color 4 gives 100063 and color 5 gives 100064. Every other color falls
        /// through to 100065.
        /// </summary>
        public uint GetGoodsCostId(PCustomDataType.PGoods pGoods)
        {
            SysEquipVo data = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            if (data.color == 4)
                return 100063;
            if (data.color == 5)
                return 100064;
            return 100065;
        }

        public void onZhuanZhiSucc(SmeltChangeJobMsg_14_36 data)
        {
            // Raised with code 1 and the server message attached, so listeners on
            // dataUpdatedWithParam receive the message itself.
            DataUpdateWithParam(UPDATE_ZHUANZHI_SUCC, data);
        }

    }
}
