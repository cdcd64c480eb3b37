using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The player left the team, and why (eTeamStateReason).
    /// </summary>
    public class TeamQuitMsg_50_3 : BaseProto
    {
        public byte reason;

        public static int getCode()
        {
            return 12803;
        }

        public void read(MemoryStream msdata)
        {
            reason = proto_util.readUByte(msdata);
        }
    }
}
