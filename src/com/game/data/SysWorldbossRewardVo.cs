/*
 * Plain record with no logic; reward is held as a single string.
 */
namespace com.game.data
{
    /// <summary>
    /// 世界BOSS奖励
    /// </summary>
    public class SysWorldbossRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}
