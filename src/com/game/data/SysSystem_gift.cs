/*
 * Data record of two int fields plus unikey, no logic.
 */
namespace com.game.data
{
    public class SysSystem_gift
    {
        public uint unikey;

        public int lvl;

        public int desc;

        public SysSystem_gift() { }

    }

}
