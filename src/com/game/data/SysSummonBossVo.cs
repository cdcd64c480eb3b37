/*
 * Data record pairing an id with a jagged int display array.
 */
namespace com.game.data
{
    public class SysSummonBossVo
    {
        public uint unikey;

        public uint id;

        public int[][] display;

        public SysSummonBossVo() { }

    }

}
