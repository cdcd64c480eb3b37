/*
 * Record holding only a key and an unsigned exp value.
 */
namespace com.game.data
{
    public class SysResourceDomainLvlVo
    {
        public uint unikey;
        public uint exp;
    }
}
