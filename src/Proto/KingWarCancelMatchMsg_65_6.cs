/*
 * Decodes module 65, action 6: one ushort result code that answers a cancel request.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The answer to cancelling the match (0 = cancelled).</summary>
    public class KingWarCancelMatchMsg_65_6 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            // 65 * 256 + 6 = 16646.
            return 16646;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
