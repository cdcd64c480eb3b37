/*
 * Plain record with no logic; item1 and item2 are jagged arrays.
 */
namespace com.game.data
{
    public class Syssevenday_invest
    {
        public uint unikey;
        public int day;
        public int price;
        public uint[][] item1;
        public uint[][] item2;
    }
}
