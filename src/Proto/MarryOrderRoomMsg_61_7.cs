using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to booking a wedding room: 0, or an error code.
    /// </summary>
    public class MarryOrderRoomMsg_61_7 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15623;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
