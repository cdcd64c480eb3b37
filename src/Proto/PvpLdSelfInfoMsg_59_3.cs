/*
 * Decodes the player's own melee standing. Position, score and kill count are fixed fields,
 * followed by the ids of goal rewards already taken, which are appended to rewardState.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's own melee standing and the goal rewards already taken.</summary>
    public class PvpLdSelfInfoMsg_59_3 : BaseProto
    {
        public ushort pos;
        public uint score;
        public uint kill;
        public List<ushort> rewardState = new List<ushort>();

        public static int getCode()
        {
            // 59 * 256 + 3 = 15107.
            return 15107;
        }

        public void read(MemoryStream msdata)
        {
            // pos is read as an unsigned short, so the position runs from 0 to 65535, while score
            // and kill are unsigned ints.
            pos = proto_util.readUShort(msdata);
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
            proto_util.readLoopUShort(msdata, rewardState);
        }
    }
}
