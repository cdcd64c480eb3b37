/*
 * Decodes a list of uint ids, then six scalars: id, gradeExp, grade, starExp, star and buyFlag.
 * getCode reports the message code. Unlike most of its siblings, the repeated part comes first, so
 * every scalar depends on readLoopUInt consuming exactly the list's bytes. Static XLua bridges can
 * replace each method.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 探员面板
    /// </summary>
    public class MaidInfoMsg_120_1 : BaseProto
    {
        /// <summary>
        /// Created by the initializer so readLoopUInt can fill it.
        /// </summary>
        public List<uint> ids = new List<uint>();
        public uint id;
        public uint gradeExp;
        public byte grade;
        public uint starExp;
        public byte star;
        public byte buyFlag;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MaidInfoMsg_120_1()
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
            // 0x7801 = 120 × 256 + 1.
            return 0x7801;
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
                // The list is read before any scalar, so id and the fields after it start where
                // the list ends.
                proto_util.readLoopUInt(msdata, this.ids);
                this.id = proto_util.readUInt(msdata);
                this.gradeExp = proto_util.readUInt(msdata);
                this.grade = proto_util.readUByte(msdata);
                this.starExp = proto_util.readUInt(msdata);
                this.star = proto_util.readUByte(msdata);
                // Last field, read as a single byte.
                this.buyFlag = proto_util.readUByte(msdata);
            }
        }
    }
}
