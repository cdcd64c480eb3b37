using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to following a role: the role, or an error code.
    /// </summary>
    public class ZoneFollowMsg_76_32 : BaseProto
    {
        public ushort code;
        public ulong roleId;

        public static int getCode()
        {
            return 19488;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }
}
