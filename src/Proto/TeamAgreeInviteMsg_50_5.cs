using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to accepting an invitation: 0, or an error code.
    /// </summary>
    public class TeamAgreeInviteMsg_50_5 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12805;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
