/*
 * Record of four unsigned-integer public fields with no behavior.
 */
namespace com.game.data
{
    public class SysMonoRewardVo
    {
        public uint unikey;
        public uint id;
        public uint zijin;
        public uint reward;
    }
}
