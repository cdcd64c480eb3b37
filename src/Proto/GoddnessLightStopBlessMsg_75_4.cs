using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to stopping the blessing: 0 when stopped, else an error code.
    /// </summary>
    public class GoddnessLightStopBlessMsg_75_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 19204;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
