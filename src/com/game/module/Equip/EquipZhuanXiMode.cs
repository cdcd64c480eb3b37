/*
 * Holds ZhuanXi state and costs. It turns a successful reply into a data update with code
 * UPDATE_ZHUANXI_SUCC for listeners. AutoBuyTips starts true and AutoBuyItem false.
 */
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
namespace Com.Game.Module.Equip
{
    class EquipZhuanXiMode : BaseMode<EquipZhuanXiMode>
    {
        public const byte UPDATE_ZHUANXI_SUCC = 1;

        public bool AutoBuyTips;
        public bool AutoBuyItem;
        public EquipZhuanXiMode()
        {
            AutoBuyTips = true;
        }


        public uint GetItemCost(PCustomDataType.PGoods pGoods)
        {
            return 1;
        }

        public uint GetGoldCost(PCustomDataType.PGoods pGoods)
        {
            // The same gold cost for any item: the first gold value of price row 4611.
            var p = BaseDataMgr.instance.GetDataById<SysPriceVo>(4611);
            return p.gold[0];

        }

        public uint GetGoodsCostId(PCustomDataType.PGoods pGoods)
        {
            var cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            // Both branches give 100062, so the cost item id does not depend on goods_price.
            return (uint)(cfg.goods_price == 26 ? 100062 : 100062);
        }

        public void onZhuanXiSucc(Proto.SmeltChangeGroupMsg_14_32 data)
        {
            DataUpdateWithParam(UPDATE_ZHUANXI_SUCC, data);
        }
    }
}
