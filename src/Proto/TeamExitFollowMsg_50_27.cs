using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to leaving the following: 0, or an error code.
    /// </summary>
    public class TeamExitFollowMsg_50_27 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12827;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
