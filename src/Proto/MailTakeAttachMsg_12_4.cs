/*
 * Decodes a ushort code followed by a uint mailId, and reports the message code. Each method gives
 * way to its static XLua hotfix bridge whenever that bridge is non-null.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 领取附件
    /// </summary>
    public class MailTakeAttachMsg_12_4 : BaseProto
    {
        public ushort code;
        public uint mailId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MailTakeAttachMsg_12_4()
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
            // 0xc04 = 12 × 256 + 4.
            return 0xc04;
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
                // code is read before mailId because the stream is consumed in order; reversing
                // them would misread both.
                this.code = proto_util.readUShort(msdata);
                this.mailId = proto_util.readUInt(msdata);
            }
        }
    }
}
