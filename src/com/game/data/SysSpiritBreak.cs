/*
 * Data record with no logic; cost, lvup and star_att are arrays of one, two and three levels.
 */
namespace com.game.data
{
    public class SysSpiritBreak
    {
        public uint unikey;

        public uint id;

        public uint spirit_id;

        public uint[] cost;

        public uint[][] lvup;

        public uint[][][] star_att;

        public SysSpiritBreak() { }

    }

}
