namespace com.game.data
{
    /// <summary>
    /// There are four cost columns, one per quality from 1 to 4; a quality outside that range has
    /// no column.
    /// </summary>
    public class SysTrumpMarkGrowUpVo
    {
        public uint unikey;

        /// <summary>
        /// 等级
        /// </summary>
        public int level;

        /// <summary>
        /// 品质1进阶需要钱
        /// </summary>
        public int quality_1;

        /// <summary>
        /// 品质2进阶需要钱
        /// </summary>
        public int quality_2;

        /// <summary>
        /// 品质3进阶需要钱
        /// </summary>
        public int quality_3;

        /// <summary>
        /// 品质4进阶需要钱
        /// </summary>
        public int quality_4;

        public SysTrumpMarkGrowUpVo() { }

    }

}
