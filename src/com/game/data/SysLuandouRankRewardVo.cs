/*
 * Record with public fields only; desc and goods_reward are kept as unparsed strings.
 */
namespace com.game.data
{
    public class SysLuandouRankRewardVo
    {
        public uint unikey;
        public int id;
        public string desc;
        public string goods_reward;
    }
}
