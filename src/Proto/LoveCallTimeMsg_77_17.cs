/*
 * Decodes a one-byte message tied to buying call countdown time: getCode names it and read fills
 * the single field. A static XLua bridge, when set, replaces the constructor, getCode or read.
 */
using System;
using System.IO;

namespace Proto
{
    //CALL倒计时购买
    public class LoveCallTimeMsg_77_17 : BaseProto
    {
        public byte time;//_0成功，其他失败 Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveCallTimeMsg_77_17()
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
            // 77 * 256 + 17 = 19729.
            return 77 * 256 + 17;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                // Returning after the bridge stops the built-in read from consuming the field a
                // second time.
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            // This is the only field, read as one unsigned byte.
            time = proto_util.readUByte(msdata);
        }
    }
}
