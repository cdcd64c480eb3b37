/*
 * Decodes a ranking page in order: page byte, page-count byte, ushort own rank, then a counted
 * list of PKwQualifyRank.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A page of the cross-server qualifying ranking and the player's own rank.</summary>
    public class KingWarCrossQualifyRankMsg_65_4 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public ushort myRank;
        public List<PKwQualifyRank> list = new List<PKwQualifyRank>();

        public static int getCode()
        {
            // 65 * 256 + 4 = 16644.
            return 16644;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            myRank = proto_util.readUShort(msdata);
            // Appends to the list created with the object, so a reused instance keeps its older
            // rows.
            PKwQualifyRank.readLoop(msdata, list);
        }
    }
}
