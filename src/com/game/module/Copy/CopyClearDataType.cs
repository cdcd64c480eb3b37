namespace com.game.module.copy
{
    /// <summary>
    /// 副本通关数据时的类型
    /// </summary>
    public enum CopyClearDataType
    {
        /// <summary>
        /// 杀怪数量
        /// </summary>
        TYPE_KILL_MONSTER = 0,
        /// <summary>
        /// 连击
        /// </summary>
        TYPE_CONTINUE_CUT = 1,
        //采集物品
        TYPE_COLLECT_ITEM = 2,
        //生存时间
        TYPE_LIVE_TIME = 3,
    }
}
