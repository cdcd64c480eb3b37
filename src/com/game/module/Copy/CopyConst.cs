/*
 * Declares no members beyond a constructor, which defers to a registered XLua hotfix bridge when
 * one is present.
 */
namespace Com.Game.Module.Copy
{
    using XLua;

    internal class CopyConst
    {
        private static DelegateBridge _c__Hotfix0_ctor;

        public CopyConst()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }
    }
}
