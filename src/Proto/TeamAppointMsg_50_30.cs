using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to making a member leader: the new leader, or an error code.
    /// </summary>
    public class TeamAppointMsg_50_30 : BaseProto
    {
        public ushort code;
        public ulong newLeader;

        public static int getCode()
        {
            return 12830;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            newLeader = proto_util.readULong(msdata);
        }
    }
}
