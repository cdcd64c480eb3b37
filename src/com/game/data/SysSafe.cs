/*
 * Record of a key, an id and a three-level jagged pos array.
 */
namespace com.game.data
{
    public class SysSafe
    {
        public uint unikey;
        public uint id;
        public uint[][][] pos;
    }
}
