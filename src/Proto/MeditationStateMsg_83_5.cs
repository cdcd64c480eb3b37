using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Whether the player is meditating (1) or not.
    /// </summary>
    public class MeditationStateMsg_83_5 : BaseProto
    {
        public byte state;

        public static int getCode()
        {
            return 21253;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
