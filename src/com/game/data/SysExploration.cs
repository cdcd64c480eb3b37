/*
 * Data row for one exploration: name, desc, res_id, star, reward_show text and map_id.
 */
namespace com.game.data
{
    public class SysExploration
    {
        public uint unikey;
        public string name;
        public string desc;
        public int res_id;
        public int star;
        public string reward_show;
        public int map_id;
    }
}
