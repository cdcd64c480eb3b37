/*
 * Holds one unsigned value decoded from an incoming message and exposes the message code. A
 * non-null static XLua bridge replaces the constructor, getCode or read body with hotfix code.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 铭刻共有数量
    /// </summary>
    public class ImprintChipMsg_119_2 : BaseProto
    {
        /// <summary>
        /// Stays 0 from default initialization until read assigns it.
        /// </summary>
        public uint val;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintChipMsg_119_2()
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
            // 0x7702 equals 119 × 256 + 2, matching the numbers at the end of the class name.
            return 0x7702;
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
                // The value is decoded from the stream's current position, and the read moves that
                // position forward.
                this.val = proto_util.readUInt(msdata);
            }
        }
    }
}
