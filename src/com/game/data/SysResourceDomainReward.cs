/*
 * Record holding a key and a jagged reward array, null until set.
 */
namespace com.game.data
{
    public class SysResourceDomainReward
    {
        public uint unikey;
        public uint[][] reward;
    }
}
