/*
 * Message classes for the 43 group. Each read method fills the public fields from a big-endian
 * byte stream in declaration order, using proto_util for plain values and the
 * PCustomDataType.PLevelType read and readLoop methods for nested records. getCode returns the
 * numeric message code for each class.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 43_1 境界信息
    /// </summary>
    public class LevelInfoMsg_43_1 : BaseProto
    {
        public ushort id;
        public List<PCustomDataType.PLevelType> typeInfo = new List<PCustomDataType.PLevelType>();

        public void read(MemoryStream msdata)
        {
            // The fields sit back to back with no tags. The id has to be read before the list,
            // because the list's framing starts right after these two bytes.
            id = proto_util.readUShort(msdata);
            // Each entry takes whatever bytes PLevelType.readLoop consumes. This class adds no
            // framing of its own around the list.
            PCustomDataType.PLevelType.readLoop(msdata, typeInfo);
        }

        public static int getCode()
        {
            // 11009 = 43 × 256 + 1. The other two codes in this group follow the same rule: 11010
            // is item 2 and 11011 is item 3.
            return 11009;
        }
    }

    /// <summary>
    /// 43_2 境界条件更新
    /// </summary>
    public class LevelInfoUpdateMsg_43_2 : BaseProto
    {
        public PCustomDataType.PLevelType typeInfo = new PCustomDataType.PLevelType();

        public void read(MemoryStream msdata)
        {
            // The whole body belongs to one nested record, so this message consumes exactly what
            // PLevelType.read reads.
            typeInfo.read(msdata);
        }

        public static int getCode()
        {
            return 11010;
        }
    }

    /// <summary>
    /// 43_3 领取境界奖励
    /// </summary>
    public class LevelGetRewardMsg_43_3 : BaseProto
    {
        public ushort code;
        public byte type;
        public byte state;

        public void read(MemoryStream msdata)
        {
            // The order is code, type, state, which makes 2 + 1 + 1 = 4 bytes in all.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 11011;
        }
    }

}
