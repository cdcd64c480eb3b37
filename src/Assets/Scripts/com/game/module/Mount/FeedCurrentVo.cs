/*
 * Pairs an integer key with a PGoods record; each constructor sets its fields and then, when its
 * static XLua bridge is non-null, passes the instance on to it.
 */
namespace Assets.Scripts.com.game.module.Mount
{
    public class FeedCurrentVo
    {
        public int key;
        public PCustomDataType.PGoods pGoods;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge _c__Hotfix1_ctor;

        public FeedCurrentVo()
        {
            XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }
        public FeedCurrentVo(int key, PCustomDataType.PGoods pgoods)
        {
            this.key = key;
            pGoods = pgoods;
            // Assignment comes first, so the bridge sees key and pGoods already set.
            XLua.DelegateBridge bridge = _c__Hotfix1_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp34(this, key, pgoods);
            }
        }
    }
}
