/*
 * Plain record with no logic; exp alone is signed int.
 */
namespace com.game.data
{
	public class SysZhanqiStar
    {
        public uint unikey;
        public uint id;
        public uint rank;
        public int exp;
        public uint[] cost;
    }
}
