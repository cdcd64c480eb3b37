/*
 * Decodes the team's exp bonus as one unsigned int.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The team's exp bonus.
    /// </summary>
    public class TeamExpAddRateMsg_50_17 : BaseProto
    {
        public uint value;

        public static int getCode()
        {
            // 12817 is 50*256+17.
            return 12817;
        }

        public void read(MemoryStream msdata)
        {
            value = proto_util.readUInt(msdata);
        }
    }
}
