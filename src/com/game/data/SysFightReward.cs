/*
 * Data row of diam, gold and arena reward ints, plus goods_reward text.
 */
namespace com.game.data
{
    public class SysFightReward
    {
        public uint unikey;
        public int diam_reward;
        public int gold_reward;
        public int arena_reward;
        public string goods_reward;
    }
}
