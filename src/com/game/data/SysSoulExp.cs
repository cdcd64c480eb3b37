/*
 * Four-field uint data record with no computation; unset values read zero.
 */
namespace com.game.data
{
    public class SysSoulExp
    {
        public uint unikey;

        public uint color;

        public uint lvl;

        public uint exp;

        public SysSoulExp() { }

    }

}
