/*
 * Decodes module 65, action 19: a counted list of PKwRankRole read into serverRoles, which always
 * exists before read.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The finals' result: the server's placed finalists.</summary>
    public class KingWarFinalResultMsg_65_19 : BaseProto
    {
        public List<PKwRankRole> serverRoles = new List<PKwRankRole>();

        public static int getCode()
        {
            // 65 * 256 + 19 = 16659.
            return 16659;
        }

        public void read(MemoryStream msdata)
        {
            PKwRankRole.readLoop(msdata, serverRoles);
        }
    }
}
