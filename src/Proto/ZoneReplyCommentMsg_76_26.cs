/*
 * Decodes a comment reply made of a ushort code and a uint momentId, followed by a list of
 * comments read by PZoneMomentComment.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneReplyCommentMsg_76_26 : BaseProto
    {
        public ushort code;
        public uint momentId;
        public List<PCustomDataType.PZoneMomentComment> comment;

        /// <summary>
        /// comment is created here so read can fill it in place.
        /// </summary>
        public ZoneReplyCommentMsg_76_26()
        {
            comment = new List<PCustomDataType.PZoneMomentComment>();
        }

        public static int getCode()
        {
            return 19482;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
            PCustomDataType.PZoneMomentComment.readLoop(msdata, comment);
        }
    }
}
