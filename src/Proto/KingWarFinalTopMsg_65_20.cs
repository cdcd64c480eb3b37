/*
 * Decodes module 65, action 20: a counted list of PKwRankRole. read does not check the number of
 * entries.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The finals' top three.</summary>
    public class KingWarFinalTopMsg_65_20 : BaseProto
    {
        public List<PKwRankRole> list = new List<PKwRankRole>();

        public static int getCode()
        {
            // 65 * 256 + 20 = 16660.
            return 16660;
        }

        public void read(MemoryStream msdata)
        {
            PKwRankRole.readLoop(msdata, list);
        }
    }
}
