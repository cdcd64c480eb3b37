/*
 * Decodes the roles who can be invited, using the same PTeamApply entry type as the application
 * list but with no result code ahead.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Other roles nearby who can be invited.
    /// </summary>
    public class TeamAvailInviteOtherMsg_50_14 : BaseProto
    {
        public List<PCustomDataType.PTeamApply> list = new List<PCustomDataType.PTeamApply>();

        public static int getCode()
        {
            // 12814 is 50*256+14.
            return 12814;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PTeamApply.readLoop(msdata, list);
        }
    }
}
