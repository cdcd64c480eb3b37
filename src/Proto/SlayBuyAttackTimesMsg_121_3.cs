/*
 * Decodes a ushort code followed by two uint values, remainAttackTimes and buyAttackTimes, and
 * reports the message code. Each method is routed to its static XLua DelegateBridge when that
 * bridge is set.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 讨伐战购买攻击次数
    /// </summary>
    public class SlayBuyAttackTimesMsg_121_3 : BaseProto
    {
        public ushort code;
        public uint remainAttackTimes;
        public uint buyAttackTimes;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SlayBuyAttackTimesMsg_121_3()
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
            // 0x7903 = 121 × 256 + 3.
            return 0x7903;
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
                this.code = proto_util.readUShort(msdata);
                // Both values are uints of the same width, so swapping these two lines would
                // silently exchange them.
                this.remainAttackTimes = proto_util.readUInt(msdata);
                this.buyAttackTimes = proto_util.readUInt(msdata);
            }
        }
    }
}
