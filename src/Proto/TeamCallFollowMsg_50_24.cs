using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to calling the team to follow: the members who could not, or an error code.
    /// </summary>
    public class TeamCallFollowMsg_50_24 : BaseProto
    {
        public ushort code;
        public List<string> nameList = new List<string>();

        public static int getCode()
        {
            return 12824;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            proto_util.readLoopString(msdata, nameList);
        }
    }
}
