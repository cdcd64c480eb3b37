/*
 * Plain record with no logic; money is a jagged array, null until set.
 */
namespace com.game.data
{
    public class SysWorship
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] money;
    }
}
