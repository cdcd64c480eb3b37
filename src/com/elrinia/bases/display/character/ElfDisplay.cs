using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// The escorted spirit of a convoy (ElfVo): ElfAiController walks it, its glow shows while
    /// it is escorted and its name tells how often it was robbed.
    /// </summary>
    public class ElfDisplay : ActionDisplay
    {
        private GuardEffectControler effectController;

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            ElfAiController ai = go.AddComponent<ElfAiController>();
            ai.ActionController = Controller as ActionControler;
            ai.MeController = Controller as ActionControler;
            ai.ElfVo = GetMeVoByType<ElfVo>();
            Controller.AiController = ai;
            effectController = NGUITools.AddMissingComponent<GuardEffectControler>(GoCloth);
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
        }

        public void setEffectVisible(bool value = true)
        {
            if (effectController != null)
            {
                effectController.SetVisible(value);
            }
        }

        /// <summary>
        /// The name shows the times the cargo was robbed.
        /// </summary>
        public void UpdateGoodsNum()
        {
            ElfVo vo = GetMeVoByType<ElfVo>();
            if (vo == null || Controller == null || Controller.GoName == null)
            {
                return;
            }
            UILabel label = Controller.GoName.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = vo.Name + " (" + vo.RobbedTimes + ")";
            }
        }
    }
}
