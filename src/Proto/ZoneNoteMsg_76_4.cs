/*
 * Decodes a ushort code followed by the info string, in that order.
 */
using System.IO;

namespace Proto
{
    public class ZoneNoteMsg_76_4 : BaseProto
    {
        public ushort code;
        public string info;

        /// <summary>
        /// info starts as an empty string, not null, in case read is never called.
        /// </summary>
        public ZoneNoteMsg_76_4()
        {
            info = string.Empty;
        }

        public static int getCode()
        {
            return 19460;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            info = proto_util.readString(msdata);
        }
    }
}
