/*
 * Decodes a message whose body is only a ushort code, and reports the message code. Each method
 * defers to its static XLua hotfix bridge when that bridge is set.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 聊天气泡孔
    /// </summary>
    public class MaidOpenMsg_120_6 : BaseProto
    {
        public ushort code;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidOpenMsg_120_6()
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
            // 0x7806 = 120 × 256 + 6.
            return 0x7806;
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
                // Only one value is read, so read consumes just this field from the stream.
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
}
