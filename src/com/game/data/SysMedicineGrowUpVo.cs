/*
 * Public-field record; apart from exp, every stat field is stored as a string rather than a
 * number.
 */
namespace com.game.data
{
    public class SysMedicineGrowUpVo
    {
        public uint unikey;
        public int exp;
        public string hurt;
        public string att_max;
        public string hp;
        public string def_p;
        public string def_m;
    }
}
