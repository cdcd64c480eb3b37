/*
 * Decodes a uint id followed by a string content, and reports the message code. Each method hands
 * off to its static XLua DelegateBridge when that bridge is non-null.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 获取邮件活动内容
    /// </summary>
    public class MailGetNoticeContentMsg_12_10 : BaseProto
    {
        public uint id;
        /// <summary>
        /// Starts as string.Empty, so the field is never null before read replaces it.
        /// </summary>
        public string content = string.Empty;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailGetNoticeContentMsg_12_10()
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
            // 0xc0a = 12 × 256 + 10.
            return 0xc0a;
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
                // id is read before the string; the string's decoding begins right after the uint.
                this.id = proto_util.readUInt(msdata);
                this.content = proto_util.readString(msdata);
            }
        }
    }
}
