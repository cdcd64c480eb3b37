/*
 * Decodes one page of a role's moments: the roleId and servId, then page and pageSum, then the
 * moment entries, read in that order.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneMomentsGotoMsg_76_28 : BaseProto
    {
        public ulong roleId;
        public uint servId;
        public ushort page;
        public ushort pageSum;
        public List<PCustomDataType.PZoneMoment> list;

        /// <summary>
        /// list is allocated here so read can fill it through PZoneMoment.readLoop.
        /// </summary>
        public ZoneMomentsGotoMsg_76_28()
        {
            list = new List<PCustomDataType.PZoneMoment>();
        }

        public static int getCode()
        {
            return 19484;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            servId = proto_util.readUInt(msdata);
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMoment.readLoop(msdata, list);
        }
    }
}
