/*
 * Decodes module 65, action 9: one byte of countdown, so the largest value it can carry is 255
 * seconds.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>Seconds before the fight starts (0 = now).</summary>
    public class KingWarFightCountdownMsg_65_9 : BaseProto
    {
        public byte countdown;

        public static int getCode()
        {
            // 65 * 256 + 9 = 16649.
            return 16649;
        }

        public void read(MemoryStream msdata)
        {
            countdown = proto_util.readUByte(msdata);
        }
    }
}
