/*
 * Config row with a byte type, so type is limited to 0–255, and two jagged uint tables.
 */
namespace com.game.data
{
    public class SysLoveRewardVo
    {
        public uint unikey;
        public uint id;
        public string desc;
        public byte type;
        public uint[][] reward;
        public uint intimate;
        public uint[][] att;
        public uint title;
    }
}
