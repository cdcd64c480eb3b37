using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to taking a stage's reward: 0, or an error code.
    /// </summary>
    public class GiftGetTaskRingMsg_29_71 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 7495;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
