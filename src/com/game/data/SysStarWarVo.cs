/*
 * Data record without logic; id is a byte, so it holds only 0 to 255.
 */
namespace com.game.data
{
    public class SysStarWarVo
    {
        public uint unikey;

        public byte id;

        public string name;

        public int type;

        public uint target;

        public uint[][] reward;

        public SysStarWarVo() { }

    }

}
