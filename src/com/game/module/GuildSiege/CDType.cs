/*
 * Four categories numbered zero to three; Normal is zero, the rest follow.
 */
namespace com.game.module.GuildSiege
{
    public enum CDType
    {
        Normal = 0,
        DIE,
        QUIT,//第一次加载角色
        ActOver,
    }
   
}
