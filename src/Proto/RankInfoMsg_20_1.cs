using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// One page of a ranking: which ranking (type), the page and page count, the player's own
    /// place (0 when not ranked), then the rows.
    /// </summary>
    public class RankInfoMsg_20_1 : BaseProto
    {
        public ushort type;
        public ushort page;
        public ushort pageSum;
        public ushort pos;
        public List<PCustomDataType.PRank> info;

        public RankInfoMsg_20_1()
        {
            info = new List<PCustomDataType.PRank>();
        }

        public static int getCode()
        {
            return 5121;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUShort(msdata);
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            pos = proto_util.readUShort(msdata);
            PCustomDataType.PRank.readLoop(msdata, info);
        }
    }
}
