namespace Com.Game.Module.Guild
{
    /// <summary>
    /// A member's office in the guild, as the server sends it in position (1 is the president).
    /// The text of each is the word "GuildMode_Pos" + the number.
    /// </summary>
    public enum GuildPosition : byte
    {
        PRESIDENT = 1,
        SITTING = 2,
        ELDER = 3,
        NormalMember = 4,
        Trainee = 5,
        DISCIPLE = 5,
    }

    /// <summary>
    /// The same offices under the names the member view uses.
    /// </summary>
    public enum EGuildPosition : byte
    {
        president = 1,
    }
}
