/*
 * Decodes each member's position into list through PMemberPos.readLoop, with no fixed fields ahead
 * of it.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Where each member is.
    /// </summary>
    public class TeamMemberPosMsg_50_31 : BaseProto
    {
        public List<PCustomDataType.PMemberPos> list = new List<PCustomDataType.PMemberPos>();

        public static int getCode()
        {
            // 12831 is 50*256+31.
            return 12831;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMemberPos.readLoop(msdata, list);
        }
    }
}
