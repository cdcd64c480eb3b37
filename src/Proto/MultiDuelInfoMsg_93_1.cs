using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The cross team duel's panel: fights left today and the cross coins held.</summary>
    public class MultiDuelInfoMsg_93_1 : BaseProto
    {
        public byte times;
        public uint crossCoin;

        public static int getCode()
        {
            // 93 * 256 + 1 = 23809.
            return 23809;
        }

        public void read(MemoryStream msdata)
        {
            times = proto_util.readUByte(msdata);
            crossCoin = proto_util.readUInt(msdata);
        }
    }
}
