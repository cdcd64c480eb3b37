/*
 * Decodes a single uint from the incoming stream into num. read takes nothing else, so any bytes
 * after it are left for the caller.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The cross coins held now.</summary>
    public class MultiDuelCrossCoinMsg_93_2 : BaseProto
    {
        public uint num;

        public static int getCode()
        {
            // 93 * 256 + 2 = 23810.
            return 23810;
        }

        public void read(MemoryStream msdata)
        {
            num = proto_util.readUInt(msdata);
        }
    }
}
