/*
 * Record of a key plus signed level and exp fields, with no logic.
 */
namespace com.game.data
{
    public class SysMountGrow
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
