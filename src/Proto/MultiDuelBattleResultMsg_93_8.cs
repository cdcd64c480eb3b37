using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A duel's result: 1 win, 2 loss, 3 draw; each fighter's kills, deaths and coins.</summary>
    public class MultiDuelBattleResultMsg_93_8 : BaseProto
    {
        public byte result;
        public List<PMdResult> list = new List<PMdResult>();

        public static int getCode()
        {
            // 93 * 256 + 8 = 23816.
            return 23816;
        }

        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);
            PMdResult.readLoop(msdata, list);
        }
    }
}
