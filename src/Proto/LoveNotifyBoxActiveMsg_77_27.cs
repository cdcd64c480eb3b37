/*
 * Decodes a notice saying which box can be claimed, carried in a single UInt16. getCode gives the
 * id and read fills the field. Each defers to its static XLua bridge when one is set.
 */
using System;
using System.IO;

namespace Proto
{
    //大小宝箱可领取通知
    public class LoveNotifyBoxActiveMsg_77_27 : BaseProto
    {
        /// <summary>
        /// Although the field is named code, the values 0 and 1 here select a box rather than
        /// signal success or failure.
        /// </summary>
        public UInt16 code;//_0大宝箱可以领取，1小宝箱可以领取 UInt16

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveNotifyBoxActiveMsg_77_27()
        {
#region Hotfix
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
                return;
            }
#endregion
        }

        public static int getCode()
        {
            #region Hotfix
            if (__Hotfix0_getCode != null)
            {
                return __Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
#endregion
            // 77 * 256 + 27 = 19739.
            return 77 * 256 + 27;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            code = proto_util.readUShort(msdata);
        }
    }
}
