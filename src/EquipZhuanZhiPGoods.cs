/*
 * Extension check on a goods item: it returns true only when the item is equipment and its
 * SysEquipVo goods_price equals one of the three constants below, and false for null or
 * non-equipment input.
 */
using Proto;
using com.game.consts;
using com.game.data;
using com.game.manager;

internal static class EquipZhuanZhiPGoods
{
    public const byte POTENTIAL = 22;
    public const byte POTENTIAL_2 = 26;
    public const byte POTENTIAL_3 = 30;

    public static bool CanZhuanZhi(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            return false;
        SysEquipVo data = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        return data.goods_price == POTENTIAL
            || data.goods_price == POTENTIAL_2
            || data.goods_price == POTENTIAL_3;
    }
}
