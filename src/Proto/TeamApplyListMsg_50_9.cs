/*
 * Decodes the team's applications: a result code, then PTeamApply entries added to list, with both
 * read every time.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The team's applications.
    /// </summary>
    public class TeamApplyListMsg_50_9 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PTeamApply> list = new List<PCustomDataType.PTeamApply>();

        public static int getCode()
        {
            // 12809 is 50*256+9, the two message numbers packed the same way as in the other
            // message classes.
            return 12809;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PTeamApply.readLoop(msdata, list);
        }
    }
}
