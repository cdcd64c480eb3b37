/*
 * Data record of four uint fields and an empty constructor, no logic.
 */
namespace com.game.data
{
    public class SysSoulColor
    {
        public uint unikey;

        public uint color;

        public uint cost;

        public uint icon;

        public SysSoulColor() { }

    }

}
