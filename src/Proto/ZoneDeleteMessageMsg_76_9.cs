using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to deleting a zone message: the message gone, or an error code.
    /// </summary>
    public class ZoneDeleteMessageMsg_76_9 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 19465;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
