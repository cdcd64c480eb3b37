/*
 * Data row for one tree node, linked to its parent through parentId, with display strings and int
 * flags kept as loaded.
 */
namespace com.game.data
{
    public class SysDungeonTreeVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int parentId;
        public string list;
        public string name;
        public string icon;
        public string anim;
        public string remark;
        public string allstars;
        public int get_title;
        public int is_main;
    }
}
