using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to calling off the following: 0, or an error code.
    /// </summary>
    public class TeamCallOffFollowMsg_50_25 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12825;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
