/*
 * Record holding a key and two signed map fields, with no logic.
 */
namespace com.game.data
{
    public class SysMapRandRange
    {
        public uint unikey;
        public int map;
        public int mirror_mapid;
    }
}
