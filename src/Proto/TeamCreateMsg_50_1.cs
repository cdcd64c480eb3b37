using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to creating a team: the map it is for, or an error code.
    /// </summary>
    public class TeamCreateMsg_50_1 : BaseProto
    {
        public ushort code;
        public uint mapId;

        public static int getCode()
        {
            return 12801;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            mapId = proto_util.readUInt(msdata);
        }
    }
}
