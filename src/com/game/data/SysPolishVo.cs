/*
 * Record of six unsigned-integer public fields with no behavior.
 */
namespace com.game.data
{
    public class SysPolishVo
    {
        public uint unikey;
        public uint id;
        public uint attr;
        public uint star;
        public uint color;
        public uint value;
    }
}
