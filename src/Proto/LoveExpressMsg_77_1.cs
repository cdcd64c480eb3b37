/*
 * Decodes the one-sided result of a confession request: a result code and the partner's role id.
 * getCode supplies the id and read fills both fields in order. Each member defers to its static
 * XLua bridge when one is assigned.
 */
using System;
using System.IO;

namespace Proto
{
    //表白结果，单方面
    public class LoveExpressMsg_77_1 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public ulong roleId;//_恋人roleid ulong

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveExpressMsg_77_1()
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
            // 77 * 256 + 1 = 19713, the lowest sub-id among these messages.
            return 77 * 256 + 1;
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
            // code is read first, then roleId; the roleId read depends on code having already been
            // consumed.
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }
}
