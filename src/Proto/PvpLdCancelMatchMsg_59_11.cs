/*
 * Decodes the server's reply to a cancel-match request into one result code, which read takes from
 * the stream's current position.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The answer to cancelling the match.</summary>
    public class PvpLdCancelMatchMsg_59_11 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            // 59 * 256 + 11 = 15115.
            return 15115;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
