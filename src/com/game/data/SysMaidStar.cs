/*
 * Public-field record; exp is signed while the other numeric fields are unsigned.
 */
namespace com.game.data
{
    public class SysMaidStar
    {
        public uint unikey;
        public uint id;
        public uint rank;
        public int exp;
        public uint[] cost;
    }
}
