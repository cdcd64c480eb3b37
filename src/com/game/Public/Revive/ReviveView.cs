/*
 * Runs the panel shown when the player dies and needs to revive. OpenView reads the current map's
 * revive cost and countdown, closes every other view and opens this one. HandleAfterOpenView then
 * picks which revive buttons to show from that cost, how many of goods 100055 the player holds and
 * the bound diamond balance. Each frame, Update first tries the system auto-revive, which fires
 * five seconds after opening. Otherwise it runs the map countdown, which ends in a revive or in
 * leaving the copy. Button clicks end in RoleMode.ReLife with different arguments, or in
 * CopyMode.ApplyQuitCopy.
 */
namespace com.game.Public.Revive
{
    using System;
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.module.test;
    using Com.Game.Module.SystemSetting;
    using com.game.vo;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Map;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Role;
    using UnityEngine;
    using com.elrinia.bases.debug;

    public class ReviveView : BaseView<ReviveView>
    {
        /// <summary>
        /// UiEnum id chosen by OnPrompt and handed to the guide opener.
        /// </summary>
        private int ui;
        /// <summary>
        /// Set in OpenView from the map's revive_cost table; zero shows the free button, while any
        /// nonzero value takes the paid item or diamond route.
        /// </summary>
        private uint reviveCost;
        /// <summary>
        /// Price read once in Init from the first diam entry of price record 4943, then compared
        /// with the player's bindingDiamond in HandleAfterOpenView.
        /// </summary>
        private uint binddiam;
        private UILabel lab_time;
        private UILabel lab_cost;
        private UILabel lab_BindDiam;
        private UILabel lab_num;
        private UISprite costIcon;
        /// <summary>
        /// Count of goods 100055 the player holds, refreshed on each open; zero when none is held.
        /// </summary>
        private ushort itemCount;

        /// <summary>
        /// Absolute deadline on the realtimeSinceStartup clock, not a remaining duration.
        /// </summary>
        private float reviveTime;
        private bool isShowTime;
        private Button btnRevive;
        private Button btnReviveFree;
        private Button btnSafeRevive;
        private Button btnStrength;
        private Button btnSkill;
        private Button btnTrump;
        private Button btnMount;
        private Button btnBindBiam;

        private GameObject title;
        private bool isMarry;
        /// <summary>
        /// Time.time at open; set to -1 once auto-revive fires or is abandoned, so Update stops
        /// retrying and falls through to the countdown.
        /// </summary>
        private float f_sysAutoReviveTime;

        public override string url
        {
            get
            {
                return "UI/WildBoss/ReviveView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            // Vector3 is a struct, so the position is copied, changed and assigned back; only x is
            // zeroed and y and z are kept.
            var mask = this.FindChild("mask").transform;
            var t = mask.localPosition;
            t.x = 0;
            mask.localPosition = t;
            this.lab_time = this.FindInChild<UILabel>("lab_time");
            this.lab_cost = this.FindInChild<UILabel>("btn_queding/cost/lab_num");
            this.lab_BindDiam = this.FindInChild<UILabel>("btn_bangzuan/cost/lab_num");
            title = this.FindChild("title");
            this.costIcon = this.FindInChild<UISprite>("btn_queding/cost");
            costIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            this.btnSafeRevive = this.FindInChild<Button>("btn_safe");
            this.btnRevive = this.FindInChild<Button>("btn_queding");
            this.btnBindBiam = this.FindInChild<Button>("btn_bangzuan");
            this.btnReviveFree = this.FindInChild<Button>("btn_queding2");
            this.btnBindBiam.onClick = this.OnClickBindDiam;
            this.btnRevive.onClick = this.OnReviveNowClick;
            this.btnReviveFree.onClick = this.OnReviveNowClick;
            this.btnSafeRevive.onClick = this.OnReviveNowClick;
            btnStrength = this.FindInChild<Button>("grid/btn_lianbaolu");
            btnSkill = this.FindInChild<Button>("grid/btn_jineng");
            btnMount = this.FindInChild<Button>("grid/btn_mount");
            btnTrump = this.FindInChild<Button>("grid/btn_fabao");
            btnStrength.onClick = this.OnPrompt;
            btnSkill.onClick = this.OnPrompt;
            btnMount.onClick = this.OnPrompt;
            btnTrump.onClick = this.OnPrompt;
            // Each shortcut button shows only when its feature is open; the grid is laid out again
            // afterwards.
            this.btnStrength.SetActive(OpenLevelLimitManager.CheckOpenState((int)UiEnum.CUST_REFINE, false));

            this.btnSkill.SetActive(OpenLevelLimitManager.CheckOpenState((int)UiEnum.SKILL, false));
            this.btnMount.SetActive(OpenLevelLimitManager.CheckOpenState((int)UiEnum.RIDE, false));
            this.btnTrump.SetActive(OpenLevelLimitManager.CheckOpenState((int)UiEnum.AIRCRAFT, false));
            this.FindInChild<UIGrid>("grid").Reposition();
            var lab = this.FindInChild<UILabel>("btn_safe/label");
            // The safe-revive label wording depends on whether the current map has a safe area.
            lab.text = MapParser.Instance.IsExistSaftArea() ? LanguageManager.GetWord("ReviveView_600") : LanguageManager.GetWord("ReviveView_700");
            this.binddiam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4943u).diam[0];
            this.lab_BindDiam.text = this.binddiam.ToString();
        }

        private void OnPrompt(GameObject go)
        {
            // If go matches none of the four buttons, ui keeps its previous value.
            if (go == btnSkill.gameObject)
            {
                this.ui = (int)UiEnum.SKILL;
            }
            else if (go == btnStrength.gameObject)
            {
                this.ui = (int)UiEnum.CUST_REFINE;
            }
            else if (go == btnMount.gameObject)
            {
                this.ui = (int)UiEnum.RIDE;
            }
            else if (go == btnTrump.gameObject)
            {
                this.ui = (int)UiEnum.AIRCRAFT;
            }
            UIGuideConst.openByUIGuideID(this.ui);
        }

        protected override void HandleAfterOpenView()
        {
            // The free button needs both a zero cost and isMarry false.
            btnReviveFree.SetActive(this.reviveCost == 0 && !isMarry);
            title.SetActive(!MapParser.Instance.IsWildMap);
            // Example: holding 3 of item 100055 shows that item's icon with cost "1"; holding none
            // shows item 900001's icon with reviveCost.
            PCustomDataType.PGoods goods = GoodsMode.Instance.GetPGoodsByGoodsId(100055);
            this.itemCount = goods == null ? (ushort)0 : goods.count;
            if (itemCount > 0)
            {
                this.costIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100055).icon.ToString();
                this.lab_cost.text = "1";
            }
            else
            {
                this.costIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(900001).icon.ToString();
                this.lab_cost.text = this.reviveCost.ToString();
            }
            // Trace with cost 20: item held shows btnRevive and hides the bind button, because
            // btnRevive is active. No item and enough bound diamond hides btnRevive and shows the
            // bind button. No item and too little bound diamond shows btnRevive at cost 20.
            this.btnRevive.SetActive(this.reviveCost != 0 && itemCount > 0);
            if (MeVo.instance.bindingDiamond >= binddiam)
            {
                this.btnBindBiam.SetActive(this.reviveCost != 0 && !this.btnRevive.gameObject.activeSelf);
            }
            else
            {
                this.btnRevive.SetActive(this.reviveCost != 0);
                btnBindBiam.SetActive(false);
            }
        }

        public override void Update()
        {
            // While this branch is active it returns every frame, so the countdown below does not
            // run until f_sysAutoReviveTime drops below zero.
            if (SystemSettingMode.Instance.sysAutoRevive && f_sysAutoReviveTime >= 0)
            {
                // If the player cannot cover the cost in Diam_Bind_First money and holds no item,
                // auto-revive is dropped and the countdown takes over next frame.
                if (this.reviveCost > MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First) && itemCount < 1)
                {
                    f_sysAutoReviveTime = -1;
                    return;
                }


                // Example: opened at Time.time 100, it fires on the first frame after 105. This
                // uses scaled Time.time, while the countdown uses realtimeSinceStartup.
                if ((Time.time - f_sysAutoReviveTime) > 5f)
                {
                    f_sysAutoReviveTime = -1;

                    // With a cost and an item this matches the item path of the revive button
                    // (ReLife(2)); otherwise ReLife(1).
                    if (this.reviveCost > 0 && itemCount > 0)
                    {
                        RoleMode.Instance.ReLife(2);
                    }
                    else
                    {
                        RoleMode.Instance.ReLife(1);
                    }
                }
                return;
            }

            if (!this.isShowTime)
            {
                return;
            }
            // Example: revive 10 opened at real time 50 gives 6.3 left at 53.7, shown as 6; once
            // negative the label is cleared.
            float time = this.reviveTime - Time.realtimeSinceStartup;
            this.lab_time.text = (time >= 0) ? string.Format(LanguageManager.GetWord("ReviveView_800"), (int)time) : string.Empty;
            if (time <= 0)
            {
                // Clearing isShowTime makes the timeout action run only once.
                this.isShowTime = false;
                if (MapParser.Instance.IsWildBoss)
                {
                    RoleMode.Instance.ReLife(4);
                }
                else
                {
                    CopyMode.Instance.ApplyQuitCopy(false);
                }
            }
        }

        private void OnClickBindDiam(GameObject go)
        {
            // The label is refreshed from the price table, but the confirm text still uses the
            // binddiam cached in Init.
            this.lab_BindDiam.text = BaseDataMgr.instance.GetDataById<SysPriceVo>(4943u).diam[0].ToString();

            // ReLife(5) is sent only if the player confirms the alert.
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ReviveView_900"), binddiam), "Revive_BindDiam", delegate
            {
                RoleMode.Instance.ReLife(5);
            });
        }

        private void OnReviveNowClick(GameObject go)
        {
            // Safe button order: crystal or contend-boss maps send ReLife(4), wild boss and maze
            // maps send ReLife(3), and any other map leaves the copy.
            if (this.btnSafeRevive.gameObject == go)
            {
                if (MapParser.Instance.IsCrystal || MapParser.Instance.isContendBoss)
                {
                    RoleMode.Instance.ReLife(4);
                    return;
                }
                if (MapParser.Instance.IsWildBoss)
                {
                    RoleMode.Instance.ReLife(3);
                    return;
                }
                else if (MapParser.Instance.isMazeMap)
                {
                    RoleMode.Instance.ReLife(3);
                    return;
                }
                CopyMode.Instance.ApplyQuitCopy(false, 0, 0, 0);
                return;
            }
            if (this.reviveCost == 0)
            {
                OnRevive();
            }
            else
            {
                // With an item in the bag the paid revive goes straight out with no confirm.
                if (itemCount > 0)
                {
                    RoleMode.Instance.ReLife(2);
                }
                else
                {
                    // Without the item a confirm with the cost is shown; confirming takes the same
                    // argumentless ReLife as the free revive.
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ReviveView_400"), this.reviveCost), "Revive_item", delegate
                    {
                        this.OnRevive();
                    });
                }
            }
        }

        private void OnRevive()
        {
            RoleMode.Instance.ReLife();
        }

        private static ClickCallback bcc;

        public void OpenView(int reviveNum = 0)
        {
            f_sysAutoReviveTime = Time.time;
            // Example: revive_cost {0, 10, 20}; reviveNum 1 gives 10, reviveNum 5 clamps to index
            // 2 and gives 20, and an empty array gives 0.
            int maxIndex = MapParser.Instance.MapVo.revive_cost.Length - 1;
            if (maxIndex < 0)
            {
                this.reviveCost = 0;
            }
            else
            {
                this.reviveCost = MapParser.Instance.MapVo.revive_cost[Math.Min(reviveNum, maxIndex)];
            }
            // A map revive of 0 turns the countdown off, though reviveTime is still computed.
            this.isShowTime = (MapParser.Instance.MapVo.revive != 0);
            this.reviveTime = Time.realtimeSinceStartup + MapParser.Instance.MapVo.revive;
            // All fields read by HandleAfterOpenView and Update are set before base.OpenView is
            // called.
            ViewManager.CloseAllView();
            base.OpenView();
        }

    }
}
