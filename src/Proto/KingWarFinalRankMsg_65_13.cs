/*
 * Decodes a finals ranking page. page and pageSum are single bytes (0–255) and myRank is a ushort,
 * all read before the counted PKwFinalRank list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A page of the finals ranking and the player's own rank.</summary>
    public class KingWarFinalRankMsg_65_13 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public ushort myRank;
        public List<PKwFinalRank> list = new List<PKwFinalRank>();

        public static int getCode()
        {
            // 65 * 256 + 13 = 16653.
            return 16653;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            myRank = proto_util.readUShort(msdata);
            // The list is created with the object, so the rows of a reused instance add to what it
            // already holds.
            PKwFinalRank.readLoop(msdata, list);
        }
    }
}
