using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to forwarding a post: the new post, or an error code.
    /// </summary>
    public class ZoneForwardMomentsMsg_76_31 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PZoneMoment> moment = new List<PCustomDataType.PZoneMoment>();

        public static int getCode()
        {
            return 19487;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMoment.readLoop(msdata, moment);
        }
    }
}
