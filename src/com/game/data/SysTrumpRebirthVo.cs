/*
 * Data record of five uint fields; unset ones read zero, and nothing validates them.
 */
namespace com.game.data
{
    public class SysTrumpRebirthVo
    {
        public uint unikey;

        public uint id;

        public uint gold;

        public uint level;

        public uint evolution;

        public SysTrumpRebirthVo() { }

    }

}
