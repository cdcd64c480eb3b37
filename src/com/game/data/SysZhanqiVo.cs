/*
 * Plain record with no logic; condition alone is signed int.
 */
namespace com.game.data
{
	public class SysZhanqiVo
    {
        public uint unikey;
        public uint id;
        public uint job;
        public string name;
        public uint[] combine;
        public int condition;
        public uint[] price;
    }
}
