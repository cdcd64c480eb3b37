/*
 * Decodes a single sex byte, and read takes nothing else from the stream.
 */
using System.IO;

namespace Proto
{
    public class ZoneSetSexMsg_76_13 : BaseProto
    {
        public byte sex;

        public static int getCode()
        {
            return 19469;
        }

        public void read(MemoryStream msdata)
        {
            sex = proto_util.readUByte(msdata);
        }
    }
}
