/*
 * Config row with two jagged int award tables beside ranking and title.
 */
namespace com.game.data
{
    public class SysKingwarFinals
    {
        public uint unikey;
        public int ranking;
        public string desc;
        public int title;
        public int[][] server_awards;
        public int[][] awards;
    }
}
