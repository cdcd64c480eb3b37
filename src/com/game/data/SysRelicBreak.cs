/*
 * Public-field record; relic_id and cost are flat arrays, while lvup and star_att are jagged.
 */
namespace com.game.data
{
    public class SysRelicBreak
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[] relic_id;
        public uint[] cost;
        public uint[][] lvup;
        public uint[][][] star_att;
    }
}
