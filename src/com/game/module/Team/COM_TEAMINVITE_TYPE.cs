namespace com.game.module.Team
{
    /// <summary>
    /// The channel a team invitation is sent by (write_50_4): 1 to the world, 4 to one role by
    /// id (as the chat's create-and-invite does).
    /// </summary>
    public enum COM_TEAMINVITE_TYPE
    {
        COM_TEAMINVITE_WORLD = 1,
        COM_TEAMINVITE_SELFROLEID = 4,
    }
}
