/*
 * Decodes the duel panel: score and myRank as uints, fightRank through readInt, then the rank list
 * through PPvpDuelRank.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's duel panel: score, rank, fight rank and the top list.</summary>
    public class PvpDuelPanelInfoMsg_36_1 : BaseProto
    {
        public uint score;
        public uint myRank;
        /// <summary>
        /// fightRank is the only signed field here, read with readInt, so it can hold negative
        /// values that myRank cannot.
        /// </summary>
        public int fightRank;
        public List<PPvpDuelRank> list = new List<PPvpDuelRank>();

        public static int getCode()
        {
            // 36 * 256 + 1 = 9217.
            return 9217;
        }

        public void read(MemoryStream msdata)
        {
            score = proto_util.readUInt(msdata);
            myRank = proto_util.readUInt(msdata);
            fightRank = proto_util.readInt(msdata);
            PPvpDuelRank.readLoop(msdata, list);
        }
    }
}
