/*
 * Reads the room list with PMarryRoom.readLoop into a list created with the message. The code
 * 15622 is 61*256+6.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding rooms and their bookings.
    /// </summary>
    public class MarryRoomInfoMsg_61_6 : BaseProto
    {
        public List<PCustomDataType.PMarryRoom> list = new List<PCustomDataType.PMarryRoom>();

        public static int getCode()
        {
            return 15622;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMarryRoom.readLoop(msdata, list);
        }
    }
}
