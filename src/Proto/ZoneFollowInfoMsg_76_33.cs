using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// One page of the roles the player follows, and the page count.
    /// </summary>
    public class ZoneFollowInfoMsg_76_33 : BaseProto
    {
        public ushort page;
        public ushort pageSum;
        public List<PCustomDataType.PZoneMomentFollow> list = new List<PCustomDataType.PZoneMomentFollow>();

        public static int getCode()
        {
            return 19489;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMomentFollow.readLoop(msdata, list);
        }
    }
}
