using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to a prayer: the gifts got, or an error code.
    /// </summary>
    public class MarryPrayMsg_61_10 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();

        public static int getCode()
        {
            return 15626;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, list);
        }
    }
}
