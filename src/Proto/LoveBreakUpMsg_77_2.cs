/*
 * Decodes the result of a one-sided break-up request: a result code plus a flag. getCode names the
 * message and read fills both fields. Each member first checks its static XLua bridge and, if it
 * is set, delegates and returns.
 */
using System;
using System.IO;

namespace Proto
{
    //断绝关系  ,单向
    public class LoveBreakUpMsg_77_2 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public byte flag;//_1建议返还钻石 byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBreakUpMsg_77_2()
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
            // 77 * 256 + 2 = 19714.
            return 77 * 256 + 2;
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
            // code is read before flag; both come straight from the stream in this fixed order.
            code = proto_util.readUShort(msdata);
            flag = proto_util.readUByte(msdata);
        }
    }
}
