/*
 * Shows one trump's name, star row, skill icons and 3D model in a panel that slides in and out
 * through a TweenPlay. SetView fills the labels and icons and hides the model container. The model
 * is loaded only once the panel sits at its TweenPosition end point, either straight away in
 * SetView or when the forward tween ends. loadTrumpModel asks PetDisplay to build the model and
 * subscribes to the vo's load callback, and onTrumpModelLoadBack keeps the first display that
 * arrives and parents it under the container. clear disposes that display, so the next load builds
 * a new one.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Manager;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.character;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TrumpPicView
    {
        public GameObject gameObject;
        public TrumpVo currentTrumpVo;
        /// <summary>
        /// The loaded model, or null before the first load callback and again after clear;
        /// loadTrumpModel, onModelTouch and tweenPlayForwardEnd all branch on it.
        /// </summary>
        private PetDisplay petDisplay;
        /// <summary>
        /// The vo whose ModelLoadCallBack was subscribed, so the handler unsubscribes from that
        /// same vo even if currentTrumpVo has changed since.
        /// </summary>
        private TrumpVo loadingTrumpVo;
        private TweenPlay tweenPlay;
        private UIWidgetContainer modelContianer;

        public void initView(GameObject go)
        {
            this.gameObject = go;
            this.tweenPlay = NGUITools.FindInChild<TweenPlay>(this.gameObject, string.Empty);
            this.modelContianer = NGUITools.FindInChild<UIWidgetContainer>(this.gameObject, "modelContianer");
            // Taps on the model container are routed to onModelTouch.
            this.modelContianer.onClick = new UIWidgetContainer.VoidDelegate(this.onModelTouch);
        }

        public void SetView(TrumpVo trump)
        {
            this.currentTrumpVo = trump;
            NGUITools.FindInChild<UILabel>(this.gameObject, "txtname").text = TrumpLogic.GetPetName(trump.pTrump.evolution, trump.Name, trump.SysTrump.title);
            List<GameObject> stars = new List<GameObject>();
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/1"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/2"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/3"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/4"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/5"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/6"));
            stars.Add(NGUITools.FindChild(this.gameObject, "stars/7"));
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(i < 0);
            }
            // Slot 0 shows the talent skill and slots 1 to 3 show normalSkillList entries 0 to 2,
            // so that list needs at least three entries.
            List<GameObject> skillSlots = new List<GameObject>();
            skillSlots.Add(NGUITools.FindChild(this.gameObject, "jineng/1"));
            skillSlots.Add(NGUITools.FindChild(this.gameObject, "jineng/2"));
            skillSlots.Add(NGUITools.FindChild(this.gameObject, "jineng/3"));
            skillSlots.Add(NGUITools.FindChild(this.gameObject, "jineng/4"));
            for (int j = 0; j < skillSlots.Count; j++)
            {
                UISprite sprite = NGUITools.FindInChild<UISprite>(skillSlots[j], "icon");
                // Each slot is pointed at the CommonIcon atlas before its sprite name is set.
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                if (j == 0)
                {
                    SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(this.currentTrumpVo.talentSkill);
                    sprite.spriteName = sysSkillBaseVo.icon.ToString();
                }
                else
                {
                    // j - 1 maps slot 1 to list index 0 and slot 3 to index 2.
                    sprite.spriteName = trump.normalSkillList[j - 1].skillInfo.icon.ToString();
                }
            }
            // The model stays hidden unless the panel already stands at its TweenPosition end
            // point, for example when SetView runs after the slide-in; otherwise
            // tweenPlayForwardEnd loads and shows it. A TweenPosition component must be on the
            // root.
            this.modelContianer.SetActive(false);
            if (this.gameObject.transform.localPosition == this.gameObject.GetComponent<TweenPosition>().to)
            {
                this.loadTrumpModel();
                this.modelContianer.SetActive(true);
            }
        }

        private void loadTrumpModel()
        {
            // Nothing is loaded while a display with a GoBase exists; only clear resets
            // petDisplay.
            if ((this.petDisplay == null) || (this.petDisplay.GoBase == null))
            {
                this.loadingTrumpVo = this.currentTrumpVo;
                // Subscribing before CreatePet puts the handler in place even if the callback
                // fires during that call.
                this.loadingTrumpVo.ModelLoadCallBack += new Action<BaseDisplay>(this.onTrumpModelLoadBack);
                PetDisplay.CreatePet(this.currentTrumpVo);
            }
        }

        /// <summary>
        /// A tap before the model has loaded does nothing.
        /// </summary>
        private void onModelTouch(GameObject go)
        {
            if (this.petDisplay != null)
            {
                this.petDisplay.Controller.ACTControler.SetState(30);
            }
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Removing a new delegate instance works because C# delegate equality compares target
            // and method.
            this.loadingTrumpVo.ModelLoadCallBack -= new Action<BaseDisplay>(this.onTrumpModelLoadBack);
            // If a display is already held, the newly loaded one is not attached.
            if (this.petDisplay == null)
            {
                this.petDisplay = (PetDisplay) go;
                this.setModel();
            }
        }

        public void PlayForward()
        {
            this.tweenPlay.PlayForward();
            // The final true makes the callback one-shot, so repeated PlayForward calls do not
            // pile up handlers.
            EventDelegate.Add(this.tweenPlay.OnEnd, new EventDelegate.Callback(this.tweenPlayForwardEnd), true);
        }

        public void PlayReverse()
        {
            // The model is hidden before the reverse tween so it does not show while the panel
            // slides out.
            this.modelContianer.SetActive(false);
            this.tweenPlay.PlayReverse();
        }

        private void setModel()
        {
            this.petDisplay.GoBase.transform.parent = this.modelContianer.transform;
            // Places the model at a fixed offset of (25, -120) inside the container and scales it
            // by 200 on each axis.
            this.petDisplay.GoBase.transform.localPosition = new Vector3(25f, -120f, 0f);
            this.petDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            // NGUITools.SetLayer applies the Mode layer to the whole model hierarchy.
            NGUITools.SetLayer(this.petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            this.petDisplay.BoxCollider.enabled = false;
        }

        private void tweenPlayForwardEnd()
        {
            // Both branches show the container; with no display yet, the model appears later, when
            // setModel parents it.
            if (this.petDisplay != null)
            {
                this.modelContianer.SetActive(true);
            }
            else
            {
                this.loadTrumpModel();
                this.modelContianer.SetActive(true);
            }
        }

        public void clear()
        {
            // After clear, the next SetView at the end position or the next forward tween end
            // starts a new load.
            if (this.petDisplay != null)
            {
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }
            this.currentTrumpVo = null;
        }
    }
}
