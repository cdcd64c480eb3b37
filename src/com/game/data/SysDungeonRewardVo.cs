/*
 * Data row of rewards for one map_id: experience and gold as ints, three nested uint arrays of
 * goods, and several strings kept as loaded.
 */
namespace com.game.data
{
    public class SysDungeonRewardVo
    {
        public uint unikey;
        public int map_id;
        public int role_exp;
        public int trump_exp;
        public int gold_reward;
        public string first_goods;
        public int first_soul;
        public int is_draw;
        public uint[][][] goods_reward1;
        public uint[][][] goods_reward2;
        public uint[][][] goods_reward3;
        public string show;
        public string mon_info;
        public string ext_goods;
    }
}
