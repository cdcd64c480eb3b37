
namespace com.game.Module.Title
{
    /// <summary>
    /// 皮肤子类型
    /// </summary>
    /// 
    public enum SubViewType : int
    {
        /// <summary>
        /// 排行
        /// </summary>
        rank = 3,
        /// <summary>
        /// 限时
        /// </summary>
        timeLimit = 4,
        /// <summary>
        /// 大乱斗
        /// </summary>
        daluandou = 6,

        /// <summary>
        /// 氪金
        /// </summary>
        consume = 7,
        /// <summary>
        /// 自定义
        /// </summary>
        diy = 8,
        /// <summary>
        /// 学业
        /// </summary>
        school = 9,
        /// <summary>
        /// 婚姻
        /// </summary>
        marry = 10,
    };

}
