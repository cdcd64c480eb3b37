/*
 * Decodes a ushort cd followed by a pictureNum byte, and read takes nothing from the stream after
 * them.
 */
using System.IO;

namespace Proto
{
    public class ZoneMomentsInfoMsg_76_20 : BaseProto
    {
        public ushort cd;
        public byte pictureNum;

        public static int getCode()
        {
            return 19476;
        }

        public void read(MemoryStream msdata)
        {
            cd = proto_util.readUShort(msdata);
            pictureNum = proto_util.readUByte(msdata);
        }
    }
}
