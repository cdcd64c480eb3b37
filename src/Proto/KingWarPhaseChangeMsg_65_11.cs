/*
 * Decodes module 65, action 11: two bytes, the old phase and then the new one, in that order on
 * the wire.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's grade moved from one phase to another.</summary>
    public class KingWarPhaseChangeMsg_65_11 : BaseProto
    {
        public byte oldPhase;
        public byte newPhase;

        public static int getCode()
        {
            // 65 * 256 + 11 = 16651.
            return 16651;
        }

        public void read(MemoryStream msdata)
        {
            oldPhase = proto_util.readUByte(msdata);
            newPhase = proto_util.readUByte(msdata);
        }
    }
}
