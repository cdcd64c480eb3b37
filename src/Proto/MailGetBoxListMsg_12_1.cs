/*
 * Decodes a ushort code, a byte totalCount and then a list of PMailBasicInfo entries, and reports
 * the message code. read stores totalCount as its own field and does not use it to size or limit
 * the list. Each method defers to its static XLua hotfix bridge when one is set.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 获取邮件列表
    /// </summary>
    public class MailGetBoxListMsg_12_1 : BaseProto
    {
        public ushort code;
        /// <summary>
        /// A byte, so it can hold only 0 to 255.
        /// </summary>
        public byte totalCount;
        public List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailGetBoxListMsg_12_1()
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
            // 0xc01 = 12 × 256 + 1.
            return 0xc01;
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
                // code and totalCount must be read first, so the mail list starts at the right
                // position.
                this.code = proto_util.readUShort(msdata);
                this.totalCount = proto_util.readUByte(msdata);
                PCustomDataType.PMailBasicInfo.readLoop(msdata, this.mailList);
            }
        }
    }
}
