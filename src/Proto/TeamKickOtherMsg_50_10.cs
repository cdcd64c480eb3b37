using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to kicking a member: 0, or an error code.
    /// </summary>
    public class TeamKickOtherMsg_50_10 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12810;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
