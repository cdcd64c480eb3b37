/*
 * Decodes a single uint city, and read takes nothing else from the stream.
 */
using System.IO;

namespace Proto
{
    public class ZoneSetCityMsg_76_14 : BaseProto
    {
        public uint city;

        public static int getCode()
        {
            return 19470;
        }

        public void read(MemoryStream msdata)
        {
            city = proto_util.readUInt(msdata);
        }
    }
}
