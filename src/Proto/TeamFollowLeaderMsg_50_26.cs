using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to following the leader: 0, or an error code.
    /// </summary>
    public class TeamFollowLeaderMsg_50_26 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12826;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
