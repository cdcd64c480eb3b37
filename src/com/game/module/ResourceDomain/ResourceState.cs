/*
 * Three states in order, Free, Working, Finish, with values zero to two.
 */
namespace com.game.module.ResourceDomain
{

    public enum ResourceState
    {
        Free = 0,
        Working = 1,
        Finish = 2,
    }
}
