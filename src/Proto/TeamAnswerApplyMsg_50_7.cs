using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The answer to answering an application: the applicant, or an error code.
    /// </summary>
    public class TeamAnswerApplyMsg_50_7 : BaseProto
    {
        public ushort code;
        public ulong roleId;

        public static int getCode()
        {
            return 12807;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }
    }
}
