/*
 * Decodes a ushort code followed by a uint id, and reports the message code. Each method defers to
 * its static XLua hotfix bridge when one is installed.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 领取伤害宝箱
    /// </summary>
    public class SlayGetRewardMsg_121_6 : BaseProto
    {
        public ushort code;
        public uint id;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SlayGetRewardMsg_121_6()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp22();
            }
            // 0x7906 = 121 × 256 + 6.
            return 0x7906;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, msdata);
            }
            else
            {
                // code is read before id because the stream is consumed in order.
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
}
