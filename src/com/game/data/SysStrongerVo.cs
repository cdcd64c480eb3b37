namespace com.game.data
{
    /// <summary>
    /// lvl is a jagged array of level needs, not a single level; number and star are signed.
    /// </summary>
    public class SysStrongerVo
    {
        public uint unikey;

        public int id;

        /// <summary>
        /// 类型
        /// </summary>
        public int type;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 等级需求
        /// </summary>
        public uint[][] lvl;

        /// <summary>
        /// icon名字
        /// </summary>
        public string icon;

        public int number;

        public int star;

        public SysStrongerVo() { }

    }

}
