namespace com.game.module.Guide
{
    /// <summary>
    /// 脚本解析类\
    /// </summary>
    enum GuideScriptActionType
    {
        /// <summary>
        /// Action kinds read from guide scripts. Values are explicit so they match the script data.
        /// </summary>
        BTN = 0,
        FUNCTION = 1,
        WAIT = 2,
        SAY = 3,
        ISFORCE = 4,
    }

    /// <summary>
    /// 开放指引类型
    /// </summary>
    public enum FunctionOpenType
    {
        /// <summary>
        /// Values start at 1, so 0 is not a defined open type.
        /// </summary>
        DownLow = 1, //1屏幕左下向右上箭头
        DownHight = 2, //2屏幕左下向右上箭头
        Up = 3,                //3任务栏
        Normal = 4,            //4任务特殊箭头
        BottomRight = 5,            //5任务
    }

    /// <summary>
    /// 如果是弹出窗口的 右上角的指向 1屏幕右上箭头
    /// </summary>
    public enum GuideShowType
    {
        /// <summary>
        /// Values start at 1, so default(GuideShowType), which is 0, is undefined.
        /// </summary>
        UpRight = 1,//1屏幕右上箭头
        DownRight = 2,//2屏幕右上箭头
        UpLeft = 3,//3屏幕下左箭头
        DownLeft = 4,//4屏幕下左箭头
    }

    //触发类型
    public enum TriggerType
    {
        /// <summary>
        /// Explicit trigger codes from 1 to 6, which must match the guide configuration.
        /// </summary>
        AcceptTask = 1,//接取任务
        FinishTask = 2,//完成任务
        SpecailCopy = 3,//副本
        Self = 4,//自发
        Level = 5,//等级变化
        FunOpen = 6,//开启功能通知后触发
    }
}
