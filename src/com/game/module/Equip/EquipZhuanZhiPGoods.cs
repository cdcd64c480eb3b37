/*
 * Adds an extension check on bag goods that decides whether an item may be offered for job change.
 * An item passes only if it is not null, its id is an equipment id, and its SysEquipVo goods_price
 * equals POTENTIAL, POTENTIAL_2, POTENTIAL_3 or POTENTIAL_4; POTENTIAL_5 is not checked.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Equip
{
    static class EquipZhuanZhiPGoods
    {
        #region 转职成功后的装备
        public const byte POTENTIAL = 20;
        public const byte POTENTIAL_2 = 22;
        public const byte POTENTIAL_3 = 26;

        public const byte POTENTIAL_4 = 30;

        public const byte POTENTIAL_5 = 34;

        #endregion

        public static bool CanZhuanZhi(this PCustomDataType.PGoods pGoods)
        {
            if (pGoods != null && GoodsConst.IsEquip(pGoods.goodsId))
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);

                return      equip.goods_price == POTENTIAL//绿色装备
                        ||  equip.goods_price == POTENTIAL_2//橙色装备
                        ||  equip.goods_price == POTENTIAL_3//紫色装备
                        || equip.goods_price == POTENTIAL_4;//金色装备
            }
            return false;
        }
    }
}
