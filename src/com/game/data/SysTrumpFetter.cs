/*
 * Data record with uint arrays of one, two and three levels and no logic.
 */
namespace com.game.data
{
    public class SysTrumpFetter
    {
        public uint unikey;

        public uint id;

        public uint[] fetter_trump;

        public uint[][] evolution;

        public uint[][][] fetter_add;

        public SysTrumpFetter() { }

    }

}
