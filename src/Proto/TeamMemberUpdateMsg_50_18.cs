using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A member changed: type 1 map id, 2 level, 3 name, with the new value as text.
    /// </summary>
    public class TeamMemberUpdateMsg_50_18 : BaseProto
    {
        public ulong roleId;
        public byte type;
        public string value = string.Empty;

        public static int getCode()
        {
            return 12818;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            type = proto_util.readUByte(msdata);
            value = proto_util.readString(msdata);
        }
    }
}
