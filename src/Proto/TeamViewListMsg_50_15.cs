/*
 * Decodes the teams open to join as PTeamSnapshot entries filled into list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The teams open to join.
    /// </summary>
    public class TeamViewListMsg_50_15 : BaseProto
    {
        public List<PCustomDataType.PTeamSnapshot> list = new List<PCustomDataType.PTeamSnapshot>();

        public static int getCode()
        {
            // 12815 is 50*256+15.
            return 12815;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PTeamSnapshot.readLoop(msdata, list);
        }
    }
}
