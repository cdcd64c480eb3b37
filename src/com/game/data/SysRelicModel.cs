/*
 * Record of unsigned fields; show_position and show_angle are arrays, null until other code
 * assigns them.
 */
namespace com.game.data
{
    public class SysRelicModel
    {
        public uint unikey;
        public uint model;
        public uint icon;
        public uint ui_model;
        public uint model_radio;
        public uint[] show_position;
        public uint[] show_angle;
    }
}
