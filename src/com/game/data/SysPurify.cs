namespace com.game.data
{
    /// <summary>
    /// goods_hold is a flat id-then-count pair, so {id, 3} asks for three of that item.
    /// </summary>
    public class SysPurify
    {
        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        /// <summary>
        /// 星级
        /// </summary>
        public int star;

        /// <summary>
        /// 概率
        /// </summary>
        public int chance;

        /// <summary>
        /// RE给定材料
        /// </summary>
        public uint[][] goods_re;

        /// <summary>
        /// 道具ID,道具数量
        /// </summary>
        public uint[] goods_hold;

        /// <summary>
        /// 幸运材料
        /// </summary>
        public uint goods_lucky;

        /// <summary>
        /// 目标属性
        /// </summary>
        public uint[][] target;

        /// <summary>
        /// 特效
        /// </summary>
        public uint[] effect;
        /// <summary>
        /// Signed int, unlike the unsigned goods and effect columns around it.
        /// </summary>
        public int gold;

        /// <summary>
        /// 等级
        /// </summary>
        public int level;

        /// <summary>
        /// 升星材料
        /// </summary>
        public uint[][] goods_tu;
    }
}
