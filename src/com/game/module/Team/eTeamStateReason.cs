namespace com.game.module.Team
{
    /// <summary>Why following the leader changed; the joystick one is the player moving by hand.</summary>
    public enum eTeamStateReason
    {
        eTeamStateReason_None = 0,
        eTeamStateReason_UIJoystick = 1,
    }
}
