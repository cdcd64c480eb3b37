namespace com.game.consts
{
    /// <summary>
    /// Map kinds (SysMapVo.type) in which buffs may change a role's body.
    /// </summary>
    public enum SceneType
    {
        NormalScene = 1,
        FameArena = 9,
    }

    /// <summary>
    /// What changed a role's body (DisplayVo.ChangedTriggerType); 0 is a change the role chose.
    /// </summary>
    public class ChangeTriggerType
    {
        public const int State = 1;
    }
}
