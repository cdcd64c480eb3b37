/*
 * Plain record of four uint fields with no logic.
 */
namespace com.game.data
{
	public class SysmysteryVo
    {
        public uint unikey;
        public uint map;
        public uint num_max;
        public uint boss_id;
    }

}
