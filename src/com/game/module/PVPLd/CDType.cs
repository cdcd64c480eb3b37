/*
 * Same four members and values, zero to three, as the guild siege CDType.
 */
namespace com.game.module.PVPLd
{
    public enum CDType
    {
        Normal = 0,
        DIE,
        QUIT,//第一次加载角色
        ActOver,
    }
}
