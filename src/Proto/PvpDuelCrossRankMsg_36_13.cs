/*
 * Decodes one page of a ranking: page and pageSum as bytes, myRank as a uint, then the entries
 * through PCrossPvpDuelRank.readLoop. Because pageSum is a byte, it cannot exceed 255.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A page of the cross-server duel ranking and the player's own rank.</summary>
    public class PvpDuelCrossRankMsg_36_13 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public uint myRank;
        public List<PCrossPvpDuelRank> list = new List<PCrossPvpDuelRank>();

        public static int getCode()
        {
            // 36 * 256 + 13 = 9229.
            return 9229;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            myRank = proto_util.readUInt(msdata);
            PCrossPvpDuelRank.readLoop(msdata, list);
        }
    }
}
