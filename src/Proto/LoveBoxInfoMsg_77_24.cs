/*
 * Decodes the love box status message: five one-byte flags and counters covering box eligibility,
 * the day count, the larger box's purchase and reward state, and the bought flag. read takes them
 * in a fixed order after the usual bridge check, and getCode supplies the id that ties incoming
 * data to this class.
 */
using System;
using System.IO;

namespace Proto
{
    //恋爱宝箱信息
    public class LoveBoxInfoMsg_77_24 : BaseProto
    {
        public byte selfState;//_根据自己恋爱天值是否能领取宝箱 0不能领取 1能领取 Byte
        public byte days;//_恋爱天数0~30 Byte
        public byte diamState;//_能否购买大宝箱 0不能购买 1能购买 Byte
        public byte rewardState;//_大宝箱奖励状态，服务器根据查询时玩家是否领取了大宝箱（非当天）判断 byte 0未领取 1已领取 Byte
        public byte buyState;//_0未购买，1已购买 Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBoxInfoMsg_77_24()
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
            // 77 * 256 + 24 = 19736.
            return 77 * 256 + 24;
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
            // Five bytes are read in the order the fields are declared. The order, not the names,
            // maps data to fields, so reordering these lines would silently swap values such as
            // days and diamState.
            selfState = proto_util.readUByte(msdata);
            days = proto_util.readUByte(msdata);
            diamState = proto_util.readUByte(msdata);
            rewardState = proto_util.readUByte(msdata);
            buyState = proto_util.readUByte(msdata);
        }
    }
}
