/*
 * Decodes a ushort code, a list of uint mailIds and a byte totalCount, in that order, and reports
 * the message code. totalCount sits after the list, so it is read correctly only once the whole
 * list has been consumed. Static XLua bridges can take over any of the three methods.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 删除某个邮件
    /// </summary>
    public class MailDelMailMsg_12_3 : BaseProto
    {
        public ushort code;
        /// <summary>
        /// Initialized here so readLoopUInt can fill it.
        /// </summary>
        public List<uint> mailIds = new List<uint>();
        public byte totalCount;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailDelMailMsg_12_3()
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
            // 0xc03 = 12 × 256 + 3.
            return 0xc03;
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
                proto_util.readLoopUInt(msdata, this.mailIds);
                // This is read from wherever readLoopUInt left the stream, so it depends on the
                // list being decoded exactly.
                this.totalCount = proto_util.readUByte(msdata);
            }
        }
    }
}
