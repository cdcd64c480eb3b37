using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The couple who invited the player to their wedding.
    /// </summary>
    public class MarryInviteTipsMsg_61_38 : BaseProto
    {
        public string aName = string.Empty;
        public string bName = string.Empty;

        public static int getCode()
        {
            return 15654;
        }

        public void read(MemoryStream msdata)
        {
            aName = proto_util.readString(msdata);
            bName = proto_util.readString(msdata);
        }
    }
}
