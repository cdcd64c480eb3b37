using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to urging the leader (name, when someone urged), or an error code.
    /// </summary>
    public class TeamUrgeMsg_50_21 : BaseProto
    {
        public ushort code;
        public string name = string.Empty;

        public static int getCode()
        {
            return 12821;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
        }
    }
}
