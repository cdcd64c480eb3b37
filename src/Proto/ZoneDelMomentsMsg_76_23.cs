using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to deleting a post: the post gone, or an error code.
    /// </summary>
    public class ZoneDelMomentsMsg_76_23 : BaseProto
    {
        public ushort code;
        public uint momentId;

        public static int getCode()
        {
            return 19479;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
        }
    }
}
