using System.IO;

namespace Proto
{
    /// <summary>
    /// 31_73: the player's place in the last guild boss ranking (0 when unranked) and whether its
    /// reward is taken (0 while it can be taken). 31 * 256 + 73 = 8009.
    /// </summary>
    public class GuildLastBossRankRewardMsg_31_73 : BaseProto
    {
        public ushort pos;
        public byte state;

        public static int getCode()
        {
            return 8009;
        }

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUShort(msdata);
            state = proto_util.readUByte(msdata);
        }
    }
}
