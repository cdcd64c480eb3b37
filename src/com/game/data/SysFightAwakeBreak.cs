/*
 * Data row for one fight_id: a cost array, lvup and getskill jagged arrays, and a three-level
 * star_att array.
 */
namespace com.game.data
{
    public class SysFightAwakeBreak
    {
        public uint unikey;
        public uint id;
        public uint fight_id;
        public uint[] cost;
        public uint[][] lvup;
        public uint[][] getskill;
        public uint[][][] star_att;
    }
}
