using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A role turned the player's invitation down.
    /// </summary>
    public class TeamRejectInviteMsg_50_22 : BaseProto
    {
        public string name = string.Empty;

        public static int getCode()
        {
            return 12822;
        }

        public void read(MemoryStream msdata)
        {
            name = proto_util.readString(msdata);
        }
    }
}
