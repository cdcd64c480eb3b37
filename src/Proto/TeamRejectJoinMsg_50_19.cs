using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The leader turned the player's application down.
    /// </summary>
    public class TeamRejectJoinMsg_50_19 : BaseProto
    {
        public string leaderName = string.Empty;

        public static int getCode()
        {
            return 12819;
        }

        public void read(MemoryStream msdata)
        {
            leaderName = proto_util.readString(msdata);
        }
    }
}
