/*
 * Decodes where the followed leader is. mapId is an unsigned int, then x and y are unsigned
 * shorts, so the coordinates stay between 0 and 65535.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Where the followed leader is: map and position.
    /// </summary>
    public class TeamFollowPosMsg_50_28 : BaseProto
    {
        public uint mapId;
        public ushort x;
        public ushort y;

        public static int getCode()
        {
            // 12828 is 50*256+28.
            return 12828;
        }

        public void read(MemoryStream msdata)
        {
            mapId = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }
    }
}
