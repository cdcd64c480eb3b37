/*
 * Decodes a reply carrying a ushort code followed by a ulong roleId, and the read order must match
 * the sender's field order.
 */
using System.IO;

namespace Proto
{
    public class LoveAnwserRequestMsg_77_3 : BaseProto
    {
        public ushort code;
        public ulong roleId;

        public static int getCode()
        {
            return 19715;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }
}
