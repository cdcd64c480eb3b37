/*
 * Data row for one trailer entry: lvl and condition, a reward array, and title, explain, show_id,
 * icon and path strings kept as loaded.
 */
namespace com.game.data
{
    public class SysFunctionTrailerVo
    {
        public uint unikey;
        public uint id;
        public int lvl;
        public uint condition;
        public uint type;
        public uint[] reward;
        public string title;
        public string explain;
        public string show_id;
        public string icon;
        public string path;
    }
}
