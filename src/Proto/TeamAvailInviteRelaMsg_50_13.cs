using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The friends and guild members who can be invited.
    /// </summary>
    public class TeamAvailInviteRelaMsg_50_13 : BaseProto
    {
        public List<ulong> idList = new List<ulong>();

        public static int getCode()
        {
            return 12813;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopULong(msdata, idList);
        }
    }
}
