using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The wedding party ranking activities open now.
    /// </summary>
    public class MarryPartyRankActiveIdsMsg_61_44 : BaseProto
    {
        public List<uint> list = new List<uint>();

        public static int getCode()
        {
            return 15660;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, list);
        }
    }
}
