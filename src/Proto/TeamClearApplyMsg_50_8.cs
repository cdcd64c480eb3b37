using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to clearing the applications: 0, or an error code.
    /// </summary>
    public class TeamClearApplyMsg_50_8 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 12808;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
