using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// A player's guard spirit (GuardVo), kept beside its master by GuardBaseController; its
    /// glow (effectControler) shows when the guard has one.
    /// </summary>
    public class GuardDisplay : ActionDisplay
    {
        public GuardEffectControler effectControler;

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            GuardBaseController guard = go.AddComponent<GuardBaseController>();
            guard.guardVo = GetMeVoByType<GuardVo>();
            guard.baseControler = Controller;
            guard.actionMgr = GoCloth.GetComponent<ActionMgr>();
            effectControler = NGUITools.AddMissingComponent<GuardEffectControler>(GoCloth);
        }
    }
}
