using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// How many guests the player invited and may invite.
    /// </summary>
    public class MarryInviteLimitInfoMsg_61_13 : BaseProto
    {
        public byte inviteNum;
        public byte inviteLimit;

        public static int getCode()
        {
            return 15629;
        }

        public void read(MemoryStream msdata)
        {
            inviteNum = proto_util.readUByte(msdata);
            inviteLimit = proto_util.readUByte(msdata);
        }
    }
}
