using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to starting meditation: 0 when started, else an error code.
    /// </summary>
    public class MeditationStartMsg_83_2 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 21250;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
