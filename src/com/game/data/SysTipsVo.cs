/*
 * Data record; interval is kept as a string, not a number, and is never parsed here.
 */
namespace com.game.data
{
    public class SysTipsVo
    {
        public uint unikey;

        public int lvl;

        public string interval;

        public string content;

        public string tips;

        public SysTipsVo() { }

    }

}
