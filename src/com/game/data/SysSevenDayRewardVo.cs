/*
 * Public-field record; reward is a three-level jagged array and icon a flat one.
 */
namespace com.game.data
{
    public class SysSevenDayRewardVo
    {
        public uint unikey;
        public uint type;
        public uint[] icon;
        public uint[][][] reward;
    }
}
