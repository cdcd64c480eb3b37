/*
 * Decodes the result of a mount purchase: a result code and the purchased item's id. getCode gives
 * the message id and read fills both fields in wire order. A static XLua bridge set for any of the
 * three members replaces that member's body.
 */
using System;
using System.IO;

namespace Proto
{
    //购买坐骑
    public class LoveBuyMountMsg_77_19 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public UInt32 id;//_气球id UInt32

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBuyMountMsg_77_19()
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
            // 77 * 256 + 19 = 19731.
            return 77 * 256 + 19;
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
            // code comes first, then id; if the sender's order differed, both values would be
            // corrupted.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
