/// <summary>
/// Unlike the other constant classes, this one is in the global namespace. It is marked for
/// stateless xLua hotfix.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MapTransformConst
{
    /// <summary>
    /// 副本
    /// </summary>
    public const int POS_TYPE_COPY = 1;
    /// <summary>
    /// 城镇
    /// </summary>
    public const int POS_TYPE_CITY = 2;
    /// <summary>
    /// 野外boss
    /// </summary>
    public const int POS_TYPE_WILDBOSS = 3;
    /// <summary>
    /// 星系副本
    /// </summary>
    public const int POS_STAR_MAZE = 4;

}
