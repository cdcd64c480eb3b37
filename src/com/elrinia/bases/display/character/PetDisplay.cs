/*
 * Shows a pet (TrumpVo) in the scene and wires its controllers, health bar and speech bubble.
 * CreatePet fills model and material paths on the vo and hands it to SetVo. AddScript attaches
 * controllers according to Vo.Type and subscribes MyDataUpdate, so HP changes refresh the health
 * bar through IsShowHp. Speech timing uses the TrumpMode singleton, so every pet shares one
 * schedule. ClearPetTarget and ReturnToMaster reset the three target references and drive the
 * PetAiController.
 */
namespace com.elrinia.bases.display.character
{
    using Com.Game.Module.Role;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.fight;
    using com.game.module.Guide;
    using com.game.module.map;
    using com.game.module.test;
    using Com.Game.Module.Trump;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.controller;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.controler;
    using PCustomDataType;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class PetDisplay : ActionDisplay
    {
        /// <summary>
        /// ClearPetTarget nulls all three of these references, while ReturnToMaster nulls only
        /// attackPetDisplay.
        /// </summary>
        public ActionDisplay attackMasterDisplay;
        public ActionDisplay attackPetDisplay;
        public ActionDisplay masterAttackDisplay;
        private float nextCitySpeakTime;
        private float lastHurtSpeakTime;
        private float lastDeadSpeakTime;
        private bool speaking;
        private bool needAutoHideHealth;
        private int showTime;
        private TrumpTalentSkillController _talentSkillController;
        private System.Random rand;

        public PetDisplay()
        {
            this.showTime = 4;
            this.rand = new System.Random();
        }

        /// <summary>
        /// Returns null for a null vo. Otherwise it builds paths from SysTrump: for model 2001 and
        /// trump_res "a" it gives "Model/Monster/2001/Model/BIP.assetbundle" and
        /// "Model/Monster/2001/FBX/Materials/a.assetbundle". Type is set to 0x193 before SetVo, and
        /// AddScript branches on that value.
        /// </summary>
        public static PetDisplay CreatePet(TrumpVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = 0x193;
            PetDisplay display = new PetDisplay();
            vo.ModelID = vo.SysTrump.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysTrump.trump_res + ".assetbundle";
            display.SetVo(vo, true);
            return display;
        }

        /// <summary>
        /// Requires Controller to be set and its AiController to be a PetAiController. Otherwise
        /// the as-cast yields null and the assignment to _currentTarget throws.
        /// </summary>
        public void ClearPetTarget()
        {
            this.masterAttackDisplay = this.attackMasterDisplay = this.attackPetDisplay = null;
            PetAiController controller = base.Controller.AiController as PetAiController;
            controller._currentTarget = null;
        }

        /// <summary>
        /// Does nothing while the pet's CurHp is 0 or no Controller exists. Otherwise it forces the
        /// "idel" action at once before the AI walks back.
        /// </summary>
        public void ReturnToMaster()
        {
            TrumpVo meVoByType = base.GetMeVoByType<TrumpVo>();
            if (meVoByType.CurHp != 0L)
            {
                if (base.Controller != null)
                {
                    base.Controller.ACTControler.SetImmediately("idel");
                    PetAiController controller = base.Controller.AiController as PetAiController;
                    controller.ReturnToMaster(false, 0f, 0f);
                    this.attackPetDisplay = null;
                }
            }
        }

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        public TrumpTalentSkillController talentSkillController
        {
            get
            {
                return this._talentSkillController;
            }
        }

        /// <summary>
        /// Each branch returns early when its controller component already exists on go, so a
        /// repeated call neither duplicates components nor adds a second data-update subscription.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            ActionEventController component;
            MoveControllerBase base3;
            PetAiController controller;
            // Type 0x193 gets only a BaseControler and a disabled collider, with no skill, attack,
            // move or AI controllers.
            if (base.Vo.Type == 0x193)
            {
                if (go.GetComponent<BaseControler>() != null)
                {
                    return;
                }
                base.Controller = go.AddComponent<BaseControler>();
                base.Controller.Me = this;
                base.BoxCollider = base.GoCloth.GetComponent<BoxCollider>();
                base.BoxCollider.enabled = false;
            }
            else
            {
                if (go.GetComponent<ActionControler>() != null)
                {
                    return;
                }
                // ActionControler is created first because every sub-controller below receives it
                // as MeController.
                base.Controller = go.AddComponent<ActionControler>();
                base.Controller.Me = this;
                base.Controller.SkillController = go.AddComponent<SkillController>();
                base.Controller.SkillController.MeController = base.Controller as ActionControler;
                // Init runs only after MeController has been assigned.
                base.Controller.SkillController.Init();
                ActionControler meController = base.Controller as ActionControler;
                PetAttackController controller3 = go.AddComponent<PetAttackController>();
                controller3.MeController = meController;
                base.Controller.AttackController = controller3;
                ActionControler controler2 = base.Controller as ActionControler;
                BeAttackedControllerBase base4 = go.AddComponent<BeAttackedControllerBase>();
                base4.meController = controler2;
                base.Controller.BeAttackedController = base4;

                // An ActionEventController already on the cloth object is reused, and it is given
                // the skill controller so action events reach skills.
                component = base.GoCloth.GetComponent<ActionEventController>();
                ActionEventController controller4;
                if (component != null)
                {
                    controller4 = component;
                }
                else
                {
                    controller4 = base.GoCloth.AddComponent<ActionEventController>();
                }
                base.Controller.ActionEventController = controller4;
                base.Controller.ActionEventController.SkillController = base.Controller.SkillController;
                ActionControler controler3 = base.Controller as ActionControler;
                base3 = go.AddComponent<MoveControllerBase>();
                base3.MeController = controler3;
                base.Controller.MoveController = base3;
                ActionControler controler4 = base.Controller as ActionControler;
                controller = go.AddComponent<PetAiController>();
                controller.MeController = controler4;
                base.Controller.AiController = controller;
                ActionControler controler5 = base.Controller as ActionControler;
                // AddMissingComponent returns an existing TrumpTalentSkillController if go already
                // has one, instead of adding a second.
                this._talentSkillController = NGUITools.AddMissingComponent<TrumpTalentSkillController>(go);
                this._talentSkillController.MeController = controler5;
                base.Controller.trumpSkillController = this._talentSkillController;
                base.BoxCollider = base.GoCloth.GetComponent<BoxCollider>();
                base.BoxCollider.enabled = false;
                base.SetStandClothGoPosition();
                TrumpVo vo2 = base.Vo as TrumpVo;
                vo2.Controller = base.Controller as ActionControler;
                // Links the vo back to the controller and subscribes MyDataUpdate, so later HP
                // updates refresh the health bar.
                vo2.DataUpdatedHandler += new BaseRoleVo.MeMonsterDataUpateHandler(this.MyDataUpdate);
                base.GetMeVoByType<TrumpVo>().Controller = base.Controller as ActionControler;
            }
        }

        /// <summary>
        /// The bar starts visible only when IsShowHp allows it. Style 0 is used when the fight mode
        /// counts the master as an enemy of the local player, and style 1 otherwise.
        /// </summary>
        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            healthView.SetActive(this.IsShowHp());
            if (Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, base.GetMeVoByType<TrumpVo>().MasterVo))
            {
                base.SetGoHealthStyle(0);
            }
            else
            {
                base.SetGoHealthStyle(1);
            }
        }

        /// <summary>
        /// All four conditions must hold: the pet is not hidden, NoBeFind is false, the master's
        /// display is not hidden, and the slider is below 1. A pet at full health therefore shows
        /// no bar.
        /// </summary>
        private bool IsShowHp()
        {
            return (!base.GetMeVoByType<BaseRoleVo>().isHide() && (!this.NoBeFind && (!base.IsHidePlayer(base.GetMeVoByType<TrumpVo>().MasterDisplay) && (base._healthSlider.value < 1f))));
        }

        /// <summary>
        /// Passing false makes GoHealth visible at once. Passing true only lets MyDataUpdate
        /// schedule HpViewHide after each HP update.
        /// </summary>
        public void SetHealthNeedHide(bool boo)
        {
            this.needAutoHideHealth = boo;
            if (!this.needAutoHideHealth)
            {
                base.Controller.GoHealth.SetActive(true);
            }
        }

        /// <summary>
        /// Reacts only to HP updates when a slider exists. For type 0x192 it sets the fill, so
        /// CurHp 300 of Hp 1200 gives 0.25. At 0 HP it hides the bar and returns before the
        /// visibility check.
        /// </summary>
        private void MyDataUpdate(int code)
        {
            if ((code == BaseRoleVo.DATA_HP_UPDATE) && (base._healthSlider != null))
            {
                if (base.Type == 0x192)
                {
                    TrumpVo vo = base.Vo as TrumpVo;
                    base._healthSlider.value = (vo.CurHp) / ((float) vo.Hp);
                    if (vo.CurHp == 0L)
                    {
                        base._healthSlider.transform.parent.gameObject.SetActive(false);
                        return;
                    }
                }
                bool showHp = this.IsShowHp();
                base._healthSlider.transform.parent.gameObject.SetActive(showHp);
                base._healthSlider.gameObject.SetActive(showHp);
                if (this.needAutoHideHealth)
                {
                    // Schedules HpViewHide two seconds later, tied to this.handler.
                    vp_Timer.In(2f, new vp_Timer.Callback(this.HpViewHide), this.handler);
                }
            }
        }

        public void SpeakCityWords()
        {
        }

        /// <summary>
        /// Skipped when there is no speech object, a story is playing, or the map is the first
        /// guide map. The first call only schedules the next time. With an interval of 30 at time
        /// 100, nextSpeak becomes 130, and a call at 130 or later shows a line. The schedule
        /// advances even when the text is null or empty.
        /// </summary>
        public void SpeakWord()
        {
            if (((base._speakGameObject != null) && (!MapMode.InStory)) && !Singleton<global::com.game.module.Guide.GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                if (Singleton<TrumpMode>.Instance.nextSpeak == 0f)
                {
                    Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
                }
                else if (Singleton<TrumpMode>.Instance.nextSpeak <= Time.time)
                {
                    Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
                    string petSay = Singleton<TrumpMode>.Instance.GetPetSay();
                    if ((petSay != null) && (petSay.Length > 0))
                    {
                        base._speakGameObject.SetActive(true);
                        // Calling LateUpdate directly moves the bubble to its target before the
                        // text appears, instead of waiting for the frame's own update.
                        base._speakGameObject.GetComponent<UIFollowTarget>().LateUpdate();
                        base.SpeakLabel.text = petSay;
                        // RemoveWord hides the bubble after four seconds.
                        vp_Timer.In(4f, new vp_Timer.Callback(this.RemoveWord), null);
                    }
                }
            }
        }

        public void SpeakBossAppearWords()
        {
        }

        public void SpeakBossDeadWords()
        {
        }

        public void SpeakDeadWords()
        {
        }

        public void SpeakBadHurtWords()
        {
        }

        /// <summary>
        /// The null check covers the timer firing after the speech object is gone.
        /// </summary>
        private void RemoveWord()
        {
            this.speaking = false;
            if (base._speakGameObject != null)
            {
                base._speakGameObject.SetActive(false);
            }
        }

        public BaseRoleVo GetVo()
        {
            return (base.Vo as BaseRoleVo);
        }

        /// <summary>
        /// Effects tied to the skill controller are cleared while Controller is still set, before
        /// the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (base.Controller != null)
            {
                EffectMgr.Instance.Clear(base.Controller.SkillController);
            }
            base.Dispose();
        }

        /// <summary>
        /// Plays follow effect "999" on GoBase, and does nothing before GoBase exists.
        /// </summary>
        public void ShowReliveEffect()
        {
            if (base.GoBase != null)
            {
                EffectMgr.Instance.CreateMainFollowEffect("999", base.GoBase, Vector3.zero, true, null, null, true, false, false);
            }
        }

        public override Com.Game.Module.Role.SkillSynType GetSkillSynType()
        {
            return Com.Game.Module.Role.SkillSynType.Pet;
        }
    }
}
