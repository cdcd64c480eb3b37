/*
 * Decodes module 65, action 2 as six fields in fixed order: a phase byte, four uints, then a
 * ushort rank.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's qualifying standing: grade (phase), score, score to the next grade, wins, losses, cross-server rank.</summary>
    public class KingWarQualifyInfoMsg_65_2 : BaseProto
    {
        public byte phase;
        public uint score;
        public uint diff;
        public uint win;
        public uint lose;
        public ushort crossRank;

        public static int getCode()
        {
            // 65 * 256 + 2 = 16642.
            return 16642;
        }

        /// <summary>
        /// The order is byte, uint score, uint diff, uint win, uint lose, ushort crossRank. Any
        /// change moves every later field, because nothing on the wire marks where a field ends.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            phase = proto_util.readUByte(msdata);
            score = proto_util.readUInt(msdata);
            diff = proto_util.readUInt(msdata);
            win = proto_util.readUInt(msdata);
            lose = proto_util.readUInt(msdata);
            crossRank = proto_util.readUShort(msdata);
        }
    }
}
