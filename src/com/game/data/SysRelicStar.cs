/*
 * Public-field record; exp is its only signed numeric field.
 */
namespace com.game.data
{
    public class SysRelicStar
    {
        public uint unikey;
        public uint id;
        public uint rank;
        public int exp;
        public uint[] cost;
    }
}
