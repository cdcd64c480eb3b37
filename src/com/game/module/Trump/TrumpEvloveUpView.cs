/*
 * Shows a pop-up after a trump's star or quality rises, comparing a saved pre-upgrade copy with
 * the current trump read from TrumpMode. OpenView stores the old copy and the mode before
 * base.OpenView runs. HandleAfterOpenView then picks showViewUpStar or showViewUpQuality; both
 * look up the new trump by id and call showBaseInfo to fill the two trump slots, the fight-point
 * labels and the attribute columns. Init wires the mask to close the view and starts loading a
 * background effect that BgEffectCreatedCallback attaches. When a method's static XLua
 * DelegateBridge is set, the whole call goes to it and the C# body is skipped.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Manager;
    using com.game.Public.UICommon;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class TrumpEvloveUpView : BaseView<TrumpEvloveUpView>
    {
        /// <summary>
        /// Full-screen click target: Init makes any click on it close the view, and
        /// HandleAfterOpenView moves it to the Viewport layer.
        /// </summary>
        private UIWidgetContainer mask;
        /// <summary>
        /// Pre-upgrade snapshot set by OpenView and read once the view opens; Destroy drops it.
        /// </summary>
        private TrumpVo trumpOldVo;
        /// <summary>
        /// Set in OpenView; decides which show method runs and which config table showBaseInfo
        /// reads: evolve for UpStar, advance otherwise.
        /// </summary>
        private TrumpEvloveUpView.Type type;
        private GameObject goDesc;
        private GameObject goSkill;
        private GameObject goSkillIcon;
        private UILabel labelName1;
        private UILabel labelName2;
        private UILabel labelSkillName;
        private UILabel labelSkillDesc;
        private UISprite spTitle;
        /// <summary>
        /// Static XLua hook slots, one per overridable member; while a slot is null, the matching
        /// member runs its own C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_isShowTween;
        private static DelegateBridge __Hotfix0_Destroy;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_BgEffectCreatedCallback;
        private static DelegateBridge __Hotfix0_CloseView;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_showViewUpStar;
        private static DelegateBridge __Hotfix0_showViewUpQuality;
        private static DelegateBridge __Hotfix0_getAddSkill;
        private static DelegateBridge __Hotfix0_showBaseInfo;

        public TrumpEvloveUpView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Receives the effect prefab from the asynchronous load started in Init, clones it under
        /// the view, positions it and scales its particles.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject obj)
        {
            DelegateBridge bridge = __Hotfix0_BgEffectCreatedCallback;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, obj);
            }
            else
            {
                GameObject go = null;
                // The load finishes later than Init, so the view's GameObject is checked before
                // anything is attached to it.
                if (base.gameObject != null)
                {
                    go = NGUITools.AddChild(base.gameObject, obj);
                    CommonEffectControler.DoGameObject(go, UrlUtils.GetUIEffectUrl("30017"));
                    go.transform.localPosition = new Vector3(-12.5f, 180f);
                    ParticleSystem[] componentsInChildren = go.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem system in componentsInChildren)
                    {
                        // Each particle system, inactive ones included, is scaled by 1.2: a start
                        // size of 2 becomes 2.4, a start speed of 5 becomes 6.
                        system.startSize *= 1.2f;
                        system.startSpeed *= 1.2f;
                    }
                    // The layer is set after instantiation so the whole effect hierarchy matches
                    // the view's layer.
                    NGUITools.SetLayer(go, base.gameObject.layer);
                }
            }
        }

        public override void CloseView()
        {
            DelegateBridge bridge = __Hotfix0_CloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.CloseView();
            }
        }

        /// <summary>
        /// Does not call base.Destroy; it only releases the stored old trump.
        /// </summary>
        public override void Destroy()
        {
            DelegateBridge bridge = __Hotfix0_Destroy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.trumpOldVo = null;
            }
        }

        /// <summary>
        /// Nested scan matching skills by id; it returns the first skill, in old-list order, that
        /// is closed in the old trump and open in the new one. Example: old skill 7 closed and new
        /// skill 7 open gives new skill 7. It returns null when nothing was unlocked. Both
        /// normalSkillList values must be non-null.
        /// </summary>
        private TrumpNormalSkillVo getAddSkill(TrumpVo oldVo, TrumpVo newVo)
        {
            DelegateBridge bridge = __Hotfix0_getAddSkill;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1306(this, oldVo, newVo);
            }
            foreach (TrumpNormalSkillVo oldSkill in oldVo.normalSkillList)
            {
                foreach (TrumpNormalSkillVo newSkill in newVo.normalSkillList)
                {
                    if ((oldSkill.id == newSkill.id) && !oldSkill.isOpen && newSkill.isOpen)
                    {
                        return newSkill;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs after base.OpenView, so trumpOldVo and type already hold what OpenView stored.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                SoundMgr.Instance.PlayUIAudio("3017", 0f, false);
                NGUITools.SetLayer(this.mask.gameObject, LayerMask.NameToLayer("Viewport"));
                if (this.type == Type.UpStar)
                {
                    this.showViewUpStar(this.trumpOldVo);
                }
                else
                {
                    this.showViewUpQuality(this.trumpOldVo);
                }
                // Switching the view off and on again makes Unity run OnDisable and OnEnable on it
                // and its children after the content has been filled in.
                base.gameObject.SetActive(false);
                base.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// After the base handling, TrumpMode's stored old trump is cleared so a later opening does
        /// not read a stale copy.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.HandleBeforeCloseView();
                Singleton<TrumpMode>.Instance.trumpVoOld = null;
            }
        }

        /// <summary>
        /// Caches child widgets by path. These paths must exist in the view's prefab, since the
        /// show methods use the cached fields without null checks.
        /// </summary>
        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.mask = base.FindInChild<UIWidgetContainer>("mask");
                this.mask.onClick = go => this.CloseView();
                this.goSkill = base.FindChild("info/skill");
                this.goSkillIcon = base.FindChild("info/skill/icon");
                this.labelSkillName = base.FindInChild<UILabel>("info/skill/name");
                this.labelSkillDesc = base.FindInChild<UILabel>("info/skill/desc");
                this.goDesc = base.FindChild("info/desc");
                this.labelName1 = base.FindInChild<UILabel>("info/name1");
                this.labelName2 = base.FindInChild<UILabel>("info/name2");
                this.spTitle = base.FindInChild<UISprite>("info/title1");
                // Starts the background effect load; its result arrives in
                // BgEffectCreatedCallback.
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(this.BgEffectCreatedCallback), null, true, true, false, false, true);
            }
        }

        /// <summary>
        /// Callers pass the pre-upgrade copy. The post-upgrade trump is looked up by id later, so
        /// TrumpMode must already hold the upgraded data when the view opens. The mode defaults to
        /// UpStar.
        /// </summary>
        public void OpenView(TrumpVo oldVo, Type type = Type.UpStar)
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                // The hook path passes this, oldVo and type as a session of input parameters
                // instead of through a typed delegate.
                bridge.InvokeSessionStart();
                bridge.InParam<TrumpEvloveUpView>(this);
                bridge.InParam<TrumpVo>(oldVo);
                bridge.InParam<Type>(type);
                bridge.Invoke(0);
                bridge.InvokeSessionEnd();
            }
            else
            {
                this.trumpOldVo = oldVo;
                this.type = type;
                base.OpenView();
            }
        }

        /// <summary>
        /// Fills slot info/1 with the old trump and info/2 with the new one, then the fight-point
        /// row, then the attribute and gain columns chosen by type.
        /// </summary>
        private void showBaseInfo(TrumpVo oldVo, TrumpVo newVo)
        {
            DelegateBridge bridge = __Hotfix0_showBaseInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, oldVo, newVo);
            }
            else
            {
                GameObject oldSlot = NGUITools.FindChild(base.gameObject, "info/1");
                GameObject newSlot = NGUITools.FindChild(base.gameObject, "info/2");
                // AddMissingComponent reuses a TrumpContainer already on the slot, so reopening
                // the view does not stack components.
                TrumpContainer oldContainer = NGUITools.AddMissingComponent<TrumpContainer>(oldSlot).initContainer(0.5f);
                TrumpContainer newContainer = NGUITools.AddMissingComponent<TrumpContainer>(newSlot).initContainer(0.5f);
                oldContainer.setTrumpVO(oldVo, false);
                newContainer.setTrumpVO(newVo, false);
                Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> trumpBasePropertyDic = TrumpLogic.getTrumpBasePropertyDic(oldVo);
                Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> newPropertyDic = TrumpLogic.getTrumpBasePropertyDic(newVo);
                // Fight points come from each trump's base property dictionary, attack type and
                // level.
                uint oldFightPoint = GoodsConst.CalcFightPoint(trumpBasePropertyDic, oldVo.AttType, oldVo.Level, false, false);
                uint newFightPoint = GoodsConst.CalcFightPoint(newPropertyDic, newVo.AttType, newVo.Level, false, false);
                // label1 shows only the new total, while label2 shows the difference.
                NGUITools.FindInChild<UILabel>(base.gameObject, "info/attr1/label1").text = LanguageManager.GetWord("TrumpEvloveUpView_100") + newFightPoint.ToString();
                // newFightPoint - oldFightPoint is unsigned. If the new fight point is lower than the old one, the
                // subtraction wraps instead of going negative.
                NGUITools.FindInChild<UILabel>(base.gameObject, "info/attr1/label2").text = "[1aba00]+" + ((newFightPoint - oldFightPoint)).ToString();
                string attrText = string.Empty;
                string gainText = string.Empty;
                if (this.type == Type.UpStar)
                {
                    // Each evolve or advance row entry is a pair: entry[0] is an attribute id and
                    // entry[1] a value. Entries whose value is 0 are skipped.
                    uint[][] oldRows = oldVo.SysTrump.evolve[oldVo.pTrump.evolution];
                    // A new evolution index at or past the end of the evolve table has no row to
                    // read, so one localised message replaces the list and gainText stays empty.
                    if (newVo.pTrump.evolution < newVo.SysTrump.evolve.Length)
                    {
                        uint[][] newRows = newVo.SysTrump.evolve[newVo.pTrump.evolution];
                        foreach (uint[] entry in newRows)
                        {
                            if (entry[1] != 0)
                            {
                                Assets.Scripts.com.game.consts.PropertyConst attrType = (Assets.Scripts.com.game.consts.PropertyConst) ((int) entry[0]);
                                // Gain is the new value minus the old one, with a missing old
                                // attribute counted as 0: new 350 and old 300 gives +50, new 120
                                // with no old entry gives +120. newVo.AllAtts must contain every
                                // attribute id in the row.
                                long gain = (long) (newVo.AllAtts[attrType].Value - (!oldVo.AllAtts.ContainsKey(attrType) ? (0) : oldVo.AllAtts[attrType].Value));
                                string previousText = attrText;
                                attrText = previousText + VoUtils.GetRoleAttr((int) attrType) + " : " + newVo.AllAtts[attrType].Value + "\n";
                                gainText = gainText + "+" + gain.ToString() + "\n";
                            }
                        }
                    }
                    else
                    {
                        attrText = LanguageManager.GetWord("TrumpEvloveUpView_200");
                    }
                }
                else if (newVo.pTrump.quality <= 14)
                {
                    uint[][] oldRows = oldVo.SysTrump.advance[oldVo.pTrump.quality];
                    uint[][] newRows = newVo.SysTrump.advance[newVo.pTrump.quality];
                    foreach (uint[] entry in newRows)
                    {
                        if (entry[1] != 0)
                        {
                            Assets.Scripts.com.game.consts.PropertyConst attrType = (Assets.Scripts.com.game.consts.PropertyConst) ((int) entry[0]);
                            long gain = (long) (newVo.AllAtts[attrType].Value - (!oldVo.AllAtts.ContainsKey(attrType) ? (0) : oldVo.AllAtts[attrType].Value));
                            string previousText = attrText;
                            attrText = previousText + VoUtils.GetRoleAttr((int) attrType) + " : " + newVo.AllAtts[attrType].Value + "\n";
                            gainText = gainText + "+" + gain.ToString() + "\n";
                        }
                    }
                }
                else if (newVo.pTrump.quality > 15)
                {
                    int index = newVo.pTrump.quality % 15;
                    uint[][] rows = newVo.SysTrump.advance[index];
                    foreach (uint[] entry in rows)
                    {
                        if (entry[1] != 0)
                        {
                            string previousText = attrText;
                            attrText = previousText + VoUtils.GetRoleAttr((int) entry[0]) + " : " + newVo.AllAtts[(Assets.Scripts.com.game.consts.PropertyConst) ((int) entry[0])].Value + "\n";
                            gainText = gainText + "+" + entry[1].ToString() + "\n";
                        }
                    }
                }
                // label2 gets an NGUI colour tag in front of the gain lines.
                NGUITools.FindInChild<UILabel>(base.gameObject, "info/attr2/label1").text = attrText;
                NGUITools.FindInChild<UILabel>(base.gameObject, "info/attr2/label2").text = "[1aba00]" + gainText;
            }
        }

        /// <summary>
        /// Quality result: sets the title sprite, clears both name labels and hides the
        /// description. If getAddSkill finds an unlocked skill, its icon, name and description are
        /// written to the skill widgets.
        /// </summary>
        private void showViewUpQuality(TrumpVo oldVo)
        {
            DelegateBridge bridge = __Hotfix0_showViewUpQuality;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, oldVo);
            }
            else
            {
                // The current trump is fetched by the old copy's id, narrowed to uint for the
                // lookup.
                TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint) oldVo.Id);
                this.showBaseInfo(oldVo, newVo);
                this.spTitle.spriteName = "pinjietisheng";
                SysTrumpVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpVo>(oldVo.trumpId);
                this.labelName1.text = string.Empty;
                this.labelName2.text = string.Empty;
                this.goDesc.SetActive(false);
                TrumpNormalSkillVo addSkill = this.getAddSkill(oldVo, newVo);
                if (addSkill == null)
                {
                    this.goSkill.SetActive(false);
                }
                else
                {
                    this.goSkill.SetActive(false);
                    TrumpLogic.setSkillItem(addSkill.skillInfo, this.goSkillIcon, false, false);
                    this.labelSkillName.text = addSkill.skillInfo.name;
                    this.labelSkillDesc.text = addSkill.skillInfo.desc;
                }
            }
        }

        /// <summary>
        /// Star result: hides the skill panel and shows the description panel with its inner desc
        /// label hidden. It also clears the names and sets the title sprite.
        /// </summary>
        private void showViewUpStar(TrumpVo oldVo)
        {
            DelegateBridge bridge = __Hotfix0_showViewUpStar;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, oldVo);
            }
            else
            {
                TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint) oldVo.Id);
                this.showBaseInfo(oldVo, newVo);
                this.goSkill.SetActive(false);
                this.goDesc.SetActive(true);
                this.labelName1.text = string.Empty;
                this.labelName2.text = string.Empty;
                this.spTitle.spriteName = "jinhuachenggong";
                UILabel label = NGUITools.FindInChild<UILabel>(base.gameObject, "info/desc/desc");
                NGUITools.SetActive(label, false);
            }
        }

        /// <summary>
        /// Top UI layer unless a hook overrides it.
        /// </summary>
        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                return ((bridge == null) ? ViewLayer.TopUILabyer : (bridge.__Gen_Delegate_Imp37(this)));
            }
        }

        /// <summary>
        /// Opens with a scale tween unless a hook overrides it.
        /// </summary>
        public override ShowTweenType isShowTween
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isShowTween;
                return ((bridge == null) ? ShowTweenType.SCALE : (bridge.__Gen_Delegate_Imp166(this)));
            }
        }

        /// <summary>
        /// UpStar selects the evolve table and the star title; UpQuality selects the advance table,
        /// the skill unlock check and the quality title.
        /// </summary>
        public enum Type
        {
            UpStar,
            UpQuality
        }
    }
}
