/*
 * Decodes a message whose body is only a list of moments, using the same PZoneMoment entries as
 * the paged moment replies.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneReplyCommentTipsMsg_76_27 : BaseProto
    {
        public List<PCustomDataType.PZoneMoment> tips;

        /// <summary>
        /// tips is allocated here so read can fill it.
        /// </summary>
        public ZoneReplyCommentTipsMsg_76_27()
        {
            tips = new List<PCustomDataType.PZoneMoment>();
        }

        public static int getCode()
        {
            return 19483;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PZoneMoment.readLoop(msdata, tips);
        }
    }
}
