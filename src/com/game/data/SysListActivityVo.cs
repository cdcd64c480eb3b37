/*
 * Config row whose reward is three levels deep, an array of jagged uint tables, one table per
 * entry, next to flat show and activity_end arrays.
 */
namespace com.game.data
{
    public class SysListActivityVo
    {
        public uint unikey;
        public int type;
        public int rank;
        public string name;
        public uint[][][] reward;
        public uint[] show;
        public int show_type;
        public uint[] activity_end;
        public int type_limit;
        public int prompt_limit;
        public int tabs_order;
    }
}
