/*
 * Record of three public fields with no logic; reward is held as a raw string.
 */
namespace com.game.data
{
    public class SysLuandouGoalRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}
