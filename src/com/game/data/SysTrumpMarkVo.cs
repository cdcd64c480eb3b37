namespace com.game.data
{
    /// <summary>
    /// value is stored as text even though it holds a level from 1 to 100; parse it before
    /// comparing.
    /// </summary>
    public class SysTrumpMarkVo
    {
        public uint unikey;

        /// <summary>
        /// 印记ID
        /// </summary>
        public int id;

        /// <summary>
        /// 属性ID
        /// </summary>
        public int attr;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 等级：1-100，100=满级
        /// </summary>
        public string value;

        /// <summary>
        /// 等级限制，
        /// </summary>
        public int lvl_limit;

        /// <summary>
        /// 品质
        /// </summary>
        public int quality;

        /// <summary>
        /// 战力
        /// </summary>
        public int power;

        public SysTrumpMarkVo() { }

    }

}
