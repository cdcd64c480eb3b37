using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The team's map and level range changed, or an error code.
    /// </summary>
    public class TeamChangeMapMsg_50_11 : BaseProto
    {
        public ushort code;
        public uint mapId;
        public ushort minLvl;
        public ushort maxLvl;

        public static int getCode()
        {
            return 12811;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            mapId = proto_util.readUInt(msdata);
            minLvl = proto_util.readUShort(msdata);
            maxLvl = proto_util.readUShort(msdata);
        }
    }
}
