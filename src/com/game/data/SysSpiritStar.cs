/*
 * Data record; exp is a signed int while the other numbers are uint.
 */
namespace com.game.data
{
    public class SysSpiritStar
    {
        public uint unikey;

        public uint id;

        public uint rank;

        public int exp;

        public uint[] cost;

        public SysSpiritStar() { }

    }

}
