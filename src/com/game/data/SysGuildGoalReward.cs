/*
 * Config row whose reward is a flat uint array; it has no logic.
 */
namespace com.game.data
{
    public class SysGuildGoalReward
    {
        public uint unikey;
        public int id;
        public uint[] reward;
    }
}
