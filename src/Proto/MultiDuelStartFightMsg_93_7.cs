/*
 * Decodes one incoming byte into time with readUByte, so the wait is limited to 0 to 255. The
 * message carries nothing else.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>Seconds before the fight starts (0 = now).</summary>
    public class MultiDuelStartFightMsg_93_7 : BaseProto
    {
        public byte time;

        public static int getCode()
        {
            // 93 * 256 + 7 = 23815.
            return 23815;
        }

        public void read(MemoryStream msdata)
        {
            time = proto_util.readUByte(msdata);
        }
    }
}
