/*
 * Plain record with no logic.
 */
namespace com.game.data
{
	public class SysZhanqiBreak
    {
        public uint unikey;
        public uint id;
        public uint[] zhanqi_id;
        public uint[] cost;
        public uint[][] lvup;
        /// <summary>
        /// Three-level jagged array; each level may vary in length.
        /// </summary>
        public uint[][][] star_att;
    }
}
