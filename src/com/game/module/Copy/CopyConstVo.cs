namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本常量
    /// </summary>
    public class CopyConstVo
    {
        /// <summary>
        /// 世界地图上点名称、图标覆盖 0：代表名字覆盖掉图标，1：代表图标覆盖掉名字
        /// </summary>
        public const int WORLD_POINT_NAME_COVER_ICON = 0;
        //获取奖励需要的星级
        public const int GET_REWARD_NEED_STAR_NUM = 3;
    }
}
