/*
 * Data record; type and subtype are bytes, limited to 0 through 255.
 */
namespace com.game.data
{
    public class SysTreasurePreview
    {
        public uint unikey;

        public uint id;

        public byte type;

        public byte subtype;

        public SysTreasurePreview() { }

    }

}
