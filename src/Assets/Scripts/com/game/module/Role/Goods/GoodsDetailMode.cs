/*
 * Passes the fixed code 1000 to the inherited DataUpdate whenever UpdateGoodsDetail is called.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class GoodsDetailMode: BaseMode<GoodsDetailMode>
    {
        public readonly int UPDATE_GOODS_DETAIL;
        public GoodsDetailMode()
        {
            // Readonly, so every instance keeps code 1000.
            UPDATE_GOODS_DETAIL = 1000;
        }

        public void UpdateGoodsDetail()
        {
            this.DataUpdate(UPDATE_GOODS_DETAIL);
        }
    }
}
