/*
 * Public-field record; section and both goods fields are strings, and the gold fields are signed
 * ints.
 */
namespace com.game.data
{
    public class SysRefineryVo
    {
        public uint unikey;
        public int id;
        public string section;
        public string goods_re;
        public int gold_re;
        public string goods_up;
        public int gold_up;
    }
}
