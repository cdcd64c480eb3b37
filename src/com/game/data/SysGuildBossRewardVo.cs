/*
 * Config row that keeps gold_reward as raw text; nothing here parses it.
 */
namespace com.game.data
{
    public class SysGuildBossRewardVo
    {
        public uint unikey;
        public string gold_reward;
    }
}
