/*
 * Public-field record; activation is a jagged array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysMedicineVo
    {
        public uint unikey;
        public string name;
        public int icon;
        public int silver;
        public int need_lvl;
        public uint[][] activation;
    }
}
