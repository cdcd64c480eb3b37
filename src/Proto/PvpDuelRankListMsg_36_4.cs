/*
 * Decodes the duel ranking: read passes the stream and the list, created at construction, to
 * PPvpDuelRank.readLoop, the same reader PvpDuelPanelInfoMsg_36_1 uses for its list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The duel ranking.</summary>
    public class PvpDuelRankListMsg_36_4 : BaseProto
    {
        public List<PPvpDuelRank> list = new List<PPvpDuelRank>();

        public static int getCode()
        {
            // 36 * 256 + 4 = 9220.
            return 9220;
        }

        public void read(MemoryStream msdata)
        {
            PPvpDuelRank.readLoop(msdata, list);
        }
    }
}
