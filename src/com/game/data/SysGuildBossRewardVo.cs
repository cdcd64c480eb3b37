namespace com.game.data
{
    public class SysGuildBossRewardVo
    {
        public string gold_reward;
    }
}
