using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to applying to a team: 0, or an error code.
    /// </summary>
    public class TeamApplyMsg_50_6 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12806;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
