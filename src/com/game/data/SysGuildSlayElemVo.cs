/*
 * Config row of uint fields plus a number array, with no behaviour of its own.
 */
namespace com.game.data
{
    public class SysGuildSlayElemVo
    {
        public uint unikey;
        public uint id;
        public uint icon;
        public uint hurt;
        public uint[] number;
    }
}
