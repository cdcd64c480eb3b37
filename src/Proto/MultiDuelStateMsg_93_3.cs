using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The duel's state (0 closed, 1 open) and the seconds it keeps it.</summary>
    public class MultiDuelStateMsg_93_3 : BaseProto
    {
        public byte state;
        public uint time;

        public static int getCode()
        {
            // 93 * 256 + 3 = 23811.
            return 23811;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
        }
    }
}
