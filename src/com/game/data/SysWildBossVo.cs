/*
 * Plain record with no logic.
 */
namespace com.game.data
{
    /// <summary>
    /// 野外Boss表格
    /// </summary>
	public class SysWildBossVo
    {
        public uint unikey;
        /// <summary>
        /// Unlike unikey, these fields are signed int, so negative values are representable.
        /// </summary>
        public int id;
        public int type;
        public int map;
        public string name;
        public int hard;
        public int max_harm;
        public int monster;
        public int[] time;
        public uint[][] show_reward;
    }
}
