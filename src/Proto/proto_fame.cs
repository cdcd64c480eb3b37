/*
 * Decodes the fame messages: the current fame total, the result of an upgrade request, and a level
 * update for one role. Each reads its fields in wire order, and getCode packs 84 and the
 * sub-number as 84*256+n; for example, 84_1 gives 21505.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 84_1 声望值
    /// </summary>
    public class FamePointMsg_84_1 : BaseProto
    {
        public uint point;

        public void read(MemoryStream msdata)
        {
            point = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 21505;
        }
    }

    /// <summary>
    /// 84_2 声望升级
    /// </summary>
    public class FameUpgradeMsg_84_2 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 21506;
        }
    }

    /// <summary>
    /// 84_3 声望等级更新
    /// </summary>
    public class FameUpdateLvlMsg_84_3 : BaseProto
    {
        public ulong id;
        public byte lvl;

        public void read(MemoryStream msdata)
        {
            // id is read as a ulong before the byte lvl, so each level update names the role it
            // applies to.
            id = proto_util.readULong(msdata);
            // lvl is a single byte, so the level it carries ranges from 0 to 255.
            lvl = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 21507;
        }
    }

}
