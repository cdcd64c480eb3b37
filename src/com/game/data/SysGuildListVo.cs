/*
 * Config row for one list entry; lvl and time are stored as text, not numbers, and icon is an int
 * array, so callers parse or index them themselves.
 */
namespace com.game.data
{
    public class SysGuildListVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int reorder;
        public string name;
        public int[] icon;
        public int goods;
        public string desc;
        public string lvl;
        public string time;
        public int direction;
    }
}
