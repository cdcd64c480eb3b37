/*
 * Pairs an integer key with a PKeyValue record, built the same way: fields first, then the
 * matching static XLua bridge if one is set.
 */
namespace Assets.Scripts.com.game.module.Mount
{
    public class FeedSelectedVo
    {
        public int key;
        public PCustomDataType.PKeyValue PKeyValue;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge _c__Hotfix1_ctor;

        /// <summary>
        /// Leaves key at 0 and PKeyValue null unless the bridge assigns them.
        /// </summary>
        public FeedSelectedVo()
        {
            XLua.DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }
        public FeedSelectedVo(int key, PCustomDataType.PKeyValue value)
        {
            this.key = key;
            PKeyValue = value;
            XLua.DelegateBridge bridge = _c__Hotfix1_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp34(this, key, value);
            }
        }
    }
}
