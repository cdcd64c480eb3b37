/*
 * Record of three unsigned-integer public fields, with no logic.
 */
namespace com.game.data
{
    public class SysResourceDomainRefreshVo
    {
        public uint unikey;
        public uint add;
        public uint cost_time;
    }
}
