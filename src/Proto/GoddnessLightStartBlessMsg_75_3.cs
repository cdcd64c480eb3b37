using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to starting the blessing: 0 when started, else an error code.
    /// </summary>
    public class GoddnessLightStartBlessMsg_75_3 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 19203;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
