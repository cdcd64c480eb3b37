/*
 * Decodes a ushort code, a byte type, a uint hurt and then a list of PGuildSlayElem entries into
 * map, and reports the message code. read takes the scalars first, so the list starts right after
 * hurt. Static XLua bridges, shared by every instance, can replace any of the three methods.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 讨伐战攻击怪物
    /// </summary>
    public class SlayAttackMsg_121_2 : BaseProto
    {
        public ushort code;
        public byte type;
        public uint hurt;
        /// <summary>
        /// Despite its name this is a List, filled in stream order by readLoop.
        /// </summary>
        public List<PCustomDataType.PGuildSlayElem> map = new List<PCustomDataType.PGuildSlayElem>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SlayAttackMsg_121_2()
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
            // 0x7902 = 121 × 256 + 2, the numbers that end the class name.
            return 0x7902;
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
                // The widths here are ushort, byte and uint in that order. Any change would shift
                // the list onto the wrong bytes.
                this.code = proto_util.readUShort(msdata);
                this.type = proto_util.readUByte(msdata);
                this.hurt = proto_util.readUInt(msdata);
                PCustomDataType.PGuildSlayElem.readLoop(msdata, this.map);
            }
        }
    }
}
