/*
 * Public-field record with no behavior; most numbers are unsigned, but effect is a signed int and
 * so can hold negative values, and condition stays null until assigned.
 */
namespace com.game.data
{
    public class SysMaidSystemVo
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint res;
        public uint route;
        public string name;
        public uint icon;
        public uint model_radio;
        public uint show_angle;
        public uint[] condition;
        public uint height;
        public int effect;
        public uint model_radio1;
    }
}
