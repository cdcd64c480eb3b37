/*
 * Data record pairing an int level with an int golds value.
 */
namespace com.game.data
{
    public class SysTrumpGropUp
    {
        public uint unikey;

        public int level;

        public int golds;

        public SysTrumpGropUp() { }

    }

}
