using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The player's booked room: which, the seconds until it, and whether it is booked (1).
    /// </summary>
    public class MarryMyBookRoomMsg_61_8 : BaseProto
    {
        public ushort roomId;
        public uint countdown;
        public byte isOrder;

        public static int getCode()
        {
            return 15624;
        }

        public void read(MemoryStream msdata)
        {
            roomId = proto_util.readUShort(msdata);
            countdown = proto_util.readUInt(msdata);
            isOrder = proto_util.readUByte(msdata);
        }
    }
}
