/**
 * @文件名称：Confirm.cs
 * @简要描述：确认提示框
 * @date 2013-09-08 上午12:40
 */





namespace com.game.Public.Confirm
{
    /// <summary>
    /// 按钮回调
    /// </summary>
    public delegate void ClickCallback();

    /// <summary>
    /// 关闭回调
    /// </summary>
    public delegate void ClosedCallback();
}
