/*
 * Drives the guard-challenge screen: it shows three fixed monster models, up to three chosen
 * teammates as 3D role models, the count of challenge uses and the sweep item count. Init looks up
 * every widget once and starts loading the monster models; HandleAfterOpenView then fills the
 * screen from the cached state in Singleton<GuardMode> and asks GuardMode for fresh guard and
 * teammate data. Later changes arrive through UpdateGuardHandler, which RegisterUpdateHandler and
 * CancelUpdateHandler attach and detach. Teammate slots are chosen in GuardSelectView, which
 * writes back through SelectRole; both views close together.
 */
namespace Com.Game.Module.GuardShengZong
{
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using com.game.consts;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using ClosedCallback = com.game.Public.Rules.ClosedCallback;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.controller;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.character;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuardMainView : BaseView<GuardMainView>
    {
        private Button btnClose;
        private Button btnBegin;
        private List<UnityEngine.GameObject> monsterBg = new List<UnityEngine.GameObject>();
        private List<UISprite> numImages = new List<UISprite>();
        private List<UISprite> tzImages = new List<UISprite>();
        private List<UILabel> roleNames = new List<UILabel>();
        private UILabel timeInfo;
        private UnityEngine.GameObject effectBg;
        private UnityEngine.GameObject txtRule;
        private List<UILabel> teammateNames = new List<UILabel>();
        private List<UnityEngine.GameObject> teammateTips = new List<UnityEngine.GameObject>();
        private List<UISprite> teammateHeads = new List<UISprite>();
        private List<Button> teammateButtons = new List<Button>();
        /// <summary>
        /// One slot per teammate index 0–2. A null entry means that slot has no model, and
        /// ShowModel and UpdateTeammate skip or fill it accordingly.
        /// </summary>
        private RoleDisplay[] RoleModels = new RoleDisplay[3];
        private BaseDisplay[] MonsterModels = new BaseDisplay[3];
        /// <summary>
        /// These three arrays are read in parallel by index in Init: monster i uses monsterIds[i]
        /// and monsterRotations[i]. playerRotations is indexed by teammate slot in
        /// LoadRoleCallBack.
        /// </summary>
        private uint[] monsterIds = new uint[] { 710003u, 710002u, 710001u };
        private float[] monsterRotations = new float[] { 315f, 25f, 145f };
        private float[] playerRotations = new float[] { 145f, 215f, 315f };
        /// <summary>
        /// The next free monster background slot. Each finished monster load takes this slot and
        /// advances it, so slots are filled in the order the loads complete.
        /// </summary>
        private int monsterIndex;
        private UnityEngine.GameObject boss1;
        private UnityEngine.GameObject boss2;
        private UnityEngine.GameObject boss3;
        private UnityEngine.GameObject sweep;
        private UnityEngine.GameObject sweepTip;
        private UISprite sweepBg;
        private Button btnSweep;
        private UILabel sweepInfo;
        private UnityEngine.GameObject thGameObject;
        private UnityEngine.GameObject effectObj;

        public GuardMainView()
        {
        }

        public override void CancelUpdateHandler()
        {
            // A new delegate over the same instance and method compares equal to the one added in
            // RegisterUpdateHandler, so this removes it.
            Singleton<GuardMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateGuardHandler);
        }

        private void CloseOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }

        public override void CloseView()
        {
            base.CloseView();
            // The teammate picker is a child of this screen and must not stay open once the main
            // view is gone.
            Singleton<GuardSelectView>.Instance.CloseView();
        }

        private void ConfirmBegin()
        {
            Singleton<GuardMode>.Instance.ApplyStartChallenge();
        }

        private void ConfrimSweep()
        {
            // Sends the quick-fight request with the fixed arguments used by this mode. The result
            // comes back as UPDATE_GUARD_SWEEP in UpdateGuardHandler.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(40002, 1, false);
            // btnSweep is passed to the waiting view so the button is tied to the pending request
            // until a reply arrives.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { this.btnSweep });
        }

        protected override void HandleAfterOpenView()
        {
            // Slots, counters and sweep info are first drawn from whatever GuardMode already
            // holds. The Apply calls that follow let fresh data replace them through
            // UpdateGuardHandler.
            this.UpdateTeammates();
            this.UpdateGuardInfo();
            this.UpdateSweepInfo();
            Singleton<GuardMode>.Instance.ApplyGuradInfo();
            // Teammate data is requested only while GuardMode.curPage is 0.
            if (Singleton<GuardMode>.Instance.curPage == 0)
            {
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
            // The view can be opened many times. An "effect" child left from an earlier opening is
            // destroyed so only one copy exists under effectBg.
            UnityEngine.GameObject oldEffect = NGUITools.FindChild(this.effectBg, "effect");
            if (oldEffect != null)
            {
                UnityEngine.Object.Destroy(oldEffect);
            }
            this.effectObj = null;
            string effectUrl = UrlUtils.GetMainEffectUrl("20032");
            AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(effectUrl, new LoadAssetFinish<UnityEngine.GameObject>(prefab =>
            {
                // The load is asynchronous. The callback exits if nothing loaded, or if the view
                // or its effect anchor were destroyed before loading finished.
                if (prefab == null)
                {
                    return;
                }
                if (this.effectBg == null || this.gameObject == null)
                {
                    return;
                }
                UnityEngine.GameObject effect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
                CommonEffectControler.DoGameObject(effect, effectUrl);
                // The effect stays inactive while it is renamed, reparented and scaled, and is
                // switched on only once it sits in place.
                effect.SetActive(false);
                // This name is what the lookup in HandleAfterOpenView searches for on the next
                // opening.
                effect.name = "effect";
                effect.transform.parent = this.effectBg.transform;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect.transform.localEulerAngles = Vector3.zero;
                effect.SetActive(true);
                NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                Vector3 scale = effect.transform.localScale;
                ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>(true);
                // Particle size and speed are multiplied by the transform scale so the particles
                // shrink with the 0.1 transform. For example, a start size of 2 becomes 0.2.
                foreach (ParticleSystem particle in particles)
                {
                    particle.startSize *= scale.x;
                    particle.startSpeed *= scale.x;
                }
                this.effectObj = effect;
                // If the teammate picker is already showing, the new effect starts hidden,
                // matching the other models that ShowModel(false) has hidden.
                if (Singleton<GuardSelectView>.Instance.gameObject != null && Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy)
                {
                    this.effectObj.SetActive(false);
                }
            }), null, true, true, false, false, true);
        }

        protected override void Init()
        {
            this.btnClose = this.FindInChild<Button>("all/btn_close");
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
            this.btnBegin = this.FindInChild<Button>("all/btn_kaisi");
            this.btnBegin.onClick = new UIWidgetContainer.VoidDelegate(this.BeginOnClick);
            this.timeInfo = this.FindInChild<UILabel>("all/time");
            this.effectBg = this.FindChild("all/guard/Shd");
            this.txtRule = this.FindChild("all/rule");
            this.sweep = this.FindChild("all/teammates/sweep");
            this.sweepTip = this.FindChild("all/teammates/sweeptip");
            this.btnSweep = this.FindInChild<Button>("all/teammates/sweep/btn_sweep");
            this.sweepInfo = this.FindInChild<UILabel>("all/teammates/sweep/info");
            this.sweepBg = this.FindInChild<UISprite>("all/teammates/sweep/sweepbg");
            this.sweepBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.sweepBg.spriteName = 100238u.ToString();
            this.sweepBg.SetDimensions(32, 28);
            this.btnSweep.onClick = new UIWidgetContainer.VoidDelegate(this.SweepOnClick);
            this.thGameObject = this.FindChild("all/guard/th").gameObject;
            // The lists are built again here even though the field initializers already created
            // them. Repeated Init calls therefore start empty, and index i in every list refers to
            // the same boss or teammate item.
            this.monsterBg = new List<UnityEngine.GameObject>();
            this.numImages = new List<UISprite>();
            this.tzImages = new List<UISprite>();
            this.roleNames = new List<UILabel>();
            this.teammateNames = new List<UILabel>();
            this.teammateTips = new List<UnityEngine.GameObject>();
            this.teammateHeads = new List<UISprite>();
            this.teammateButtons = new List<Button>();
            this.RoleModels = new RoleDisplay[3];
            this.MonsterModels = new BaseDisplay[3];
            this.boss1 = this.FindChild("all/boss1");
            this.boss2 = this.FindChild("all/boss2");
            this.boss3 = this.FindChild("all/boss3");
            // Widget paths are numbered 1–3, but list positions are 0–2. That is why tzImages[i -
            // 1] is the element just added.
            for (int i = 1; i <= 3; i++)
            {
                UnityEngine.GameObject boss = this.FindChild("all/boss" + i);
                this.monsterBg.Add(NGUITools.FindChild(boss, "bossBg"));
                this.numImages.Add(NGUITools.FindInChild<UISprite>(boss, "num"));
                this.tzImages.Add(NGUITools.FindInChild<UISprite>(boss, "tz"));
                // The "tz" sprite stays disabled. A role model is later parented under it and only
                // the model is drawn.
                this.tzImages[i - 1].enabled = false;
                this.roleNames.Add(NGUITools.FindInChild<UILabel>(boss, "name"));
            }
            for (int i = 1; i <= 3; i++)
            {
                // Every teammate button shares TeammateOnClick, which finds the slot by comparing
                // the clicked object with teammateButtons.
                UnityEngine.GameObject item = this.FindChild("all/teammates/item" + i);
                UISprite head = NGUITools.FindInChild<UISprite>(item, "button/touxiang");
                this.teammateHeads.Add(head);
                head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                this.teammateNames.Add(NGUITools.FindInChild<UILabel>(item, "line/name"));
                this.teammateTips.Add(NGUITools.FindChild(item, "tip"));
                Button button = NGUITools.FindInChild<Button>(item, "button");
                button.onClick = new UIWidgetContainer.VoidDelegate(this.TeammateOnClick);
                this.teammateButtons.Add(button);
            }
            this.monsterIndex = 0;
            // Each monster is created with no AI and a large HP, used only for display. radio and
            // rotation are copied into locals so each load callback keeps the values for its own
            // index.
            for (int i = 0; i < this.monsterIds.Length; i++)
            {
                MonsterVo monsterVo = new MonsterVo();
                monsterVo.Type = 400;
                monsterVo.monsterId = this.monsterIds[i];
                monsterVo.Name = "monster";
                monsterVo.NoAi = true;
                monsterVo.CurHp = 100000ul;
                int radio = 45;
                float rotation = this.monsterRotations[i];
                monsterVo.ModelLoadCallBack = new Action<BaseDisplay>(dp => this.LoadMonsterCallback(dp, radio, rotation));
                this.MonsterModels[i] = MonsterDisplay.CreateMonster(monsterVo);
            }
            // While the rules window is open, every 3D model and the effect are hidden. The closed
            // callback shows them again.
            NGUITools.FindInChild<UIWidgetContainer>(this.txtRule, string.Empty).onClick = new UIWidgetContainer.VoidDelegate(go =>
            {
                RulesView.instance.ShowWindow(this.panelID, new ClosedCallback(() => this.ShowModel(true)));
                this.ShowModel(false);
            });
        }

        /// <summary>
        /// Runs when a teammate's role model finishes loading. index is the slot that
        /// UpdateTeammate captured.
        /// </summary>
        public void LoadRoleCallBack(UnityEngine.GameObject go, int index)
        {
            // "th" is hidden as soon as any role model has loaded.
            if (this.thGameObject.activeSelf)
            {
                this.thGameObject.SetActive(false);
            }
            // The model is parented again here because UpdateTeammate parented it before loading
            // had finished. Placement is then reset relative to the tz sprite.
            this.RoleModels[index].GoBase.transform.parent = this.tzImages[index].gameObject.transform;
            this.tzImages[index].gameObject.GetComponent<UISprite>().enabled = false;
            NGUITools.SetActive(this.RoleModels[index].GoBase, true);
            this.RoleModels[index].GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(this.playerRotations[index], Vector3.up);
            // A uniform scale of 35 is applied. The facing comes from playerRotations, for example
            // 215 degrees for slot 1.
            this.RoleModels[index].GoBase.transform.localScale = new Vector3(35f, 35f, 35f);
            this.RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            // The collider is switched off, likely so the model does not take clicks meant for the
            // UI around it.
            this.RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
        }

        private void LoadMonsterCallback(BaseDisplay display, int radio, float rotation)
        {
            // A model that finishes loading after the view has closed is disposed of instead of
            // being placed, and monsterIndex does not advance.
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }
            display.GoBase.transform.parent = this.monsterBg[this.monsterIndex++].transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
            // The final scale is 60 × radio × 0.01. With radio 45 this gives 27 on every axis.
            display.GoBase.transform.localScale = new Vector3(60f, 60f, 60f) * radio * 0.01f;
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);
            // MonsterAiController is removed from the controller's object. The model then only
            // stands and displays.
            NGUITools.RemoveComponent<MonsterAiController>(display.Controller.gameObject);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateGuardHandler);
        }

        public void SelectRole(int index, PCustomDataType.PDefendTeammate playInfo)
        {
            // GuardMode.selectTeammates holds the selection. Its entry is written first and the
            // slot is then redrawn from that same entry.
            Singleton<GuardMode>.Instance.selectTeammates[index] = playInfo;
            this.UpdateTeammate(index, Singleton<GuardMode>.Instance.selectTeammates[index]);
        }

        private void BeginOnClick(UnityEngine.GameObject go)
        {
            // Nothing happens outside the allowed entry time. When GuardMode asks for a warning,
            // the start is deferred to the OK button of a confirm dialog.
            if (Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                if (Singleton<GuardMode>.Instance.CheckNeedTips())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuardMainView_200"), "OK_CANCEL", new ClickCallback(this.ConfirmBegin), NGUIText.Alignment.Automatic);
                }
                else
                {
                    this.ConfirmBegin();
                }
            }
        }

        private void SweepOnClick(UnityEngine.GameObject go)
        {
            // Sweeping needs level 100 or more.
            if (MeVo.instance.Level < 100)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GuardMainView_600"));
            }
            else
            {
                // Five of the goods id 100238 are needed. With 2 in the bag, the auto-buy view is
                // opened for 5 − 2 = 3, and the sweep starts from its callback.
                int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1);
                if (bagCount < 5)
                {
                    Singleton<com.game.module.Mall.MallMode>.Instance.ShowAutoBuyViewSangDang(100238, "sangdang" + 100238, true, () => this.ConfrimSweep(), null, (uint) (5 - bagCount));
                }
                else
                {
                    this.ConfrimSweep();
                }
            }
        }

        public void ShowModel(bool value)
        {
            // This may be called before Init or after teardown, so missing arrays and empty slots
            // are both tolerated.
            if (this.RoleModels == null || this.MonsterModels == null)
            {
                return;
            }
            for (int i = 0; i < this.RoleModels.Length; i++)
            {
                if (this.RoleModels[i] != null)
                {
                    this.RoleModels[i].GoBase.SetActive(value);
                }
            }
            for (int i = 0; i < this.MonsterModels.Length; i++)
            {
                if (this.MonsterModels[i] != null)
                {
                    this.MonsterModels[i].GoBase.SetActive(value);
                }
            }
            if (this.effectObj != null)
            {
                this.effectObj.SetActive(value);
            }
        }

        private void TeammateOnClick(UnityEngine.GameObject go)
        {
            if (!Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                return;
            }
            // The loop finds which slot button was clicked. For the second button, index is 1. If
            // no button matches, index ends at teammateButtons.Count, which is 3.
            int index = 0;
            for (; index < this.teammateButtons.Count; index++)
            {
                if (go == this.teammateButtons[index].gameObject)
                {
                    break;
                }
            }
            Singleton<GuardSelectView>.Instance.OpenView(index);
        }

        private void UpdateGuardHandler(object sender, int code)
        {
            // One handler serves every GuardMode update. code selects the part to redraw, and
            // codes it does not know are ignored.
            GuardMode mode = Singleton<GuardMode>.Instance;
            if (code == mode.UPDATE_GUARD_COPY_INFO)
            {
                this.UpdateGuardInfo();
            }
            else if (code == mode.UPDATE_GUARD_SWEEP)
            {
                this.UpdateSweepInfo();
                // Every goods entry inside every reward group is flattened into the alert,
                // followed by the extra rewards. addComplete(0) is then called once.
                if (mode.SweepMsg != null)
                {
                    CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
                    for (int i = 0; i < mode.SweepMsg.reward.Count; i++)
                    {
                        for (int j = 0; j < mode.SweepMsg.reward[i].goods.Count; j++)
                        {
                            alert.addOneGoods(mode.SweepMsg.reward[i].goods[j].id, mode.SweepMsg.reward[i].goods[j].count, mode.SweepMsg.reward[i].goods[j].bind);
                        }
                    }
                    for (int i = 0; i < mode.SweepMsg.extraReward.Count; i++)
                    {
                        alert.addOneGoods(mode.SweepMsg.extraReward[i].id, mode.SweepMsg.extraReward[i].count, mode.SweepMsg.extraReward[i].bind);
                    }
                    alert.addComplete(0);
                }
            }
        }

        private void UpdateGuardInfo()
        {
            this.timeInfo.color = ColorConst.WHITE_COLOR;
            // Shows the label, then useTime/maxTime in green, for example "1/3".
            this.timeInfo.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GuardMainView_300")) + ColorConst.GreenText(Singleton<GuardMode>.Instance.useTime + "/" + Singleton<GuardMode>.Instance.maxTime);
        }

        private void UpdateSweepInfo()
        {
            // The sweep panel shows from level 48. Below that, only the tip object is shown.
            if (MeVo.instance.Level >= 48)
            {
                this.sweep.SetActive(true);
                this.sweepTip.SetActive(false);
                this.sweepInfo.color = ColorConst.WHITE_COLOR;
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1);
                // The bag count is shown against 5. For example, 3 gives a red "3/5" with text key
                // 400, and 6 gives a green "6/5" with key 500.
                if (count < 5)
                {
                    this.sweepInfo.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GuardMainView_400")) + ColorUtils.GetColorText("[ee0001]", count + "/5");
                }
                else
                {
                    this.sweepInfo.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GuardMainView_500")) + ColorUtils.GetColorText("[1aba00]", count + "/5");
                }
            }
            else
            {
                this.sweep.SetActive(false);
                this.sweepTip.SetActive(true);
            }
        }

        private void UpdateTeammate(int i, PCustomDataType.PDefendTeammate playerVo)
        {
            // An empty slot shows its number, a placeholder name with the slot number appended
            // (slot 0 gets 1), and the tip. It also drops any model left from an earlier choice.
            if (playerVo == null)
            {
                this.numImages[i].gameObject.SetActive(true);
                this.teammateNames[i].text = LanguageManager.GetWord("GuardMainView_100") + (i + 1);
                this.teammateTips[i].SetActive(true);
                this.teammateHeads[i].gameObject.SetActive(false);
                this.roleNames[i].gameObject.SetActive(false);
                if (this.RoleModels[i] != null)
                {
                    this.RoleModels[i].Dispose();
                    this.RoleModels[i] = null;
                }
            }
            else
            {
                this.numImages[i].gameObject.SetActive(false);
                this.roleNames[i].gameObject.SetActive(true);
                // One name fills both the teammate list entry and the label above the boss
                // position.
                this.teammateNames[i].text = this.roleNames[i].text = playerVo.name;
                this.teammateTips[i].SetActive(false);
                this.teammateHeads[i].gameObject.SetActive(true);
                this.teammateHeads[i].spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
                // A new selection always replaces the model. The old display is disposed of before
                // a new one is built for the new job and gear.
                if (this.RoleModels[i] != null)
                {
                    this.RoleModels[i].Dispose();
                    this.RoleModels[i] = null;
                }
                this.RoleModels[i] = new RoleDisplay();
                // The callback closes over the parameter i, so each call's load completion reaches
                // LoadRoleCallBack with its own slot.
                this.RoleModels[i].CreateRole(playerVo.job, playerVo.weapon, playerVo.weaponStar, playerVo.fashion, playerVo.fashionStar, playerVo.wing, playerVo.wingAwakeLevel, new ModelControl(go => this.LoadRoleCallBack(go, i)), 1, false, false);
                // The model is parented under the tz sprite straight away. LoadRoleCallBack
                // repeats this and sets its placement once loading finishes.
                this.RoleModels[i].GoBase.transform.parent = this.tzImages[i].gameObject.transform;
            }
        }

        private void UpdateTeammates()
        {
            // There are always exactly three slots. selectTeammates must therefore have at least
            // three entries.
            for (int i = 0; i < 3; i++)
            {
                this.UpdateTeammate(i, Singleton<GuardMode>.Instance.selectTeammates[i]);
            }
        }

        public override string url =>
            "UI/GuardShengZong/GuardMainView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override ViewType viewType =>
            ViewType.CityView;

        /// <summary>
        /// When true, the view is destroyed on close. Init then runs again on the next opening,
        /// which is why it rebuilds its lists.
        /// </summary>
        public override bool isDestroy =>
            true;

        /// <summary>
        /// This id is also what the rules click passes to RulesView.ShowWindow.
        /// </summary>
        public override int panelID =>
            0x2f;

        public override bool IsShowMoney =>
            true;
    }
}
