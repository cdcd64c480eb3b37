/*
 * Decodes the team's state as a single unsigned byte.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The team's state.
    /// </summary>
    public class TeamUpdateStateMsg_50_29 : BaseProto
    {
        public byte state;

        public static int getCode()
        {
            // 12829 is 50*256+29.
            return 12829;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
