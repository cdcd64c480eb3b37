namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A player's moves besides walking (as the base class keeps them).
    /// </summary>
    public class PlayerMoveController : MoveControllerBase
    {
    }
}
