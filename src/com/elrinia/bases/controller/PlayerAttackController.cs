namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A player's action queue (the attack combo and skills as the base class takes them).
    /// </summary>
    public class PlayerAttackController : AttackControllerBase
    {
    }
}
