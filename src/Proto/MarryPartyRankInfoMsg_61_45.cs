/*
 * Reads the activity list with PMarryPartyActivity.readLoop. The code 15661 is 61*256+45.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding party ranking activities and their rewards.
    /// </summary>
    public class MarryPartyRankInfoMsg_61_45 : BaseProto
    {
        public List<PCustomDataType.PMarryPartyActivity> list = new List<PCustomDataType.PMarryPartyActivity>();

        public static int getCode()
        {
            return 15661;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMarryPartyActivity.readLoop(msdata, list);
        }
    }
}
