/*
 * Decodes module 65, action 16: one ushort result code that answers a finals fight request.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The answer to a finals fight request (0 = entering).</summary>
    public class KingWarFinalMatchMsg_65_16 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            // 65 * 256 + 16 = 16656.
            return 16656;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
