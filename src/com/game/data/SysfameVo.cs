/*
 * Plain record with no logic; att is a jagged array, null until set.
 */
namespace com.game.data
{
    public class SysfameVo
    {
        public uint unikey;
        public uint lvl;
        public uint fame;
        public string title_name;
        public uint res_id;
        public uint[][] att;
    }
}
