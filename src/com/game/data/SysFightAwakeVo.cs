/*
 * Data row for one awake entry: model and display numbers, name, icon, a combine list, speed,
 * model_radio values, a condition array with its text, and a price array.
 */
namespace com.game.data
{
    public class SysFightAwakeVo
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint res;
        public uint route;
        public string name;
        public uint icon;
        public uint[] combine;
        public uint speed;
        public uint model_radio;
        public uint model_radio2;
        public uint show_angle;
        public uint[] condition;
        public string condition_desc;
        public uint[] price;
    }
}
