using com.game.consts;

namespace com.game.module.main
{
    /// <summary>
    /// 公告类型
    /// </summary>
    public  enum NoticeType
    {
        /// <summary>
        /// Explicit codes 1 and 2. Zero is not a defined notice type.
        /// </summary>
        Notice = 1,//公告
        Rumor = 2,//传闻
    }

    /// <summary>
    /// 图标显示类型
    /// </summary>
    public enum ShowType
    {
        /// <summary>
        /// 0:显示全部(默认); 
        /// </summary>
        showAll = 0,
        /// <summary>
        /// 1:隐藏全部; 
        /// </summary>
        hideAll = 1,
        /// <summary>
        /// 2:第一行默认显示开关，其他的默认隐藏(本地记录)
        /// </summary>
        showFirstRowIcons = 2,
    }

}
