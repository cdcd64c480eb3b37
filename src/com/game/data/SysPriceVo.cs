/*
 * Public-field record; diam and gold are unsigned arrays, and money is a signed int.
 */
namespace com.game.data
{
    public class SysPriceVo
    {
        public uint unikey;
        public int money;
        public uint[] diam;
        public uint[] gold;
    }
}
