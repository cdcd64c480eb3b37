/*
 * Config row pairing a flat rank array with a jagged goods table.
 */
namespace com.game.data
{
    public class SysGuildSlayRankRewardVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint[] rank;
        public uint[][] goods;
    }
}
