namespace Com.Game.Module.Soul
{
    /// <summary>
    /// Where a soul lies on the soul screens: the bag, a hole of the role, a locked hole, or the
    /// eat list.
    /// </summary>
    public enum SoulRepos
    {
        bag = 0,
        role = 1,
        locked = 2,
        Eat = 3,
    }

    /// <summary>
    /// A soul's colour (SysSoul.color).
    /// </summary>
    public enum SoulColor
    {
        sc_white = 1,
        sc_green = 2,
        sc_blue = 3,
        sc_purple = 4,
        sc_orange = 5,
        sc_red = 6,
    }

    /// <summary>
    /// A soul's kind (SysSoul.type): an ordinary soul, or one that can only be eaten.
    /// </summary>
    public enum SoulType
    {
        st_normal = 1,
        st_eatonly = 2,
    }
}
