using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The roles whose charm is doubled (the finalists cheered for).</summary>
    public class KingWarEncourageInfoMsg_65_17 : BaseProto
    {
        public List<ulong> list = new List<ulong>();

        public static int getCode()
        {
            // 65 * 256 + 17 = 16657.
            return 16657;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopULong(msdata, list);
        }
    }
}
