/*
 * Data record with no logic; attr_get, attr and condition are unparsed strings, and last_time,
 * star and model are plain ints with no range checks.
 */
namespace com.game.data
{
    public class SysTitleVo
    {
        public uint unikey;

        public int id;

        public int type;

        public string name;

        public string intro;

        public int res_id;

        public string border_color;

        public string attr_get;

        public string attr;

        public int capacity;

        public string condition;

        public int last_time;

        public int star;

        public int model;

        public SysTitleVo() { }

    }

}
