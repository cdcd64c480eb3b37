/*
 * Config row with int lvl and pos fields, read by class lookup.
 */
namespace com.game.data
{
    public class SysImprintingOpen
    {
        public uint unikey;
        public int lvl;
        public int pos;
    }
}
