/*
 * Decodes a melee fight's running record: six numbers read back to back in a fixed order. Five are
 * signed ints, and roleNum is an unsigned byte.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The melee fight's running record.</summary>
    public class PvpLdRealRecordMsg_59_5 : BaseProto
    {
        public int kill;
        public int assist;
        public int dead;
        public byte roleNum;
        public int score;
        public int hurtAdd;

        public static int getCode()
        {
            // 59 * 256 + 5 = 15109.
            return 15109;
        }

        public void read(MemoryStream msdata)
        {
            kill = proto_util.readInt(msdata);
            assist = proto_util.readInt(msdata);
            dead = proto_util.readInt(msdata);
            // roleNum sits between dead and score, so its byte-sized read must stay here for score
            // and hurtAdd to line up with their bytes.
            roleNum = proto_util.readUByte(msdata);
            score = proto_util.readInt(msdata);
            hurtAdd = proto_util.readInt(msdata);
        }
    }
}
