/*
 * Decodes six values in fixed order: ushort code, byte grade, byte star, uint starExp, byte multi
 * and uint addExp. getCode reports the message code. Each method is routed to its static XLua
 * DelegateBridge when that bridge is non-null.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 探员星级突破
    /// </summary>
    public class MaidStarUpMsg_120_2 : BaseProto
    {
        public ushort code;
        public byte grade;
        public byte star;
        public uint starExp;
        /// <summary>
        /// A byte, so it can hold only 0 to 255.
        /// </summary>
        public byte multi;
        public uint addExp;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidStarUpMsg_120_2()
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
            // 0x7802 = 120 × 256 + 2.
            return 0x7802;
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
                // grade comes before star here, both as single bytes. The order and the widths
                // must match the stream exactly, or starExp and the fields after it are misread.
                this.code = proto_util.readUShort(msdata);
                this.grade = proto_util.readUByte(msdata);
                this.star = proto_util.readUByte(msdata);
                this.starExp = proto_util.readUInt(msdata);
                this.multi = proto_util.readUByte(msdata);
                this.addExp = proto_util.readUInt(msdata);
            }
        }
    }
}
