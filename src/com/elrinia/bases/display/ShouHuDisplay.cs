/*
 * Attaches controllers to a ShouHu display's object once: a BaseControler pointing back at this
 * display, and a ShouHuBaseController given the ShouHuVo, that BaseControler and GoCloth's
 * ActionMgr.
 */
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.display
{
    public class ShouHuDisplay : ActionDisplay
    {
        public ShouHuDisplay()
            : base()
        {
        }

        protected override void AddScript(GameObject go)
        {
            // An existing BaseControler means setup already ran, so returning here keeps
            // components from being added twice.
            if (null != go.GetComponent<BaseControler>())
            {
                return;
            }
            Controller = go.AddComponent<BaseControler>();

            Controller.Me = this;
            ShouHuVo vo = GetMeVoByType<ShouHuVo>();
            ShouHuBaseController sh = go.AddComponent<ShouHuBaseController>();
            sh.shouHuVo = vo;
            sh.baseControler = Controller;
            sh.actionMgr = GoCloth.GetComponent<ActionMgr>();
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;
        }
    }
}
