namespace com.game.data
{
    /// <summary>
    /// One part at one level; lvl is signed.
    /// </summary>
    public class SysTianGongVo
    {
        public uint unikey;

        /// <summary>
        /// 部件ID
        /// </summary>
        public int id;

        /// <summary>
        /// 部件名
        /// </summary>
        public string name;

        /// <summary>
        /// 等级
        /// </summary>
        public int lvl;

        public SysTianGongVo() { }

    }

}
