using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The relationship quest chain: the stage the player is at (0 for none) and its state (1 done).
    /// </summary>
    public class GiftTaskRingInfoMsg_29_72 : BaseProto
    {
        public byte id;
        public byte state;

        public static int getCode()
        {
            return 7496;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }
    }
}
