/*
 * Decodes an incoming message into a list of PMailNotice entries and reports the message code.
 * Each method defers to its static XLua DelegateBridge when one is installed.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 邮件活动提示
    /// </summary>
    public class MailNoticeInfoMsg_12_9 : BaseProto
    {
        /// <summary>
        /// Created by the initializer, which runs before the constructor body, so it exists before
        /// any hotfix constructor runs.
        /// </summary>
        public List<PCustomDataType.PMailNotice> list = new List<PCustomDataType.PMailNotice>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailNoticeInfoMsg_12_9()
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
            // 0xc09 = 12 × 256 + 9.
            return 0xc09;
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
                // The whole body is this list; no scalar comes before it.
                PCustomDataType.PMailNotice.readLoop(msdata, this.list);
            }
        }
    }
}
