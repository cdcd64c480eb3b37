/*
 * Decodes the reply to a progress reward claim: a result code and the tier id. getCode names the
 * message, and read takes code and then progressId from the stream unless a static XLua bridge
 * replaces it.
 */
using System;
using System.IO;

namespace Proto
{
    //恋爱进程奖励领取
    public class LoveGetTaskProgressRewardMsg_77_21 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败报错 UInt16
        public byte progressId;//_恋爱进程奖励档次id Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetTaskProgressRewardMsg_77_21()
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
            // 77 * 256 + 21 = 19733.
            return 77 * 256 + 21;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                // Because the method delegates and returns, the two reads below never run while
                // the bridge is set.
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            // code is a UInt16 read with readUShort, and progressId is a single byte read with
            // readUByte.
            code = proto_util.readUShort(msdata);
            progressId = proto_util.readUByte(msdata);
        }
    }
}
