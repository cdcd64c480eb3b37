/*
 * Data record whose need_item and attr are raw strings and whose next is an int; nothing here
 * parses the strings or follows next to another record.
 */
namespace com.game.data
{
    public class SysSpiritVo
    {
        public uint unikey;

        public int id;

        public int level;

        public string level_name;

        public int step;

        public string step_name;

        public int att_name;

        public int next;

        public int spirit_point;

        public string need_item;

        public int lvl_need;

        public string attr;

        public SysSpiritVo() { }

    }

}
