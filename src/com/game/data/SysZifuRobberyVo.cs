/*
 * Plain record of three signed int fields plus unikey, with no logic.
 */
namespace com.game.data
{
    /// <summary>
    /// 子弗的掠夺系数表
    /// </summary>
	public class SysZifuRobberyVo
    {
        public uint unikey;
        public int lvl_gap;
        public int exp_ratio;
        public int gold_ratio;
    }
}
