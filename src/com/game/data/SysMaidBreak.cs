/*
 * Public-field record; star_att is a three-level jagged array, and all its arrays start null.
 */
namespace com.game.data
{
    public class SysMaidBreak
    {
        public uint unikey;
        public uint id;
        public uint maid_id;
        public uint[] cost;
        public uint[][] lvup;
        public uint[][][] star_att;
    }
}
