/*
 * Caches the owner's role data on Start and calls the overridable CheckDeath every frame; the base
 * CheckDeath does nothing. OnEnable repeats Start only after a first cache exists and while the
 * owner is in use.
 */
namespace com.elrinia.bases.controller
{
    using com.game.vo;
    using com.elrinia.bases.display.controler;
    using UnityEngine;

    public class DeathController : MonoBehaviour
    {
        public ActionControler MeController;
        protected BaseRoleVo MeBaseRoleVo;

        private void OnEnable()
        {
            if ((this.MeBaseRoleVo != null) && this.MeController.Me.IsUsing)
            {
                this.Start();
            }
        }

        private void Start()
        {
            // The as cast leaves null for non-role data, which also stops OnEnable from
            // refreshing.
            this.MeBaseRoleVo = this.MeController.Me.GetVo() as BaseRoleVo;
        }

        private void Update()
        {
            this.CheckDeath();
        }

        protected virtual void CheckDeath()
        {
        }
    }
}
