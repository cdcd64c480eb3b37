namespace com.game.data {
    /// <summary>
    /// pro, goods_lucky, grade and plus are plain ints, and this class fixes no scale or unit for
    /// them.
    /// </summary>
    public class SysMountStar {
        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// 等级
        /// </summary>
        public int lvl;

        /// <summary>
        /// 升星概率
        /// </summary>
        public int pro;

        /// <summary>
        /// 材料
        /// </summary>
        public int[] goods;

        /// <summary>
        /// 材料幸运值
        /// </summary>
        public int goods_lucky;

        /// <summary>
        /// 属性成长
        /// </summary>
        public int grade;

        /// <summary>
        /// 战力成长
        /// </summary>
        public int plus;

        /// <summary>
        /// 资质成长
        /// </summary>
        public int plus_every;
    }
}
