/*
 * Decodes the box reward claim reply: a result code and which box it concerns. The constructor,
 * getCode and read each check their static XLua bridge first and return after delegating.
 */
using System;
using System.IO;

namespace Proto
{
    //领取宝箱奖励
    public class LoveGetBoxRewardMsg_77_26 : BaseProto
    {
        public UInt16 code;//_0成功,其他失败 返回10095 UInt16
        public byte type;//_1大宝箱 2小宝箱 Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetBoxRewardMsg_77_26()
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
            // 77 * 256 + 26 = 19738.
            return 77 * 256 + 26;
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
            // type follows code in the stream, so it is read second; neither value is
            // range-checked.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}
