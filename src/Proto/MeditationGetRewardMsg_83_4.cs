using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The meditation reward taken: the exp and spirit got, or an error code.
    /// </summary>
    public class MeditationGetRewardMsg_83_4 : BaseProto
    {
        public ushort code;
        public uint exp;
        public uint spirit;

        public static int getCode()
        {
            return 21252;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
            spirit = proto_util.readUInt(msdata);
        }
    }
}
