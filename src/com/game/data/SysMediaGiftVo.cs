/*
 * Record of public fields; goods is kept as an unparsed string.
 */
namespace com.game.data
{
    public class SysMediaGiftVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string goods;
    }
}
