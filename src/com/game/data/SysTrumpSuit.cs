/*
 * Data record; contents and intro are raw strings, while icon, type and effect_skill are ints.
 */
namespace com.game.data
{
    public class SysTrumpSuit
    {
        public uint unikey;

        public string name;

        public int icon;

        public string intro;

        public int type;

        public string contents;

        public int effect_skill;

        public SysTrumpSuit() { }

    }

}
