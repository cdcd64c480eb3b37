using com.elrinia.bases.display.character.state;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A player falls once its HP has run out.
    /// </summary>
    public class PlayerDeathController : DeathController
    {
        protected override void CheckDeath()
        {
            if (MeBaseRoleVo != null && MeBaseRoleVo.CurHp == 0 && MeController.ACTControler != null && MeController.ACTControler.State != ACTION_TYPE.DEAD)
            {
                MeController.DoDeath();
            }
        }
    }
}
