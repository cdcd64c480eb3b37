/*
 * Decodes a ushort code followed by a uint num, and the read order must match the sender's layout.
 */
using System.IO;

namespace Proto
{
    public class ZonePlaceGiftMsg_76_7 : BaseProto
    {
        public ushort code;
        public uint num;

        public static int getCode()
        {
            return 19463;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            num = proto_util.readUInt(msdata);
        }
    }
}
