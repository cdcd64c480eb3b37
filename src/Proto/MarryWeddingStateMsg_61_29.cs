using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding being held: its state (1 ready, 2 start, 3 going on, 4 over), the couple, its map, seconds left, its number, the room kind and theme, and whether the player is invited.
    /// </summary>
    public class MarryWeddingStateMsg_61_29 : BaseProto
    {
        public byte state;
        public ulong aId;
        public string aName = string.Empty;
        public byte aJob;
        public ulong bId;
        public string bName = string.Empty;
        public byte bJob;
        public uint mapId;
        public uint countdown;
        public uint marrySeq;
        public byte type;
        public byte theme;
        public bool haveInvited;

        public static int getCode()
        {
            return 15645;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            aId = proto_util.readULong(msdata);
            aName = proto_util.readString(msdata);
            aJob = proto_util.readUByte(msdata);
            bId = proto_util.readULong(msdata);
            bName = proto_util.readString(msdata);
            bJob = proto_util.readUByte(msdata);
            mapId = proto_util.readUInt(msdata);
            countdown = proto_util.readUInt(msdata);
            marrySeq = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            theme = proto_util.readUByte(msdata);
            haveInvited = proto_util.readBool(msdata);
        }
    }
}
