/*
 * Decodes module 65, action 1: a single byte holding the stage value, read as is.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The tournament's stage (KingWarState).</summary>
    public class KingWarRaceStateMsg_65_1 : BaseProto
    {
        public byte state;

        public static int getCode()
        {
            // 65 * 256 + 1 = 16641.
            return 16641;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
