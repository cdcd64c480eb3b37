/*
 * Data row giving a rank, an exp value and a cost array.
 */
namespace com.game.data
{
    public class SysFightAwakeStar
    {
        public uint unikey;
        public uint id;
        public uint rank;
        public int exp;
        public uint[] cost;
    }
}
