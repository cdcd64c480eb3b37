/*
 * Plain record with no logic; all fields but unikey are signed int.
 */
namespace com.game.data
{
    /// <summary>
    /// 子弗成长配置表
    /// </summary>
	public class SysZifuGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int exp_reward;
        public int gold_reward;
        public int cost;
    }
}
