/*
 * Message classes for the 81 group. Each read method pulls its fields from the stream in
 * declaration order through proto_util or PCustomDataType.PSoul. Each getCode returns 81 × 256
 * plus the item number, from 20737 for 81_1 up to 20751 for 81_15. Many of the replies carry only
 * a two-byte code and consume exactly two bytes. The info messages carry counts, a byte id or
 * lists instead, so their read methods are the ones whose order matters most.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 81_1 命魂信息 (repos 0 背包, 1..10 装备位)
    /// </summary>
    public class SoulInfoMsg_81_1 : BaseProto
    {
        public byte repos;
        public List<PCustomDataType.PSoul> list = new List<PCustomDataType.PSoul>();

        public void read(MemoryStream msdata)
        {
            // repos has to be read before the list, because the list's framing follows it
            // directly.
            repos = proto_util.readUByte(msdata);
            // The layout of each soul record is whatever PSoul.readLoop consumes. This class adds
            // no count or length of its own.
            PCustomDataType.PSoul.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 20737;
        }
    }

    /// <summary>
    /// 81_2 删除命魂
    /// </summary>
    public class SoulDeleteMsg_81_2 : BaseProto
    {
        public byte repos;
        public List<uint> list = new List<uint>();

        public void read(MemoryStream msdata)
        {
            repos = proto_util.readUByte(msdata);
            // The ids follow a two-byte count. A count of zero leaves list untouched and consumes
            // only those two bytes. Because entries are appended, reusing an instance keeps the
            // ids from an earlier read.
            proto_util.readLoopUInt(msdata, list);
        }

        public static int getCode()
        {
            return 20738;
        }
    }

    /// <summary>
    /// 81_3 移动命魂
    /// </summary>
    public class SoulMoveMsg_81_3 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // The whole body is one big-endian ushort. If fewer than two bytes remain, readBytes
            // throws EndOfStreamException and code keeps its previous value.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20739;
        }
    }

    /// <summary>
    /// 81_4 吞噬命魂
    /// </summary>
    public class SoulEateMsg_81_4 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // Same two-byte body as the move reply. Only getCode tells the two classes apart.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20740;
        }
    }

    /// <summary>
    /// 81_5 一键吞噬
    /// </summary>
    public class SoulOneKeyEateMsg_81_5 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // One ushort. Nothing here separates one-key results from single ones, so the message
            // code must decide which class reads the body.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20741;
        }
    }

    /// <summary>
    /// 81_6 猎魂
    /// </summary>
    public class SoulHuntMsg_81_6 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // The body is a two-byte code, so after this read the stream sits exactly two bytes
            // further on.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20742;
        }
    }

    /// <summary>
    /// 81_7 兑换命魂
    /// </summary>
    public class SoulExchangeMsg_81_7 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // One ushort code with nothing after it.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20743;
        }
    }

    /// <summary>
    /// 81_8 魂晶数量
    /// </summary>
    public class SoulCrystalInfoMsg_81_8 : BaseProto
    {
        public uint num;

        public void read(MemoryStream msdata)
        {
            // num is an unsigned four-byte value, so the full range from 0 to 4294967295 arrives
            // without a sign.
            num = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 20744;
        }
    }

    /// <summary>
    /// 81_9 命魂碎片数量
    /// </summary>
    public class SoulChipInfoMsg_81_9 : BaseProto
    {
        public uint num;

        public void read(MemoryStream msdata)
        {
            // Same four-byte unsigned layout as the crystal count. 20745 = 81 × 256 + 9.
            num = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 20745;
        }
    }

    /// <summary>
    /// 81_10 当前可猎的怪
    /// </summary>
    public class SoulMonsterMsg_81_10 : BaseProto
    {
        public byte id;

        public void read(MemoryStream msdata)
        {
            // id is a single byte, so it only ranges from 0 to 255.
            id = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 20746;
        }
    }

    /// <summary>
    /// 81_11 一键猎魂
    /// </summary>
    public class SoulOneKeyHuntMsg_81_11 : BaseProto
    {
        public ushort code;
        public uint soulId;
        public uint eatExp;

        public void read(MemoryStream msdata)
        {
            // The order is code, soulId, eatExp, which makes 2 + 4 + 4 = 10 bytes. Reading eatExp
            // before soulId would swap the two values, because both are uint.
            code = proto_util.readUShort(msdata);
            soulId = proto_util.readUInt(msdata);
            eatExp = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 20747;
        }
    }

    /// <summary>
    /// 81_12 捕获
    /// </summary>
    public class SoulCatchMsg_81_12 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // The body is a two-byte code.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20748;
        }
    }

    /// <summary>
    /// 81_13 捕获次数
    /// </summary>
    public class SoulCatchTimesMsg_81_13 : BaseProto
    {
        public ushort times;
        public ushort maxTimes;

        public void read(MemoryStream msdata)
        {
            // times comes before maxTimes. Both are ushort and nothing else marks them, so the
            // read order alone decides which is which.
            times = proto_util.readUShort(msdata);
            maxTimes = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20749;
        }
    }

    /// <summary>
    /// 81_14 合成命魂
    /// </summary>
    public class SoulCombineMsg_81_14 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            // One ushort code.
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 20750;
        }
    }

    /// <summary>
    /// 81_15 批量吞噬
    /// </summary>
    public class SoulBatchEatMsg_81_15 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            // 20751 = 81 × 256 + 15, the highest code in this group.
            return 20751;
        }
    }

}
