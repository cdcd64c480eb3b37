/*
 * Decodes module 65, action 7: a job byte read before a name string. name stays null until read
 * runs.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The opponent found: job and name.</summary>
    public class KingWarQualifyVsInfoMsg_65_7 : BaseProto
    {
        public byte job;
        public string name;

        public static int getCode()
        {
            // 65 * 256 + 7 = 16647.
            return 16647;
        }

        public void read(MemoryStream msdata)
        {
            job = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
        }
    }
}
