namespace Com.Game.Module.Role
{
    /// <summary>
    /// Kinds of the guild member lists the box (gift) screens ask for.
    /// </summary>
    public enum BoxRoleType : byte
    {
        GIFT = 2,
    }
}
