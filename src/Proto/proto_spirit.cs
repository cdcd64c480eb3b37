/*
 * Message classes for the 41 group. Each reads big-endian fields in declaration order through
 * proto_util and gives its code through getCode, which is 41 × 256 plus the item number, from
 * 10497 to 10499.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 41_1 元神信息
    /// </summary>
    public class SpiritInfoMsg_41_1 : BaseProto
    {
        public uint spiritId;

        public void read(MemoryStream msdata)
        {
            // The body is one unsigned four-byte id.
            spiritId = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 10497;
        }
    }

    /// <summary>
    /// 41_2 元神升级
    /// </summary>
    public class SpiritUpgradeMsg_41_2 : BaseProto
    {
        public ushort code;
        public uint spiritId;

        public void read(MemoryStream msdata)
        {
            // code comes before spiritId, which makes six bytes in all.
            code = proto_util.readUShort(msdata);
            spiritId = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 10498;
        }
    }

    /// <summary>
    /// 41_3 元神点
    /// </summary>
    public class SpiritSpiritPointMsg_41_3 : BaseProto
    {
        public uint spiritPoint;

        public void read(MemoryStream msdata)
        {
            // spiritPoint is read as four unsigned bytes, from 0 to 4294967295.
            spiritPoint = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 10499;
        }
    }

}
