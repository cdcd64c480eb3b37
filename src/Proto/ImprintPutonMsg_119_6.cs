/*
 * Decodes a message carrying code, fsId, a one-byte pos and id, followed by a list of PImprint
 * entries. read takes these strictly in that order, so the list is decoded only after all four
 * scalars. Static XLua bridges, shared by every instance, can replace the constructor, getCode or
 * read.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 佩戴铭刻
    /// </summary>
    public class ImprintPutonMsg_119_6 : BaseProto
    {
        public ushort code;
        public uint fsId;
        /// <summary>
        /// A byte, so it can hold only 0 to 255.
        /// </summary>
        public byte pos;
        public uint id;
        public List<PCustomDataType.PImprint> imprint = new List<PCustomDataType.PImprint>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintPutonMsg_119_6()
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
            // 0x7706 = 119 × 256 + 6.
            return 0x7706;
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
                // Wire order is code, fsId, pos, id and then the list. pos is read with readUByte,
                // so treating it as wider would misplace id and every entry after it.
                this.code = proto_util.readUShort(msdata);
                this.fsId = proto_util.readUInt(msdata);
                this.pos = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
                PCustomDataType.PImprint.readLoop(msdata, this.imprint);
            }
        }
    }
}
