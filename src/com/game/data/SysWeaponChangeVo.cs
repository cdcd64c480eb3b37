/*
 * Plain record with no behaviour; every field is public and writable.
 */
namespace com.game.data
{
    /// <summary>
    /// 武器升级表
    /// </summary>
	public class SysWeaponChangeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public uint resource_id;
        public uint print;
        public uint[] att;
        public uint soul_id;
        public uint compound_soul;
        public uint[] str;
        /// <summary>
        /// Jagged arrays here and in soul_goods let each inner row differ in length.
        /// </summary>
        public uint[][] str_add;
        public uint pro;
        public uint[][] soul_goods;
        public uint[] soul_att;
        public uint skin_effect;
    }
}
