using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The gold the wedding party gives: every interval seconds the base gold, raised by rate (percent).
    /// </summary>
    public class MarryPartyGoldInfoMsg_61_48 : BaseProto
    {
        public uint interval;
        public uint baseGold;
        public uint rate;

        public static int getCode()
        {
            return 15664;
        }

        public void read(MemoryStream msdata)
        {
            interval = proto_util.readUInt(msdata);
            baseGold = proto_util.readUInt(msdata);
            rate = proto_util.readUInt(msdata);
        }
    }
}
