/// <summary>
/// 登入欢迎界面
/// </summary>

using System;
using com.game.module;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.LocalVar;
using com.game.vo;
using com.game.utils;
using com.game.module.effect;

namespace com.game.module.main
{
    /// <summary>
    /// Welcome popup that is opened with a close callback. It grows in over 0.25 s and closes by
    /// playing the reverse animation, which is started by a click on the button, the mask or the
    /// close button, or by a 15 s timer. The first close also opens main-task navigation.
    /// </summary>
    class WelcomeView : BaseView<WelcomeView>
    {
        private GameObject effectGo;
        private Action callBack;
        private GameObject ViewObj;
        private TweenScale tsc;
        private TweenPosition tpo;
        private TweenPlay tpl;
        /// <summary>
        /// Each CloseTheView call adds one delegate to this list, and the list becomes the
        /// TweenPlay's finish handlers.
        /// </summary>
        private List<EventDelegate> CallBackEve = new List<EventDelegate>();
        /// <summary>
        /// True until the first close, which is the only one that schedules the task navigation.
        /// </summary>
        private bool first = true;

        public override string url
        {
            get
            {
                return "UI/Main/WelcomeView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.LowLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                // The view is destroyed on close, and IsNeedGC below enables the GC override.
                return true;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsCloseCantrol
        {
            get
            { return false; }
        }

        protected override bool IsNeedGC
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            Button btn_close = this.FindInChild<Button>("view/btn_close");
            UIWidgetContainer clickModel = this.FindInChild<UIWidgetContainer>("view/mask");
            UIWidgetContainer btn_go = this.FindInChild<Button>("view/btn_go");


            // All three click targets share this handler: it logs newbie step 10040 and then
            // starts the closing animation.
            btn_go.onClick = (GameObject btn) =>
            {
				com.net.debug.StatisLog.SendNewbieStep(10040);
                CloseTheView();
            };
            clickModel.onClick = btn_go.onClick;
            btn_close.onClick = btn_go.onClick;

            ViewObj = this.FindChild("view");
            tsc = ViewObj.GetComponent<TweenScale>();
            tpo = ViewObj.GetComponent<TweenPosition>();
            tpl = ViewObj.GetComponent<TweenPlay>();
        }


        public void OpenView(Action CloseCallBack)
        {
            // The callback is stored before opening, so HandleBeforeCloseView can call it.
            this.callBack = CloseCallBack;
            base.OpenView();
        }

        /// <summary>
        /// Records that the welcome was shown, plays the entry tween, adds the button effect, and
        /// schedules CloseTheView after 15 s.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            LocalVarManager.SetBool("WelcomeView", true);
            SetTweenInfo(tsc, tpo, tpl);
            MeVo.instance.showWelcome = true;
            loadEffect(FindChild("view/btn_go"), "30075");

            //自动关闭
            vp_Timer.In(15f, this.CloseTheView);
        }

        /// <summary>
        /// The view tweens from 0.02 scale at (-395, 180) to full size at the origin over 0.25 s,
        /// played once.
        /// </summary>
        private void SetTweenInfo(TweenScale tsc, TweenPosition tpo, TweenPlay tpl)
        {
            tsc.from = new Vector3(0.02f, 0.02f, 0.02f);
            tsc.to = new Vector3(1f, 1f, 1f);

            tpo.from = new Vector3(-395f, 180f, 0f);
            tpo.to = new Vector3(0f, 0f, 0f);

            tsc.duration = 0.25f;
            tpo.duration = 0.25f;
            tpo.style = UITweener.Style.Once;
            tsc.style = UITweener.Style.Once;
            tpl.style = UITweener.Style.Once;
            tpl.PlayForward();
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels the pending 15 s auto-close so it cannot fire after a manual close.
            vp_Timer.CancelAll("CloseTheView");

            if (first)
            {
                first = false;

                //0.3s主城界面显示中调用，避免延迟弹出与第一次新手引导冲突      			
				vp_Timer.In(0.3f,() =>{ 
					Singleton<Assets.Scripts.com.game.module.Task.TaskNavigator>.Instance.OnClickTask(com.game.module.Task.TaskType.Main, false);
				});
            }

            if (callBack != null)
            {
                // The caller's callback runs after the task navigation is scheduled, not after it
                // runs.
                callBack();
            }
        }

        public void CloseTheView()
        {
            // This does not close at once; CloseView runs when the reverse tween finishes.
            SetTweenInfo2(tsc, tpo, tpl);
        }

        private void SetTweenInfo2(TweenScale tsc, TweenPosition tpo, TweenPlay tpl)
        {
            EventDelegate ed = new EventDelegate(() =>
            {
                CloseView();
            });
            CallBackEve.Add(ed);

            // These are the endpoints of SetTweenInfo in reverse, so the view shrinks back toward
            // (-395, 180).
            tsc.from = new Vector3(1f, 1f, 1f);
            tsc.to = new Vector3(0.02f, 0.02f, 0.02f);


            tpo.from = new Vector3(0f, 0f, 0f);
            tpo.to = new Vector3(-395f, 180f, 0f);

            tsc.duration = 0.25f;
            tpo.duration = 0.25f;


            tpo.style = UITweener.Style.Once;
            tsc.style = UITweener.Style.Once;
            tpl.style = UITweener.Style.Once;

            tpl.PlayForward();
            // The handlers are set right after PlayForward, which works because the tween runs
            // 0.25 s before it finishes.
            tpl.onFinished = CallBackEve;

        }
        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void GC()
        {
            base.GC();
            // Clears the background atlas texture when the view is collected.
            UIAtlas atlas = this.FindInChild<UISprite>("view/bg").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }
        /// <summary>
        /// Loads a UI effect asynchronously and attaches it to parent at zero offset, at 1.1 times
        /// the prefab scale.
        /// </summary>
        private void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, prefab =>
            {
                // The parent may have been destroyed while the asset was loading.
                if (parent == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    //find & 删除
                    effectGo = NGUITools.FindChild(parent, effectId);
                    if (effectGo != null)
                    {
                        GameObject.Destroy(effectGo);
                        effectGo = null;
                    }

                    GameObject go = GameObject.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(go, url);
                    // A parent on the NGUI layer puts the effect on Viewport; any other parent
                    // layer puts it on TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    go.SetActive(false);
                    // The effectId name is what lets a later call find and replace this copy.
                    go.name = effectId;

                    var scale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = scale * 1.1f;
                    go.transform.localEulerAngles = Vector3.zero;
                    // The object stays inactive while it is reparented and scaled, and is
                    // activated once in its final place.
                    go.SetActive(true);
                }
            });
        }
    }
}
