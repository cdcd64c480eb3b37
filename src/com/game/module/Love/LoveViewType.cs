namespace com.game.module.Love
{
    /// <summary>
    /// 面板类型枚举
    /// </summary>
    public enum LoveViewType
    {
        /// <summary>
        /// None = 0 is the default value, meaning no panel is selected.
        /// </summary>
        None = 0,
        // 个人空间
        PersonalZone = 1,
        // 情侣任务
        LoveTask = 2,
        // 个人空间明细
        PersonalZoneRecord = 3,
        // 结婚
        Marry = 4,
        // 亲密奖励
        IntimateReward = 5,
        //爱情宝箱
        rewardBox = 6,
        //生宝宝
        baby = 7,
        //求婚
        seeking = 8,
    }
}
