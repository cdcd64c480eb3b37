/*
 * Decodes module 65, action 12: two uints, score followed by kill. Swapping the two read calls
 * would swap the values.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's finals totals.</summary>
    public class KingWarFinalInfoMsg_65_12 : BaseProto
    {
        public uint score;
        public uint kill;

        public static int getCode()
        {
            // 65 * 256 + 12 = 16652.
            return 16652;
        }

        public void read(MemoryStream msdata)
        {
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
        }
    }
}
