/*
 * Plain record with no logic, mixing int, uint, string and jagged uint fields.
 */
namespace com.game.data
{
    public class SysWingSendVo
    {
        public uint unikey;
        public int type;
        public uint id;
        public uint order;
        public int lvl;
        public string condition;
        public string icon;
        /// <summary>
        /// Each inner array may differ in length; the outer array is null until assigned.
        /// </summary>
        public uint[][] reward;
        public string title;
        public string detail_explain;
        public string receive_explain;
        public string show_id;
        public int direction;
        public uint color;
    }
}
