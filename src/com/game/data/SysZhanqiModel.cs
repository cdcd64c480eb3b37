/*
 * Plain record with no logic and no id field besides unikey.
 */
namespace com.game.data
{
	public class SysZhanqiModel
    {
        public uint unikey;
        public uint model;
        public uint ui_model;
        public uint model_radio;
        public uint[] show_position;
        public uint[] show_angle;
    }
}
