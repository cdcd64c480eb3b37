/*
 * Decodes a reply that holds a ushort code followed by a list of zone messages.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLeaveMessageMsg_76_6 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PZoneMessage> message;

        /// <summary>
        /// The list is created here so read can hand it straight to readLoop and callers never see
        /// null.
        /// </summary>
        public ZoneLeaveMessageMsg_76_6()
        {
            message = new List<PCustomDataType.PZoneMessage>();
        }

        public static int getCode()
        {
            return 19462;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMessage.readLoop(msdata, message);
        }
    }
}
