/*
 * Plain config row with public fields only; BaseDataMgr finds its table by this class.
 */
namespace com.game.data
{
    public class SysGuildActivityRewardVo
    {
        public uint unikey;
        public int id;
        public uint[][] goods;
    }
}
