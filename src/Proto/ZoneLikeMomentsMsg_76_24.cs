/*
 * Decodes a ushort code followed by a uint momentId, in that order, for a like-moment reply.
 */
using System.IO;

namespace Proto
{
    public class ZoneLikeMomentsMsg_76_24 : BaseProto
    {
        public ushort code;
        public uint momentId;

        public static int getCode()
        {
            return 19480;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
        }
    }
}
