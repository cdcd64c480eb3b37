/*
 * Decodes one page of moments with the same page, pageSum and list layout as
 * ZoneMomentsGotoMsg_76_28, but without the leading roleId and servId.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneMomentsMsg_76_21 : BaseProto
    {
        public ushort page;
        public ushort pageSum;
        public List<PCustomDataType.PZoneMoment> list;

        /// <summary>
        /// Creating list here keeps it non-null before read fills it.
        /// </summary>
        public ZoneMomentsMsg_76_21()
        {
            list = new List<PCustomDataType.PZoneMoment>();
        }

        public static int getCode()
        {
            return 19477;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMoment.readLoop(msdata, list);
        }
    }
}
