/*
 * Decodes the player's melee record for the day. Seven unsigned counters are read in a fixed
 * order, then PPvpLdLog.readLoop appends the log entries to log.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The player's melee record of the day and its log.</summary>
    public class PvpLdRecordMsg_59_4 : BaseProto
    {
        public uint score;
        public uint kill;
        public uint assist;
        public uint dead;
        public uint time;
        public uint seqKill;
        public uint buffNum;
        public List<PPvpLdLog> log = new List<PPvpLdLog>();

        public static int getCode()
        {
            // 59 * 256 + 4 = 15108.
            return 15108;
        }

        public void read(MemoryStream msdata)
        {
            // Unlike the running record, these counters are read as unsigned ints, so they never
            // hold negative values.
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
            assist = proto_util.readUInt(msdata);
            dead = proto_util.readUInt(msdata);
            time = proto_util.readUInt(msdata);
            seqKill = proto_util.readUInt(msdata);
            buffNum = proto_util.readUInt(msdata);
            // The log is parsed only after all seven fixed fields have been consumed, because it
            // is the last thing on the wire.
            PPvpLdLog.readLoop(msdata, log);
        }
    }
}
