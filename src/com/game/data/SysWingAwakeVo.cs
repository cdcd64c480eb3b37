namespace com.game.data
{
	/// <summary>
	/// Plain record using signed int for everything except unikey, with no logic of its own.
	/// </summary>
	public class SysWingAwakeVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int length;
        public int[] fail_add;
        public int add;
        public int[] att;
    }
}
