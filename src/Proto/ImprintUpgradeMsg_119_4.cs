/*
 * Decodes four values in fixed order: a ushort code, a uint fsId, a byte pos and a ushort lvl.
 * getCode reports the message code. Each of the three methods defers to its own static XLua
 * DelegateBridge when one is present.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 铭刻升级
    /// </summary>
    public class ImprintUpgradeMsg_119_4 : BaseProto
    {
        public ushort code;
        public uint fsId;
        public byte pos;
        /// <summary>
        /// This is a ushort read with readUShort, unlike fsId, which is read as a uint.
        /// </summary>
        public ushort lvl;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintUpgradeMsg_119_4()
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
            // 0x7704 = 119 × 256 + 4.
            return 0x7704;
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
                // The order here must match the stream. With mixed widths, any swap would misalign
                // everything after it.
                this.code = proto_util.readUShort(msdata);
                this.fsId = proto_util.readUInt(msdata);
                this.pos = proto_util.readUByte(msdata);
                this.lvl = proto_util.readUShort(msdata);
            }
        }
    }
}
