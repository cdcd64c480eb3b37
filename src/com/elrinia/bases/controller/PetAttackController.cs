namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A pet's action queue (its attacks as the base class takes them).
    /// </summary>
    public class PetAttackController : AttackControllerBase
    {
    }
}
