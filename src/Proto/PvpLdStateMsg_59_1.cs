/*
 * Decodes the melee's open state and remaining time: one byte for state, then an unsigned int for
 * time.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The melee's state (1 open) and the seconds it stays open.</summary>
    public class PvpLdStateMsg_59_1 : BaseProto
    {
        public byte state;
        public uint time;

        public static int getCode()
        {
            // 59 * 256 + 1 = 15105.
            return 15105;
        }

        public void read(MemoryStream msdata)
        {
            // state is a byte, so its values run from 0 to 255, though the summary names only 1.
            state = proto_util.readUByte(msdata);
            time = proto_util.readUInt(msdata);
        }
    }
}
