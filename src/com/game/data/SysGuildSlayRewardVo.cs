/*
 * Config row with a flat goods array and a single hurt value.
 */
namespace com.game.data
{
    public class SysGuildSlayRewardVo
    {
        public uint unikey;
        public uint id;
        public uint[] goods;
        public uint hurt;
    }
}
