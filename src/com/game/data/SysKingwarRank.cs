/*
 * Config row giving a rank, a name and a jagged rank_awards table.
 */
namespace com.game.data
{
    public class SysKingwarRank
    {
        public uint unikey;
        public int rank;
        public string name;
        public int[][] rank_awards;
    }
}
