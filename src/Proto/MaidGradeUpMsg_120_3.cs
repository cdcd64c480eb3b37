/*
 * Decodes five values in fixed order: ushort code, byte grade, uint gradeExp, byte multi and uint
 * addBless. getCode reports the message code. Each method is replaced by its static XLua
 * DelegateBridge whenever that bridge is installed.
 */
namespace Proto{
    using XLua;
    using System.IO;

    /// <summary>
    /// 探员阶级突破
    /// </summary>
    public class MaidGradeUpMsg_120_3 : BaseProto
    {
        public ushort code;
        public byte grade;
        public uint gradeExp;
        /// <summary>
        /// A byte, so it can hold only 0 to 255.
        /// </summary>
        public byte multi;
        public uint addBless;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidGradeUpMsg_120_3()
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
            // 0x7803 = 120 × 256 + 3.
            return 0x7803;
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
                // Byte and uint reads alternate here. Each call must use the matching width, or
                // every later field is read from the wrong place.
                this.code = proto_util.readUShort(msdata);
                this.grade = proto_util.readUByte(msdata);
                this.gradeExp = proto_util.readUInt(msdata);
                this.multi = proto_util.readUByte(msdata);
                this.addBless = proto_util.readUInt(msdata);
            }
        }
    }
}
