/*
 * Builds a trap's display and picks one of two setup paths from SysTrapVo.res. With a nonzero res,
 * setup runs through the inherited SetVo and the AddScript override, and the model is scaled by
 * model_radio. With res zero, the cloth URL is cleared and SetVo does the same setup itself on
 * GoBase, then adds an extra particle effect. Both paths create a BaseControler pointing back at
 * this display. They add a TrapController when NeedControlScript is set, a delayed effect unless
 * type is 3, and a name label one second later when show_name is set.
 */
using System.Collections;
using com.game.data;
using com.game.module.effect;
using com.game.module.hud;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using UnityEngine;

namespace com.elrinia.bases.display.character
{
    public class TrapDisplay : ActionDisplay
    {
        /// <summary>
        /// This is set only when NeedControlScript is true and stays null otherwise, so the
        /// trapController getter and EffectCreateCallback can see null.
        /// </summary>
        TrapController _trapController;

        public TrapDisplay()
            : base()
        {
        }

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        public TrapVo GetTrapVo()
        {
            return Vo as TrapVo;
        }

        public TrapController trapController
        {
            get
            {
                return _trapController;
            }
        }

        protected override void AddScript(GameObject go)
        {
            // An existing BaseControler means the scripts were already attached, so returning
            // keeps a repeated call from adding duplicates.
            if (null != go.GetComponent<BaseControler>())
            {
                return;
            }
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
            TrapVo trapVo = GetTrapVo();
            if (trapVo.NeedControlScript)
            {
                _trapController = NGUITools.AddMissingComponent<TrapController>(go);
                _trapController.trapVo = GetTrapVo();
                _trapController.SetCenterController(Controller);
            }
            // Traps of type 3 get no effect from AddDisplay.
            if (GetTrapVo().SysTrapVo.type != 3)
            {
                AddDisplay(go);
            }
            // The collider comes from GoCloth rather than go and is left enabled.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            if (GetTrapVo().SysTrapVo.show_name)
            {
                Controller.StartCoroutine(showName());
            }            
            GoCloth.transform.localScale = Vector3.one;
        }

        private IEnumerator showName()
        {
            GameObject go = null;
            GameObject item = null;
            // The label is added one second later, and no label is made if Controller has become
            // null in the meantime.
            yield return new WaitForSeconds(1f);
            if(Controller == null)
            {
                yield break;
            }
            // The label hangs off a new empty child of the controller's object rather than off the
            // object itself.
            go = NGUITools.AddChild(Controller.gameObject);
            item = HudView.Instance.AddItem(GetTrapVo().SysTrapVo.name, go.transform, HudView.Type.Npc, 18);
            yield break;
        }

        private void AddDisplay(GameObject go)
        {
            TrapVo vo = GetTrapVo();
            var effect = new Effect()
            {
                URL = com.game.utils.UrlUtils.GetMainEffectUrl(vo.SysTrapVo.res.ToString()),
                Target = go,
                NeedCache = true,
                AutoDestroy = true,
                CreatedCallback = EffectCreateCallback,
                DelayTime = vo.SysTrapVo.delay / 1000f,
            };
            // SysTrapVo.delay is divided by 1000, so a delay of 500 gives a DelayTime of 0.5.
            EffectMgr.Instance.CreateSkillEffect(effect, false, false, true);
        }

        void EffectCreateCallback(GameObject obj)
        {
            // The effect may arrive when no TrapController exists, and then the object is not
            // handed on.
            if (_trapController != null)
            {
                _trapController.SetEffectGameObject(obj);
            }
        }

        public override void Dispose()
        {
            if (_trapController != null)
            {
                _trapController.Dispose();
            }
            // The field is cleared before base.Dispose, so a later effect callback finds no
            // controller.
            _trapController = null;
            base.Dispose();
        }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            // This expects vo to be a TrapVo; any other DisplayVo makes the cast yield null, and
            // reading SysTrapVo then throws.
            SysTrapVo sys = (vo as TrapVo).SysTrapVo;
            //机甲类型的trap走拆分逻辑
            if (sys.res != 0)
            {
                base.SetVo(vo);
                // model_radio acts as a percentage, so 150 gives a uniform scale of 1.5 on GoBase.
                float scale = sys.model_radio * 0.01f;
                GoBase.transform.localScale = new Vector3(scale, scale, scale);
            }
            //用自己的逻辑
            else
            {
                
                // With ClothUrl cleared, this path uses GoBase instead of GoCloth as the host for
                // controllers and effects.
                vo.ClothUrl = null;
                base.SetVo(vo);
                // This is the same once-only guard as in AddScript, applied to GoBase.
                if (null != GoBase.GetComponent<BaseControler>())
                {
                    return;
                }
                Controller = GoBase.AddComponent<BaseControler>();
                Controller.Me = this;
                TrapVo trapVo = GetTrapVo();
                if (trapVo.NeedControlScript)
                {
                    _trapController = NGUITools.AddMissingComponent<TrapController>(GoBase);
                    _trapController.trapVo = GetTrapVo();
                    _trapController.SetCenterController(Controller);
                }
                if (GetTrapVo().SysTrapVo.type != 3)
                {
                    AddDisplay(GoBase);
                }
                if (GetTrapVo().SysTrapVo.show_name)
                {
                    Controller.StartCoroutine(showName());
                }
                //增加trap光效
                com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.GetMainEffectUrl("91854"), (GameObject obj) =>
                {
                    // The load callback can run after GoBase is gone, and this check then skips
                    // creating the effect.
                    if (GoBase != null)
                    {
                        GameObject parEffect = GameObject.Instantiate(obj);
                        parEffect.transform.parent = GoBase.transform;
                        // The instantiated effect is centred on the trap's base object.
                        parEffect.transform.localPosition = Vector3.zero;
                    }
                  }, null, true, true, false, false, true);
            }

        }
    }
}
