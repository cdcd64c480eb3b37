/*
 * Public-field record; goods is a jagged array, null until assigned.
 */
namespace com.game.data
{
    public class SysPolishControlVo
    {
        public uint unikey;
        public uint id;
        public uint lvl;
        public uint[][] goods;
    }
}
