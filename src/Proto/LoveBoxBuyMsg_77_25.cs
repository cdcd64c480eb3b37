/*
 * Decodes the single-field result of a box purchase: getCode gives its id and read takes the
 * result code from the stream. When a static XLua bridge is assigned, the constructor, getCode or
 * read returns right after calling it.
 */
using System;
using System.IO;

namespace Proto
{
    //购买宝箱
    public class LoveBoxBuyMsg_77_25 : BaseProto
    {
        public UInt16 code;//_0成功,其他失败 UInt16

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBoxBuyMsg_77_25()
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
            // 77 * 256 + 25 = 19737.
            return 77 * 256 + 25;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                // With a bridge present the built-in read below is skipped, so the delegate alone
                // decides what is consumed from msdata.
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            code = proto_util.readUShort(msdata);
        }
    }
}
