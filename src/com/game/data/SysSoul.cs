/*
 * Data record without logic; grow is a three-level jagged uint array, and no code here sets or
 * checks its inner lengths.
 */
namespace com.game.data
{
    public class SysSoul
    {
        public uint unikey;

        public uint id;

        public string name;

        public uint type;

        public uint effect;

        public uint color;

        public uint[][][] grow;

        public uint swallow_exp;

        public SysSoul() { }

    }

}
