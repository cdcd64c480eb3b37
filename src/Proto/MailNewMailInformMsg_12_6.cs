/*
 * Decodes a ushort code followed by two single-byte counts, normalCount and guildCount, and
 * reports the message code. Each method runs its static XLua hotfix bridge instead of its body
 * when that bridge is set.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 新邮件通知
    /// </summary>
    public class MailNewMailInformMsg_12_6 : BaseProto
    {
        public ushort code;
        /// <summary>
        /// A byte, so it can hold only 0 to 255.
        /// </summary>
        public byte normalCount;
        public byte guildCount;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailNewMailInformMsg_12_6()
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
            // 0xc06 = 12 × 256 + 6.
            return 0xc06;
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
                // Both counts are one byte each, so swapping their reads would exchange the two
                // values without any error.
                this.code = proto_util.readUShort(msdata);
                this.normalCount = proto_util.readUByte(msdata);
                this.guildCount = proto_util.readUByte(msdata);
            }
        }
    }
}
