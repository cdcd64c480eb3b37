/*
 * Decodes module 65, action 5: one ushort result code that answers a match request.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The answer to a qualifying match request (0 = matching).</summary>
    public class KingWarQualifyMatchMsg_65_5 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            // 65 * 256 + 5 = 16645.
            return 16645;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
