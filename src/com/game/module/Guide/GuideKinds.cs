namespace com.game.module.Guide
{
    /// <summary>
    /// Action states (ActionMgr.State) in which the guide and the fight AI wait for the figure.
    /// </summary>
    public enum ActionType
    {
        ACT_IDLE = 0,
        ACT_MOVE = 1,
        ACT_ATTACK = 3,
        ACT_MATTACK = 4,
        ACT_SKILL = 7,
        ACT_HURT = 10,
        ACT_KNEEL = 12,
        ACT_BEATBACKED = 14,
        ACT_DIZZ = 15,
        ACT_CHILL = 16,
        ACT_TREASURE = 21,
    }

    /// <summary>
    /// Kinds of scene figures (DisplayVo.Type) the fight AI tells apart.
    /// </summary>
    public enum SceneObjectType
    {
        TRUMP = 402,
    }

    /// <summary>
    /// Why a fight power is recalculated.
    /// </summary>
    public enum CalcFightType
    {
        GOODS_NEW = 2,
    }

    /// <summary>
    /// Guide flags the code asks GuideScriptManager about.
    /// </summary>
    public class GuideConstant
    {
        public const int CLOSE_SECRETSTORE_SCRIPT_ID = 42;
    }
}

namespace Com.Game.Module.Guide
{
    /// <summary>
    /// Panel ids of the screens a "where to get" guide leads to instead of the shop.
    /// </summary>
    public enum GuidePanelType
    {
        VIPPANEL = 10,
        WELFAREPANEL = 31,
    }
}
