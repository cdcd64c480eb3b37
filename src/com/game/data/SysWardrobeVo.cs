/*
 * Plain record of public fields with no logic, filled by whatever code creates it.
 */
namespace com.game.data
{
    /// <summary>
    /// 时装
    /// </summary>
    public class SysWardrobeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public uint resource_id;
        public uint print;
        public uint type;
        public uint[] att;
        public uint[] str;
        public uint renew;
        /// <summary>
        /// Jagged array, so each inner row may have its own length.
        /// </summary>
        public uint[][] enchant;
        public uint skin_effect;
        public bool is_show_anyway;
    }
}
