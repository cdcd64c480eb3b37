/*
 * Record of five unsigned-integer public fields with no behavior.
 */
namespace com.game.data
{
    public class SysRedCostVo
    {
        public uint unikey;
        public uint id;
        public uint attr;
        public uint exp;
        public uint item;
    }
}
