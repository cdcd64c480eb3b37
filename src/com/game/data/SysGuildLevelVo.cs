/*
 * Config row mixing int, ushort and uint fields, so max_member and max_elite can't exceed 65535.
 */
namespace com.game.data
{
    public class SysGuildLevelVo
    {
        public uint unikey;
        public int level;
        public int need_fund;
        public int need_gold;
        public ushort max_member;
        public ushort max_elite;
        public uint consume_fund;
    }
}
