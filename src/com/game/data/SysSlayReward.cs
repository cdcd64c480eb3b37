/*
 * Data record pairing an id with a goods uint array; no logic.
 */
namespace com.game.data
{
    public class SysSlayReward
    {
        public uint unikey;

        public uint id;

        public uint[] goods;

        public SysSlayReward() { }

    }

}
