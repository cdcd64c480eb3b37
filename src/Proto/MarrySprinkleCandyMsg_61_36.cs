using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to sprinkling candy: 0, or an error code.
    /// </summary>
    public class MarrySprinkleCandyMsg_61_36 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15652;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
