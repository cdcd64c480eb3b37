/*
 * Decodes the reply to a match request into a result code and a cooldown, read in that order.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The answer to a match request (0 = matching; 5903 = wait cd seconds).</summary>
    public class PvpLdStartMatchMsg_59_10 : BaseProto
    {
        public ushort code;
        public uint cd;

        public static int getCode()
        {
            // 59 * 256 + 10 = 15114.
            return 15114;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // read always takes cd after code, whatever code holds, so cd is filled even when no
            // wait applies.
            cd = proto_util.readUInt(msdata);
        }
    }
}
