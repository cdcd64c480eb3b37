/*
 * Decodes one post's comments: the post's momentId first, then PZoneMomentComment entries added to
 * comment.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A post's comments.
    /// </summary>
    public class ZoneCommentsInfoMsg_76_34 : BaseProto
    {
        public uint momentId;
        public List<PCustomDataType.PZoneMomentComment> comment = new List<PCustomDataType.PZoneMomentComment>();

        public static int getCode()
        {
            // 19490 is 76*256+34.
            return 19490;
        }

        public void read(MemoryStream msdata)
        {
            momentId = proto_util.readUInt(msdata);
            // momentId is read before the loop, so each batch of comments names the one post it
            // belongs to.
            PCustomDataType.PZoneMomentComment.readLoop(msdata, comment);
        }
    }
}
