/*
 * Config row with two three-level arrays, reward and att, each of whose entries is itself a jagged
 * uint table.
 */
namespace com.game.data
{
    public class SysLove
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][][] reward;
        public uint title;
        public uint[] cost;
        public uint[][][] att;
        public uint times;
        public uint sweet;
    }
}
