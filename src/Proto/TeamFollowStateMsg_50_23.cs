using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Following the leader started (state 1) or stopped, and who did it.
    /// </summary>
    public class TeamFollowStateMsg_50_23 : BaseProto
    {
        public byte state;
        public byte actor;

        public static int getCode()
        {
            return 12823;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            actor = proto_util.readUByte(msdata);
        }
    }
}
