/*
 * Public-field record; prize is a three-level jagged array and display a two-level one.
 */
namespace com.game.data
{
    public class SysOffHookVo
    {
        public uint unikey;
        public uint lvl;
        public uint exp;
        public uint[][][] prize;
        public uint[][] display;
    }
}
