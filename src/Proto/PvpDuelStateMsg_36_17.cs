using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The duel's open state, pushed by the server: 1 open, 0 closed.</summary>
    public class PvpDuelStateMsg_36_17 : BaseProto
    {
        public byte state;

        public static int getCode()
        {
            // 36 * 256 + 17 = 9233.
            return 9233;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
