namespace Com.Game.Module.Role
{
    /// <summary>
    /// Whose skill a skill message is about.
    /// </summary>
    public enum SkillSynType : byte
    {
        Player = 1,
        Pet = 2,
        Monster = 3,
    }
}
