using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// One page of the player's flower log of one kind (type as asked in write_52_11), the page
    /// count, and how many flowers the player has got in all.
    /// </summary>
    public class FlowerLogMsg_52_11 : BaseProto
    {
        public byte type;
        public byte page;
        public byte totalPage;
        public uint flower;
        public List<PCustomDataType.PFlowerLog> list = new List<PCustomDataType.PFlowerLog>();

        public static int getCode()
        {
            return 13323;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            page = proto_util.readUByte(msdata);
            totalPage = proto_util.readUByte(msdata);
            flower = proto_util.readUInt(msdata);
            PCustomDataType.PFlowerLog.readLoop(msdata, list);
        }
    }
}
