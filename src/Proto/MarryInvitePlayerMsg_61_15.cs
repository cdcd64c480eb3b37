using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to inviting a guest: 0, or an error code.
    /// </summary>
    public class MarryInvitePlayerMsg_61_15 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15631;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
