using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Meditation info: seconds meditated so far (12 h at most), and the exp and spirit they have earned.
    /// </summary>
    public class MeditationInfoMsg_83_1 : BaseProto
    {
        public uint time;
        public uint exp;
        public uint spirit;

        public static int getCode()
        {
            return 21249;
        }

        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            exp = proto_util.readUInt(msdata);
            spirit = proto_util.readUInt(msdata);
        }
    }
}
