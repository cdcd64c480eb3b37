/*
 * Decodes the reply to the auto-join setting: a result code, then a flag taken with readBool.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Whether applicants join without asking the leader.
    /// </summary>
    public class TeamAutoJoinMsg_50_12 : BaseProto
    {
        public ushort code;
        public bool autoJoin;

        public static int getCode()
        {
            // 12812 is 50*256+12.
            return 12812;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            autoJoin = proto_util.readBool(msdata);
        }
    }
}
