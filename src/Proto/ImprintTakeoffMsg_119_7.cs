/*
 * Decodes code, fsId and a one-byte pos, then a list of PImprint entries. The layout matches
 * ImprintPutonMsg_119_6 without its id field, so the two read methods are not interchangeable.
 * Each method hands off to its static XLua bridge whenever that bridge is set.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 卸下铭刻
    /// </summary>
    public class ImprintTakeoffMsg_119_7 : BaseProto
    {
        public ushort code;
        public uint fsId;
        public byte pos;
        /// <summary>
        /// Initialized here so readLoop receives a live list.
        /// </summary>
        public List<PCustomDataType.PImprint> imprint = new List<PCustomDataType.PImprint>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintTakeoffMsg_119_7()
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
            // 0x7707 = 119 × 256 + 7.
            return 0x7707;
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
                // Fields are consumed in declaration order. Unlike the puton message, no id is
                // read between pos and the list.
                this.code = proto_util.readUShort(msdata);
                this.fsId = proto_util.readUInt(msdata);
                this.pos = proto_util.readUByte(msdata);
                // The entries start right where the single pos byte ends.
                PCustomDataType.PImprint.readLoop(msdata, this.imprint);
            }
        }
    }
}
