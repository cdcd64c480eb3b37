using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to stopping meditation: 0 when stopped, else an error code.
    /// </summary>
    public class MeditationStopMsg_83_3 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 21251;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
