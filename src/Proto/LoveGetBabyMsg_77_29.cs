/*
 * Decodes the result of claiming the baby, which is a single result code. getCode gives the id and
 * read fills the code unless a static XLua bridge takes over.
 */
using System;
using System.IO;

namespace Proto
{
    //领取宝宝
    public class LoveGetBabyMsg_77_29 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetBabyMsg_77_29()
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
            // 77 * 256 + 29 = 19741.
            return 77 * 256 + 29;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                // The bridge receives this instance and the stream, so it can fill code itself
                // before the early return.
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            code = proto_util.readUShort(msdata);
        }
    }
}
