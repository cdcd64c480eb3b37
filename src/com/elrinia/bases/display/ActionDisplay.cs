/*
 * Gives an on-map actor its health bar, speech bubble and name widgets, and attaches its
 * controller components to its GameObject. The init methods take views built elsewhere, cache
 * their child widgets and leave them hidden. HpViewHide and SetGoHealthStyle later act on those
 * cached widgets and skip any that were never set. AddScript builds the controller chain once per
 * GameObject and links each sub-controller back to the ActionControler.
 */
namespace com.elrinia.bases.display
{
    using com.game;
    using com.game.module.effect;
    using com.game.module.fight;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.controller;
    using com.elrinia.bases.display.character;
    using com.elrinia.bases.display.controler;
    using Holoville.HOTween;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// Subclasses may override InitHealthView and GetSkillSynType; the defaults here fill the bar
    /// for only two Type values and report Player.
    /// </summary>
    public abstract class ActionDisplay : BaseDisplay
    {
        public BoxCollider BoxCollider;
        protected UISlider _healthSlider;
        protected UIFollowTarget _healthFollowTarget;
        protected GameObject MonsterNameAndLvGo;
        public MonsterVo mvo;
        public GameObject _speakGameObject;
        public UILabel SpeakLabel;
        public GameObject MonsterSpecialNameGo;
        public vp_Timer.Handle handler = new vp_Timer.Handle();

        public void InitSpeakView(GameObject speakView)
        {
            this._speakGameObject = speakView;
            this.SpeakLabel = speakView.FindInChild<UILabel>("msg");
            // The child named "gantanhao" and the whole bubble both start inactive.
            this._speakGameObject.transform.Find("gantanhao").gameObject.SetActive(false);
            speakView.SetActive(false);
        }

        public void HpViewHide()
        {
            if (this._healthSlider != null)
            {
                this._healthSlider.transform.parent.gameObject.SetActive(false);
            }
            if (this.MonsterSpecialNameGo != null)
            {
                this.MonsterSpecialNameGo.gameObject.SetActive(false);
            }
            // Name and level are hidden only when this actor's role data reports hidden and
            // MainTopLeftView currently holds a monster with the same Id as mvo; the shared
            // isShowNameLv flag is cleared in that case.
            if (this.GetMeVoByType<BaseRoleVo>().isHide() && ((Singleton<MainTopLeftView>.Instance.mvo != null) && (Singleton<MainTopLeftView>.Instance.mvo.Id == this.mvo.Id)))
            {
                Singleton<MainTopLeftView>.Instance.isShowNameLv = false;
                if (this.MonsterNameAndLvGo != null)
                {
                    // Both the parent container and the widget itself are switched off.
                    this.MonsterNameAndLvGo.transform.parent.gameObject.SetActive(false);
                    this.MonsterNameAndLvGo.SetActive(false);
                }
            }
        }

        public virtual void InitHealthView(GameObject healthView)
        {
            this._healthSlider = healthView.FindInChild<UISlider>("health");
            // Type picks which Vo subclass to read; a failed cast or any other Type leaves the
            // slider value untouched.
            if (base.Type == 0x192)
            {
                TrumpVo vo = this.Vo as TrumpVo;
                if (vo != null)
                {
                    // The float cast keeps the division from truncating: CurHp 30 and Hp 120 give
                    // 0.25, not 0.
                    this._healthSlider.value = (vo.CurHp) / ((float) vo.Hp);
                }
            }
            else if (base.Type == 100)
            {
                PlayerVo vo2 = this.Vo as PlayerVo;
                if (vo2 != null)
                {
                    this._healthSlider.value = (vo2.CurHp) / ((float) vo2.Hp);
                }
            }
            // The view is hidden on every branch, including when no value was set.
            healthView.SetActive(false);
        }

        public void SetGoHealthStyle(byte style = 0)
        {
            if (this._healthSlider == null)
            {
                return;
            }
            UISprite component = this._healthSlider.gameObject.FindInChild<UISprite>("foreground");
            if (component == null)
            {
                return;
            }
            // Style values other than 0 and 1 leave the sprite as it is.
            switch (style)
            {
                case 0:
                    component.spriteName = "gwxt";
                    break;

                case 1:
                    component.spriteName = "gwxt_1";
                    break;
            }
        }

        protected override void AddScript(GameObject go)
        {
            // An existing ActionControler means the chain is already built, so repeat calls add no
            // duplicate components.
            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            base.Controller = go.AddComponent<ActionControler>();
            // Controller and Me are set first because each sub-controller below is linked back to
            // this ActionControler.
            base.Controller.Me = this;
            base.Controller.SkillController = go.AddComponent<SkillController>();
            base.Controller.SkillController.MeController = base.Controller as ActionControler;
            // Init runs only after MeController is assigned.
            base.Controller.SkillController.Init();
            AttackControllerBase base2 = go.AddComponent<AttackControllerBase>();
            base2.MeController = base.Controller as ActionControler;
            base.Controller.AttackController = base2;
            BeAttackedControllerBase base3 = go.AddComponent<BeAttackedControllerBase>();
            base3.meController = base.Controller as ActionControler;
            base.Controller.BeAttackedController = base3;
            // An ActionEventController already on GoCloth is reused, and it is pointed at the same
            // SkillController created above.
            base.Controller.ActionEventController = base.GoCloth.GetComponent<ActionEventController>() ?? base.GoCloth.AddComponent<ActionEventController>();
            base.Controller.ActionEventController.SkillController = base.Controller.SkillController;
        }

        public virtual Com.Game.Module.Role.SkillSynType GetSkillSynType()
        {
            return Com.Game.Module.Role.SkillSynType.Player;
        }
   }
}
