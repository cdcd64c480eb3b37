/*
 * Decodes one page of roles, with page and pageSum as ushorts followed by the role entries, which
 * PZoneMomentRole.readLoop reads into list.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLikesInfoMsg_76_35 : BaseProto
    {
        public ushort page;
        public ushort pageSum;
        public List<PCustomDataType.PZoneMomentRole> list;

        /// <summary>
        /// Allocating list up front lets read fill it in place and keeps it non-null if read never
        /// runs.
        /// </summary>
        public ZoneLikesInfoMsg_76_35()
        {
            list = new List<PCustomDataType.PZoneMomentRole>();
        }

        public static int getCode()
        {
            return 19491;
        }

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PCustomDataType.PZoneMomentRole.readLoop(msdata, list);
        }
    }
}
