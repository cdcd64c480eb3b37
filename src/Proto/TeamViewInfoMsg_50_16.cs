using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Another team's info and its exp bonus, or an error code.
    /// </summary>
    public class TeamViewInfoMsg_50_16 : BaseProto
    {
        public ushort code;
        public PCustomDataType.PTeam info = new PCustomDataType.PTeam();
        public uint expAddRate;

        public static int getCode()
        {
            return 12816;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            info.read(msdata);
            expAddRate = proto_util.readUInt(msdata);
        }
    }
}
