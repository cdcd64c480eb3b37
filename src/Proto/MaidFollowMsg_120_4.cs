/*
 * Decodes a ushort code followed by a uint id, and exposes the message code. Each method gives way
 * to its static XLua hotfix bridge when that bridge is non-null.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 切换当前探员
    /// </summary>
    public class MaidFollowMsg_120_4 : BaseProto
    {
        public ushort code;
        public uint id;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidFollowMsg_120_4()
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
            // 0x7804 = 120 × 256 + 4.
            return 0x7804;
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
                // code is read before id because the stream is consumed in order; reversing these
                // lines would misread both.
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
}
