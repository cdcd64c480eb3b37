using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to starting the ritual: 0, or an error code.
    /// </summary>
    public class MarryStartWeddingRitualMsg_61_31 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15647;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
