/*
 * Decodes one melee ranking page. Two single-byte header values come first, then the entries,
 * which PPvpLdRank.readLoop parses into rank.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A page of the melee ranking.</summary>
    public class PvpLdRankMsg_59_2 : BaseProto
    {
        public byte page;
        public byte sum;
        public List<PPvpLdRank> rank = new List<PPvpLdRank>();

        public static int getCode()
        {
            // 59 * 256 + 2 = 15106.
            return 15106;
        }

        public void read(MemoryStream msdata)
        {
            // page and sum come before the entries, so these reads must stay ahead of the loop or
            // every entry would be parsed from the wrong bytes.
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            PPvpLdRank.readLoop(msdata, rank);
        }
    }
}
