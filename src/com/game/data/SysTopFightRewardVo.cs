/*
 * Data record pairing an int gold_reward with a goods_reward string that nothing here parses.
 */
namespace com.game.data
{
    public class SysTopFightRewardVo
    {
        public uint unikey;

        public int type;

        public string name;

        public int id;

        public int gold_reward;

        public string desc;

        public string goods_reward;

        public SysTopFightRewardVo() { }

    }

}
