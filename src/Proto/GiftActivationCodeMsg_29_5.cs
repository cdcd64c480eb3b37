using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>
    /// The answer to an activation code: 0 and the goods it gave, or an error code.
    /// </summary>
    public class GiftActivationCodeMsg_29_5 : BaseProto
    {
        public ushort code;
        public List<PGoodsSimple> goods = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 7429;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PGoodsSimple.readLoop(msdata, goods);
        }
    }
}
