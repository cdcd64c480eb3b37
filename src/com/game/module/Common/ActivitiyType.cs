namespace Com.Game.Module.Common
{
    /// <summary>
    /// Daily activity ids (SysDailyActivityVo id and the open-level module id) that modes name.
    /// </summary>
    public enum ActivitiyType
    {
        BONGXI = 46
    }
}
