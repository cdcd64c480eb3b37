using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to a proposal: 0 when sent, else an error code.
    /// </summary>
    public class MarryProposeMsg_61_1 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 15617;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
