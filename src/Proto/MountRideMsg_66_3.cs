using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to riding a mount: the mount ridden, its grade and the one ridden before, or an error code.
    /// </summary>
    public class MountRideMsg_66_3 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte grade;
        public uint oldId;

        public static int getCode()
        {
            return 16899;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            oldId = proto_util.readUInt(msdata);
        }
    }
}
