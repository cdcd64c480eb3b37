namespace com.game.data
{
    /// <summary>
    /// type is a plain int, so values outside the listed 0 to 7 are not rejected here; title and
    /// format are free text.
    /// </summary>
    public class SysRumor
    {
        public uint unikey;

        /// <summary>
        /// 传言ID
        /// </summary>
        public int id;

        /// <summary>
        /// 传言类型
        /// 0：据传言地点为某位置有怪物出现
        /// 1：有人发现某个位置有少量BOSS，实力强大，需要小伙伴们共同努力
        /// 2：某个位置有大量BOSS出现，速速赶往
        /// 3：某个位置有更高级BOSS出现，有各种惊喜掉落
        /// 4：小伙伴们发现某个位置，有少量超级BOSS，需要挑战勇者与勇士阶的小伙伴一起前往
        /// 5：某个位置，发现大量超级BOSS，需要小伙伴们一起努力击杀，前往
        /// 6：某个位置，发现了世界BOSS，江湖早已腥风血雨，需要小伙伴们一起努力击杀，前往
        /// 7：某个位置，发现了世界BOSS，江湖早已腥风血雨，需要小伙伴们一起努力击杀，前往
        /// </summary>
        public int type;

        /// <summary>
        /// 传言‘标题’
        /// 传言_标题_扩展字段1
        /// </summary>
        public string title;

        /// <summary>
        /// 传言语句‘格式’
        /// 传言_1
        /// 传言_2
        /// 传言_3
        /// 传言_4
        /// 传言_5
        /// 传言_6
        /// 传言_7
        /// 传言_8
        /// </summary>
        public string format;
    }
}
