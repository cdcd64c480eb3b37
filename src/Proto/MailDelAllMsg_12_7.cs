/*
 * Decodes a ushort code followed by a byte sort, and reports the message code. Each method gives
 * way to its static XLua hotfix bridge whenever one is installed.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 删除全部邮件
    /// </summary>
    public class MailDelAllMsg_12_7 : BaseProto
    {
        public ushort code;
        public byte sort;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailDelAllMsg_12_7()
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
            // 0xc07 = 12 × 256 + 7, the numbers that end the class name.
            return 0xc07;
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
                // code precedes the one-byte sort; reading sort first would misread both.
                this.code = proto_util.readUShort(msdata);
                this.sort = proto_util.readUByte(msdata);
            }
        }
    }
}
