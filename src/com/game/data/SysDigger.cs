/*
 * Data row keyed by unikey, with a type, a lvl and a show array.
 */
namespace com.game.data
{
    public class SysDigger
    {
        public uint unikey;
        public uint type;
        public uint lvl;
        public uint[] show;
    }
}
