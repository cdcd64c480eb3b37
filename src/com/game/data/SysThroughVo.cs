namespace com.game.data
{
    /// <summary>
    /// Every number is signed; goods is unparsed text.
    /// </summary>
    public class SysThroughVo
    {
        public uint unikey;

        /// <summary>
        /// 闯关id
        /// </summary>
        public int id;

        /// <summary>
        /// 地图id
        /// </summary>
        public int map_id;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 显示在排行里
        /// </summary>
        public int show;

        /// <summary>
        /// 第几层
        /// </summary>
        public int stage;

        /// <summary>
        /// 第几关
        /// </summary>
        public int layer;

        /// <summary>
        /// 下一个id
        /// </summary>
        public int next;

        /// <summary>
        /// 任务奖励
        /// </summary>
        public string goods;

        /// <summary>
        /// spirit_point is text while soul_point is an int; parse it before arithmetic.
        /// </summary>
        public string spirit_point;

        public int soul_point;

        /// <summary>
        /// 战力值
        /// </summary>
        public int rec_ability;

        public SysThroughVo() { }

    }

}
