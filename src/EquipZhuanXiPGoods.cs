/*
 * Decides whether a bag item can take the ZhuanXi operation. It must be non-null, pass
 * GoodsConst.IsEquip, and have an equipment config whose goods_price equals one of the two
 * constants.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;

static class EquipZhuanXiPGoods
{
    //橙装点睛
    public const byte POTENTIAL = 26;

    //粉装洗练
    public const byte POTENTIAL_2 = 26;

    public static bool CanZhuanXi(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        SysEquipVo cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        // Both constants hold 26, so this test matches a single goods_price value.
        if (cfg.goods_price == POTENTIAL || cfg.goods_price == POTENTIAL_2)
        {
            return true;
        }
        return false;
        
    }
}
