using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A qualifying fight's result: 1 win, 2 loss; the score won or lost and the grade after it.</summary>
    public class KingWarQualifyBattleResultMsg_65_10 : BaseProto
    {
        public byte result;
        public uint score;
        public byte phase;

        public static int getCode()
        {
            // 65 * 256 + 10 = 16650.
            return 16650;
        }

        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);
            score = proto_util.readUInt(msdata);
            phase = proto_util.readUByte(msdata);
        }
    }
}
