/*
 * Config row holding only an id and its desc text.
 */
namespace com.game.data
{
    public class SysLoveFirstVo
    {
        public uint unikey;
        public uint id;
        public string desc;
    }
}
