/*
 * Data row linking a map_id to a list string, keyed by unikey.
 */
namespace com.game.data
{
    public class SysDungeonMon
    {
        public uint unikey;
        public int map_id;
        public string list;
    }
}
