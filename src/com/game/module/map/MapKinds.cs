namespace com.game.module.map
{
    /// <summary>
    /// Map kinds (SysMapVo.type) the team and raid screens test.
    /// </summary>
    public enum MapType
    {
        DAILY_ACTIVITY = 3,
        Raid = 8,
    }
}

namespace Com.Game.Module.Map
{
    /// <summary>
    /// Map kinds (SysMapVo.type) that tell the city from the copies.
    /// </summary>
    public enum EnumMapType
    {
        CITY = 1,
        COMMON_COPY = 2,
    }

    /// <summary>
    /// Panel ids (UIGuideConst) of the screens the revive view points a fallen player to.
    /// </summary>
    public enum UiEnum
    {
        CUST_REFINE = 2,
        AIRCRAFT = 4,
        SKILL = 11,
        RIDE = 125,
    }
}
