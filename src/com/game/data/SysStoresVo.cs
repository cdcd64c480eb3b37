namespace com.game.data
{
    /// <summary>
    /// There are twelve fixed cell fields, so a cell_number above 12 has no matching field. Each
    /// cell nests three array levels that may differ in length. Weights in a cell are relative:
    /// entries weighted 30 and 70 stand at 3 to 7, whatever their sum.
    /// </summary>
    public class SysStoresVo
    {
        public uint unikey;

        /// <summary>
        /// 1普通令，2高级令
        /// </summary>
        public int type;

        /// <summary>
        /// 等级
        /// </summary>
        public int lvl;

        /// <summary>
        /// 可选格子总数
        /// </summary>
        public int cell_number;

        /// <summary>
        /// 对白
        /// </summary>
        public string talk;

        /// <summary>
        /// 第1格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_1;

        /// <summary>
        /// 第2格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_2;

        /// <summary>
        /// 第3格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_3;

        /// <summary>
        /// 第4格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_4;

        /// <summary>
        /// 第5格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_5;

        /// <summary>
        /// 第6格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_6;

        /// <summary>
        /// 第7格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_7;

        /// <summary>
        /// 第8格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_8;

        /// <summary>
        /// 第9格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_9;

        /// <summary>
        /// 第10格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_10;

        /// <summary>
        /// 第11格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_11;

        /// <summary>
        /// 第12格奖励：权重、物品、数量
        /// </summary>
        public uint[][][] cell_12;

        public SysStoresVo() { }

    }

}
