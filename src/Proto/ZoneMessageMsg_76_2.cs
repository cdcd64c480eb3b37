/*
 * Decodes a page of zone messages. Unlike the other paged replies here, page and pageSum are
 * single bytes, so their values stay within 0 to 255.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneMessageMsg_76_2 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public List<PCustomDataType.PZoneMessage> message;

        /// <summary>
        /// The list is made here so read can pass it directly to readLoop.
        /// </summary>
        public ZoneMessageMsg_76_2()
        {
            message = new List<PCustomDataType.PZoneMessage>();
        }

        public static int getCode()
        {
            return 19458;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            PCustomDataType.PZoneMessage.readLoop(msdata, message);
        }
    }
}
