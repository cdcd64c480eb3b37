/*
 * Decodes a like reply made of a ushort code and then the hot and giftNum counters as uints, read
 * in that order.
 */
using System.IO;

namespace Proto
{
    public class ZoneLikeMsg_76_5 : BaseProto
    {
        public ushort code;
        public uint hot;
        public uint giftNum;

        public static int getCode()
        {
            return 19461;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            hot = proto_util.readUInt(msdata);
            giftNum = proto_util.readUInt(msdata);
        }
    }
}
