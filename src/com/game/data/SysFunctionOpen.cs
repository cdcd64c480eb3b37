/*
 * Data row giving a function id its level, desc and hid.
 */
namespace com.game.data
{
    public class SysFunctionOpen
    {
        public uint unikey;
        public int id;
        public int level;
        public string desc;
        public int hid;
    }
}
