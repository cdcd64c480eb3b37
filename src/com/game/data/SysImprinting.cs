/*
 * Config row with a jagged grow table and a flat exp array.
 */
namespace com.game.data
{
    public class SysImprinting
    {
        public uint unikey;
        public uint id;
        public uint[][] grow;
        public uint[] exp;
    }
}
