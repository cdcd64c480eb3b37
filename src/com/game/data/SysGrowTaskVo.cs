/*
 * Data row for one grow task: an icon array, type, level, next, and condition, reward and dec
 * strings kept as loaded.
 */
namespace com.game.data
{
    public class SysGrowTaskVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int[] icon;
        public int type;
        public int level;
        public int next;
        public string condition;
        public string reward;
        public string dec;
        public int jump_ui;
    }
}
