using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The player's love state and partner, and whether the partner is online (1).
    /// </summary>
    public class MarryOnlineStatusMsg_61_21 : BaseProto
    {
        public byte loveState;
        public ulong loveId;
        public string loveName = string.Empty;
        public byte status;

        public static int getCode()
        {
            return 15637;
        }

        public void read(MemoryStream msdata)
        {
            loveState = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
            status = proto_util.readUByte(msdata);
        }
    }
}
