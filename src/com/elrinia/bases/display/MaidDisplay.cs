/*
 * Gives a maid display its movement and AI components, and plays a one-shot effect at its
 * position. AddScript attaches an ActionControler, then a MaidAiController wired to that
 * controller, to the maid's MaidVo and to the ActionMgr on GoCloth. ShowReliveEffect loads an
 * effect asset and places the new instance where GoBase stands.
 */
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// A player's maid (MaidVo), walked by MaidAiController; its name label is a HUD item.
    /// When it jumps back beside its master a puff of smoke shows.
    /// </summary>
    public class MaidDisplay : ActionDisplay
    {
        protected override void AddScript(GameObject go)
        {
            // A GameObject that already has an ActionControler is left as it is, so calling
            // AddScript twice adds no second controller or AI.
            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            MaidAiController ai = go.AddComponent<MaidAiController>();
            ai.maidVo = GetMeVoByType<MaidVo>();
            ai.baseControler = Controller;
            ai.ActionController = Controller as ActionControler;
            ai.MeController = Controller as ActionControler;
            ai.actionMgr = GoCloth.GetComponent<ActionMgr>();
            Controller.AiController = ai;
        }

        public void ShowReliveEffect()
        {
            if (GoBase == null)
            {
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("999"), o =>
            {
                // If the asset fails to load, an empty GameObject is created instead, so the
                // position is still set.
                GameObject effect = o != null ? Object.Instantiate(o) : new GameObject("999");
                effect.SetActive(true);
                effect.transform.position = GoBase.transform.position;
            });
        }
    }
}
