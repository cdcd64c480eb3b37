/*
 * Message classes for the 42 group. 42_1 reads two counted lists, one after the other. 42_2 and
 * 42_3 each read a ushort code followed by a uint title id. getCode gives 42 × 256 plus the item
 * number.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 42_1 称号列表: 拥有的称号, 限时称号的剩余秒数 (key 称号, val 秒)
    /// </summary>
    public class TitleInfoMsg_42_1 : BaseProto
    {
        public List<uint> titleList = new List<uint>();
        public List<PCustomDataType.PKeyValue> timeInfo = new List<PCustomDataType.PKeyValue>();

        public void read(MemoryStream msdata)
        {
            // titleList is read in full before timeInfo starts, so its count fixes where the
            // key-value entries begin. With 2 ids they begin at byte 2 + 2 × 4 = 10.
            proto_util.readLoopUInt(msdata, titleList);
            // Entries come from PKeyValue.readLoop, so that type decides how many bytes each pair
            // takes.
            PCustomDataType.PKeyValue.readLoop(msdata, timeInfo);
        }

        public static int getCode()
        {
            return 10753;
        }
    }

    /// <summary>
    /// 42_2 佩戴称号
    /// </summary>
    public class TitlePutOnMsg_42_2 : BaseProto
    {
        public ushort code;
        public uint titleId;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The layout is the same six bytes as the put-off reply; only the message code
            // differs.
            titleId = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 10754;
        }
    }

    /// <summary>
    /// 42_3 卸下称号
    /// </summary>
    public class TitlePutOffMsg_42_3 : BaseProto
    {
        public ushort code;
        public uint titleId;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            titleId = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 10755;
        }
    }

}
