using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 62_1 开始采集: the result, what is gathered (CollectType) and its id on the map.
    /// </summary>
    public class CollectStartMsg_62_1 : BaseProto
    {
        public ushort code;
        public byte type;
        public uint id;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 15873;
        }
    }

    /// <summary>
    /// 62_2 采集完成: the result, what was gathered (kind, id on the map, trap row) and what it
    /// gave: goods into the bag and other gains (id and count).
    /// </summary>
    public class CollectEndMsg_62_2 : BaseProto
    {
        public ushort code;
        public byte type;
        public uint id;
        public uint elemId;
        public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();
        public List<PCustomDataType.PGoodsSimple> other = new List<PCustomDataType.PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            elemId = proto_util.readUInt(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, goods);
            PCustomDataType.PGoodsSimple.readLoop(msdata, other);
        }

        public static int getCode()
        {
            return 15874;
        }
    }

    /// <summary>
    /// 62_3 中断采集: the gathering stopped; it carries no fields that the client reads.
    /// </summary>
    public class CollectQuitMsg_62_3 : BaseProto
    {
        public void read(MemoryStream msdata)
        {
        }

        public static int getCode()
        {
            return 15875;
        }
    }
}
