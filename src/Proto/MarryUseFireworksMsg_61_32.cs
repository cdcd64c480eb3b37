using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to setting off fireworks: 0, or an error code.
    /// </summary>
    public class MarryUseFireworksMsg_61_32 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15648;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
