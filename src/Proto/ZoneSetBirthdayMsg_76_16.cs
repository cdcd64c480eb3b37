/*
 * Decodes a single uint birthday, and read takes nothing else from the stream.
 */
using System.IO;

namespace Proto
{
    public class ZoneSetBirthdayMsg_76_16 : BaseProto
    {
        public uint birthday;

        public static int getCode()
        {
            return 19472;
        }

        public void read(MemoryStream msdata)
        {
            birthday = proto_util.readUInt(msdata);
        }
    }
}
