/*
 * Plain record with no logic; model stays null until assigned.
 */
namespace com.game.data
{
	public class SysZeroGiftVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public string name;
        public uint model_type;
        public uint[] model;
    }
}
