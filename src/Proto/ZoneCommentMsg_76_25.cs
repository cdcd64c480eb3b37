using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to a comment: the post's comments as they now are, or an error code.
    /// </summary>
    public class ZoneCommentMsg_76_25 : BaseProto
    {
        public ushort code;
        public uint momentId;
        public List<PCustomDataType.PZoneMomentComment> comment = new List<PCustomDataType.PZoneMomentComment>();

        public static int getCode()
        {
            return 19481;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
            PCustomDataType.PZoneMomentComment.readLoop(msdata, comment);
        }
    }
}
