/*
 * Decodes a duel result message by reading its fields in wire order: two bytes (result, then
 * scoreOperate), then four uints, and finally the item rewards through PGoodsSimple.readLoop. Each
 * field is read correctly only if every earlier field was read at the right width, so the order of
 * the read calls defines the format.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>A duel's result: 1 win, 2 loss, 3 draw; the score won or lost, the streak bonus, fights left and rewards.</summary>
    public class PvpDuelBattleResultMsg_36_9 : BaseProto
    {
        public byte result;
        public byte scoreOperate;
        public uint score;
        public uint winningStreakScore;
        public uint times;
        public uint dragonCard;
        public List<PGoodsSimple> itemReward = new List<PGoodsSimple>();

        public static int getCode()
        {
            // 36 * 256 + 9 = 9225.
            return 9225;
        }

        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);
            scoreOperate = proto_util.readUByte(msdata);
            score = proto_util.readUInt(msdata);
            winningStreakScore = proto_util.readUInt(msdata);
            times = proto_util.readUInt(msdata);
            dragonCard = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, itemReward);
        }
    }
}
