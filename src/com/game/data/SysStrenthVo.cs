/*
 * Data record of signed ints; silver and solid are strings, and att and goods_tu are jagged int
 * arrays nothing here checks.
 */
namespace com.game.data
{
    public class SysStrenthVo
    {
        public uint unikey;

        public int strenlvl;

        public string silver;

        public string solid;

        public int use_id;

        public int[] increment;

        public int success;

        public int[][] att;

        public int[][] goods_tu;

        public SysStrenthVo() { }

    }

}
