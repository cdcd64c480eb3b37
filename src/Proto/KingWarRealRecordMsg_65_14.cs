/*
 * Decodes module 65, action 14: a whole counted list of PKwFinalRank, as opposed to the single-row
 * update sent as action 15.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The finals fight's live ranking.</summary>
    public class KingWarRealRecordMsg_65_14 : BaseProto
    {
        public List<PKwFinalRank> list = new List<PKwFinalRank>();

        public static int getCode()
        {
            // 65 * 256 + 14 = 16654.
            return 16654;
        }

        public void read(MemoryStream msdata)
        {
            PKwFinalRank.readLoop(msdata, list);
        }
    }
}
