/*
 * Plain record with no logic; need_goods stays null until set, so callers check before indexing.
 */
namespace com.game.data
{
	public class SysWeaponForgeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint need_exp;
        public uint need_soul;
        public uint add_exp;
        public uint[] need_goods;
    }
}
