/*
 * Decodes the break-up prompt: a show flag plus the affected role's id and name. The constructor
 * gives loveName a non-null default, getCode names the message, and read overwrites all three
 * fields from the stream unless a static XLua bridge takes over.
 */
using System;
using System.IO;

namespace Proto
{
    //解除关系提示
    public class LoveBreakUpTipsMsg_77_22 : BaseProto
    {
        public byte show;//_是否显示 0不显示 1显示 Byte
        public UInt64 loveId;//_被解除者id UInt64
        public string loveName;//_被解除者名字 String

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBreakUpTipsMsg_77_22()
        {
            // This runs before the bridge check, so loveName is non-null even when the constructor
            // bridge returns early.
            loveName = string.Empty;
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
            // 77 * 256 + 22 = 19734.
            return 77 * 256 + 22;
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
            // show, loveId and loveName must be read in this order to line up with the stream.
            show = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
        }
    }
}
