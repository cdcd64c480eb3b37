using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to raising the guest limit: the new limit, or an error code.
    /// </summary>
    public class MarryIncInviteLimitMsg_61_14 : BaseProto
    {
        public ushort code;
        public byte inviteLimit;

        public static int getCode()
        {
            return 15630;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            inviteLimit = proto_util.readUByte(msdata);
        }
    }
}
