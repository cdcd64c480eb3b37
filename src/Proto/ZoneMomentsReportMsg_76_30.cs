/*
 * Decodes a single ushort code, and read takes nothing else from the stream.
 */
using System.IO;

namespace Proto
{
    public class ZoneMomentsReportMsg_76_30 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 19486;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
