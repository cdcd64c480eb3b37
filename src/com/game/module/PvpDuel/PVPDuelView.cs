/*
 * Runs the PVP duel screen: the player's name, level, VIP badge and a 3D model of their character,
 * their score and rank, a paged ranking list, four trump slots, and the matching and match-found
 * overlays. Init caches the widgets, wires the buttons to PVPDuelMode, PVPDuelControl and other
 * views, and asks PVPDuelMode for the player's info. After that the view reacts to numeric codes
 * raised through dataUpdated by PVPDuelMode, LingBaoGroupMode and MapMode, which are subscribed in
 * RegisterUpdateHandler and removed in CancelUpdateHandler. updateInfo fills the first five fixed
 * ranking rows and GetMoreRankItem appends clones ten at a time; both go through setRankItem,
 * which advances the shared currShowRankIndex and ItemCount counters.
 */
namespace Com.Game.Module.PvpDuel
{
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;
    using Com.Game.Module.Waiting;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Rules;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.module.Mall;
    using com.game.module.map;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PVPDuelView : BaseView<PVPDuelView>
    {
        /// <summary>
        /// Holds one container for each of the four slots under "right/group/1" to "right/group/4".
        /// Init clears and refills it, so the list stays in slot order.
        /// </summary>
        private List<TrumpContainer> FightTrumpObjs = new List<TrumpContainer>();
        private RoleDisplay RoleModel;
        /// <summary>
        /// Set from outside the view to ask for a refresh. Update acts on it only while the view's
        /// GameObject is active in the hierarchy, and then clears it.
        /// </summary>
        public bool needUpdateInfo;
        private GameObject matching;
        private GameObject matchOk;
        private UIGrid rankGrid;
        private GameObject itemTemplate;
        private UIWidgetContainer moreLab;
        private UIScrollView scrollView;
        private GameObject noneObj;
        private UILabel matchTime;
        private UISprite enemyHead;
        private UILabel enemyName;
        private UILabel myjf;
        private UILabel mypm;
        private UILabel longhuNum;
        private Button btn_st;
        private Button btnMopUp;
        private GameObject goMopupCost;
        private UILabel labelMopup;
        private UILabel nameLabel;
        private UILabel vipLabel;
        private UILabel lvLabel;
        private GameObject vipGo;
        /// <summary>
        /// Time.time before which Update won't redraw the matching text again. This caps the redraw
        /// at once per second.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Counts the ranking entries drawn so far. setRankItem increments it for each non-null
        /// entry, and GetMoreRankItem uses it as the start of the next page.
        /// </summary>
        private int currShowRankIndex;
        /// <summary>
        /// Running row counter for the current ranking pass. setRankItem uses its parity to
        /// alternate the row background sprites.
        /// </summary>
        private int ItemCount;
        private uint trumpTotalfight;

        protected override void Init()
        {
            this.FindInChild<Button>("rule").onPress = delegate (GameObject go, bool state) {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            this.nameLabel = this.FindChild("name").GetComponent<UILabel>();
            this.vipLabel = this.FindChild("vip/btn_vip/Label").GetComponent<UILabel>();
            this.vipGo = this.FindChild("vip").gameObject;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.vipGo.SetActive(false);
            }
            this.lvLabel = this.FindChild("lv").GetComponent<UILabel>();
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.btn_st = this.FindInChild<Button>("btn_start");
            // The start button's initial enabled state follows PVPDuelMode.ShowTips. Code 8 in
            // UpdatePVPDuelView re-applies it later.
            this.btn_st.isEnabled = Singleton<PVPDuelMode>.Instance.ShowTips;
            this.btn_st.onClick = delegate (GameObject obj) {
                Singleton<PVPDuelMode>.Instance.ApplyMatch(true);
            };
            this.btnMopUp = this.FindInChild<Button>("btn_mopup");
            this.btnMopUp.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnMopup);
            // The mop-up cost label shows the first diamond price of the SysPriceVo row with id
            // 0x1268.
            this.FindInChild<UILabel>("btn_mopup/cost/cost").text = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1268).diam[0].ToString();
            this.goMopupCost = this.FindChild("btn_mopup/cost");
            this.labelMopup = this.FindInChild<UILabel>("btn_mopup/label");
            // The cancel button inside the matching overlay calls ApplyMatch(false), the same call
            // that HandleBeforeCloseView makes when the view closes.
            this.FindInChild<Button>("matching/btn_cel").onClick = delegate (GameObject obj) {
                Singleton<PVPDuelMode>.Instance.ApplyMatch(false);
            };
            this.FindInChild<Button>("right/btn_setpet").onClick = new UIWidgetContainer.VoidDelegate(this.onBtnSetPet);
            this.FindInChild<Button>("longhu/btn_go").onClick = delegate (GameObject obj) {
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.DuelShop);
            };
            this.FindInChild<Button>("longhu/btn_jl").onClick = delegate (GameObject obj) {
                Singleton<PVPDuelRankView>.Instance.OpenView();
            };
            this.FindInChild<Button>("longhu/btn_kfph").onClick = delegate (GameObject obj) {
                // The waiting view opens before the cross-server rank request so the player sees
                // it while the reply is pending.
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<PVPDuelMode>.Instance.GetCrossRank(1);
            };
            this.matching = this.FindChild("matching");
            this.matchOk = this.FindChild("matchOk");
            this.rankGrid = this.FindInChild<UIGrid>("longhu/panel/list");
            // itemTemplate is the prefab that GetMoreRankItem clones for every row beyond the
            // fixed first rows.
            this.itemTemplate = this.rankGrid.FindChild("itemTemplate");
            this.moreLab = this.rankGrid.FindInChild<UIWidgetContainer>("more");
            this.moreLab.onClick = new UIWidgetContainer.VoidDelegate(this.GetMoreRankItem);
            this.scrollView = this.FindInChild<UIScrollView>("longhu/panel");
            this.noneObj = this.FindChild("longhu/none");
            this.longhuNum = this.FindInChild<UILabel>("longhu/num");
            this.matchTime = this.FindInChild<UILabel>("matching/time");
            this.myjf = this.FindInChild<UILabel>("longhu/myjf");
            this.mypm = this.FindInChild<UILabel>("longhu/mypm");
            UISprite component = this.FindInChild<UISprite>("matchOk/headMy");
            this.enemyHead = this.FindInChild<UISprite>("matchOk/headEnemy");
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.enemyHead.atlas = atlas;
            // Both heads share the CommonIcon atlas, so only spriteName changes later. The enemy's
            // sprite is set when code 4 arrives.
            component.atlas = atlas;
            component.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            this.enemyName = this.FindInChild<UILabel>("matchOk/headEnemy/name");
            this.FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
            // Both overlays start hidden. Codes 2, 3, 4 and 8 from PVPDuelMode and the MapMode
            // code later show or hide them.
            this.matching.SetActive(false);
            this.matchOk.SetActive(false);
            NGUITools.SetLayer(this.matching, LayerMask.NameToLayer("Viewport"));
            NGUITools.SetLayer(this.matchOk, LayerMask.NameToLayer("Viewport"));
            this.FightTrumpObjs.Clear();
            for (int i = 0; i < 4; i++)
            {
                GameObject go = NGUITools.FindChild(base.gameObject, "right/group/" + (i + 1));
                // AddMissingComponent reuses a TrumpContainer that is already on the slot object.
                // Each slot is then emptied with a null trump until ShowTrumpInfo fills it.
                TrumpContainer item = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0f);
                item.setTrumpVO(null, false);
                this.FightTrumpObjs.Add(item);
            }
            // Asks for the player's PVP info. The answer comes back as code 1 through dataUpdated
            // and triggers updateInfo.
            Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
        }

        private void onBtnSetPet(GameObject go)
        {
            // Selects the group tab in TrumpListView before opening TrumpView, so the trump screen
            // opens on that tab.
            Singleton<TrumpListView>.Instance.SetOpenViewNav(TrumpListViewNav.group);
            Singleton<TrumpView>.Instance.OpenView(true, 0);
        }

        private void onBtnMopup(GameObject go)
        {
            Singleton<PVPDuelControl>.Instance.StartMatchingTos();
        }

        /// <summary>
        /// Callback for RoleDisplay.CreateRole from HandleAfterOpenView. The model loads
        /// asynchronously, so it may finish after the view has closed; in that case the model is
        /// disposed and RoleModel cleared, and the next open builds it again.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (((this.RoleModel != null) && (this.RoleModel.GoBase != null)) && (this.RoleModel.GoCloth != null))
            {
                if (!base.IsOpened)
                {
                    this.RoleModel.Dispose();
                    this.RoleModel = null;
                }
                else
                {
                    this.RoleModel.GoBase.transform.parent = this.FindChild("model").transform;
                    NGUITools.SetActive(this.RoleModel.GoBase, true);
                    this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                    // Parents the model under "model" at the local origin and turns it 180 degrees
                    // about the Y axis.
                    this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                    this.RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
                    // Disables the cloth object's BoxCollider so the model does not catch clicks
                    // on the view.
                    this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdatePVPDuelView);
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateLingBaoGroup);
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateMapMode);
        }

        public override void CancelUpdateHandler()
        {
            // Removal works because a new delegate for the same instance and method compares equal
            // to the one added in RegisterUpdateHandler.
            Singleton<PVPDuelMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdatePVPDuelView);
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateLingBaoGroup);
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateMapMode);
        }

        protected override void HandleAfterOpenView()
        {
            // The model is only created when none exists, so reopening reuses it. Destroy and
            // LoadRoleCallBack are the places that dispose it.
            if (this.RoleModel == null)
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, new ModelControl(this.LoadRoleCallBack), 1, false, false);
            }
            this.updateInfo();
            this.updateBtnMopUp();
        }

        protected override void HandleBeforeCloseView()
        {
            // Stops any matching request when the view closes.
            Singleton<PVPDuelMode>.Instance.ApplyMatch(false);
        }

        public override void Destroy()
        {
            base.Destroy();
            if (this.RoleModel != null)
            {
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }

        public override void Update()
        {
            // While the matching overlay is visible, the text shows zero to three trailing dots,
            // cycling with time. Example: at Time.time 7.3, (int)7.3 % 4 = 3, so three dots are
            // appended.
            if (((this.matching != null) && this.matching.activeInHierarchy) && (Time.time > this.nextTime))
            {
                this.nextTime = Time.time + 1f;
                string matchingText = LanguageManager.GetWord("PVPDuelView_100");
                int dotCount = ((int) Time.time) % 4;
                for (int i = 0; i < dotCount; i++)
                {
                    matchingText = matchingText + ".";
                }
                this.matchTime.text = matchingText;
            }
            if (this.needUpdateInfo && base.gameObject.activeInHierarchy)
            {
                // The deferred refresh asks for the PVP info again, then resets the model's
                // animation to "idel_city" when an action controller exists.
                Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
                if (((this.RoleModel != null) && (this.RoleModel.Controller != null)) && (this.RoleModel.Controller.ACTControler != null))
                {
                    this.RoleModel.Controller.ACTControler.SetImmediately("idel_city");
                }
                this.needUpdateInfo = false;
            }
        }

        private void UpdateMapMode(object sender, int code)
        {
            if (code == 0x9c40)
            {
                this.matchOk.SetActive(false);
                // Passing true includes inactive children. Rewinding and re-enabling every tweener
                // means they start from the beginning the next time matchOk is shown.
                UITweener[] componentsInChildren = this.matchOk.GetComponentsInChildren<UITweener>(true);
                foreach (UITweener tweener in componentsInChildren)
                {
                    tweener.ResetToBeginning();
                    tweener.enabled = true;
                }
            }
        }

        /// <summary>
        /// Dispatches PVPDuelMode codes. 1 redraws everything, 2 and 3 show and hide the matching
        /// overlay, 4 swaps it for the match-found overlay with the enemy's head and name, 5
        /// updates the longhuNum count, 8 re-applies the start button state, and 10 refreshes the
        /// mop-up button. Any other code is ignored.
        /// </summary>
        private void UpdatePVPDuelView(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    this.updateInfo();
                    return;

                case 2:
                    this.matching.SetActive(true);
                    break;

                case 3:
                    this.matching.SetActive(false);
                    break;

                case 4:
                    this.matching.SetActive(false);
                    this.matchOk.SetActive(true);
                    this.enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<PVPDuelMode>.Instance.EnemyJob);
                    this.enemyName.text = Singleton<PVPDuelMode>.Instance.EnemyName;
                    break;

                case 5:
                    this.longhuNum.text = Singleton<PVPDuelMode>.Instance.DragonCard.ToString();
                    break;

                case 8:
                    this.btn_st.isEnabled = Singleton<PVPDuelMode>.Instance.ShowTips;
                    // A disabled start button also hides both overlays, so no matching state stays
                    // on screen.
                    if (!this.btn_st.isEnabled)
                    {
                        this.matching.SetActive(false);
                        this.matchOk.SetActive(false);
                    }
                    break;

                case 10:
                    this.updateBtnMopUp();
                    break;
            }
        }

        private void updateBtnMopUp()
        {
        }

        private void UpdateLingBaoGroup(object sender, int code)
        {
            if (code == 7)
            {
                this.ShowTrumpInfo();
            }
        }

        public override void OnReConnect()
        {
            this.CloseView();
        }

        /// <summary>
        /// Pages ten entries at a time from currShowRankIndex. The start index is copied into a
        /// local first because setRankItem advances the field inside the loop. Example: 23 entries
        /// with 5 shown gives 18 &gt;= 10, so it draws entries 5 to 14. The next click has 8 left,
        /// so it draws 15 to 22 and hides "more".
        /// </summary>
        private void GetMoreRankItem(GameObject go)
        {
            int currShowRankIndex = this.currShowRankIndex;
            int endIndex = 0;
            // When exactly ten entries remain, "more" stays visible. The following click then
            // finds none left, draws nothing and hides it.
            if ((Singleton<PVPDuelMode>.Instance.MyInfo.list.Count - currShowRankIndex) >= 10)
            {
                endIndex = currShowRankIndex + 10;
            }
            else
            {
                endIndex = Singleton<PVPDuelMode>.Instance.MyInfo.list.Count;
                this.moreLab.SetActive(false);
            }
            for (int i = currShowRankIndex; i < endIndex; i++)
            {
                this.ItemCount++;
                PPvpDuelRank vo = Singleton<PVPDuelMode>.Instance.MyInfo.list[i];
                GameObject item = NGUITools.AddChild(this.rankGrid.gameObject, this.itemTemplate);
                this.setRankItem(item, vo);
            }
            this.rankGrid.Reposition();
        }

        private void UpdateVipSpriteByVIPLevel()
        {
            // Chooses the badge background from the VIP level in steps of five. Example: vip 7
            // gives 7 / 5 + 1 = 2, so the sprite is "VIP_background2".
            NGUITools.FindChild(this.vipGo, string.Empty).GetComponent<UISprite>().spriteName = "VIP_background" + ((MeVo.instance.vip / 5) + 1);
        }

        private void updateInfo()
        {
            int row;
            // ItemCount is reset here so the background stripes restart from the first row on each
            // full redraw.
            this.ItemCount = 0;
            this.nameLabel.text = MeVo.instance.Name;
            this.lvLabel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv() + LanguageManager.GetWord("PVPDuelView_900");
            this.UpdateVipSpriteByVIPLevel();
            this.vipLabel.text = MeVo.instance.vip.ToString();
            this.longhuNum.text = Singleton<PVPDuelMode>.Instance.DragonCard.ToString();
            // With no info yet, the ranking grid is hidden and nothing else in the ranking section
            // is touched.
            if (Singleton<PVPDuelMode>.Instance.MyInfo == null)
            {
                this.rankGrid.SetActive(false);
            }
            else
            {
                if (Singleton<PVPDuelMode>.Instance.MyInfo.list.Count > 0)
                {
                    this.noneObj.SetActive(false);
                    this.rankGrid.SetActive(true);
                }
                this.moreLab.SetActive(Singleton<PVPDuelMode>.Instance.MyInfo.list.Count > 5);
                // rowCount is read before currShowRankIndex is reset. That way rows appended
                // earlier by "more", which setRankItem named after their rank, are found again and
                // hidden. Example: with 15 shown earlier, rows "01" to "15" are visited, and only
                // the first five can be filled.
                int rowCount = (this.currShowRankIndex <= 5) ? 5 : this.currShowRankIndex;
                this.currShowRankIndex = 0;
                this.myjf.text = Singleton<PVPDuelMode>.Instance.MyInfo.score.ToString();
                this.mypm.text = (Singleton<PVPDuelMode>.Instance.MyInfo.myRank != 0) ? Singleton<PVPDuelMode>.Instance.MyInfo.myRank.ToString() : LanguageManager.GetWord("PVPDuelView_200");
                for (row = 0; row < rowCount; row++)
                {
                    this.ItemCount++;
                    // Row names are the 1-based row number padded to two digits, matching the
                    // names setRankItem gives items. Example: row index 0 maps to "01" and row
                    // index 9 maps to "10".
                    string rowName = ((row + 1) < 10) ? ("0" + (row + 1)) : ((row + 1)).ToString();
                    GameObject item = this.rankGrid.FindChild(rowName);
                    // Only the first min(5, count) rows are filled. Example: with 3 entries, rows
                    // "01" to "03" are filled and every later row visited is hidden.
                    if (row < ((Singleton<PVPDuelMode>.Instance.MyInfo.list.Count > 5) ? 5 : Singleton<PVPDuelMode>.Instance.MyInfo.list.Count))
                    {
                        this.setRankItem(item, Singleton<PVPDuelMode>.Instance.MyInfo.list[row]);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                this.scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Fills one ranking row and renames it after its rank. A null vo leaves the labels blank
        /// and does not advance currShowRankIndex, so the item takes the name of the current count.
        /// </summary>
        private void setRankItem(GameObject item, PPvpDuelRank vo)
        {
            item.SetActive(true);
            string n = string.Empty;
            string winText = string.Empty;
            string scoreText = string.Empty;
            string rankText = string.Empty;
            if (vo != null)
            {
                n = vo.name;
                winText = vo.winTimes + LanguageManager.GetWord("PVPDuelView_400");
                scoreText = vo.score.ToString();
                int rank = this.currShowRankIndex + 1;
                this.currShowRankIndex = rank;
                rankText = rank + ".";
            }
            NGUITools.FindInChild<UILabel>(item, "top").text = rankText;
            NGUITools.FindInChild<UILabel>(item, "time").text = winText;
            NGUITools.FindInChild<UILabel>(item, "fen").text = scoreText;
            NGUITools.FindInChild<UILabel>(item, "name").text = n;
            UISprite sprite = NGUITools.FindInChild<UISprite>(item, "Sprite");
            // Odd ItemCount values get "liebiaodi1" and even values get "liebiaodi2", giving
            // alternating row backgrounds.
            if ((this.ItemCount % 2) == 1)
            {
                sprite.spriteName = "liebiaodi1";
            }
            else
            {
                sprite.spriteName = "liebiaodi2";
            }
            // Example: rank 7 becomes "07" and rank 12 stays "12", so updateInfo can find the row
            // by name later.
            item.name = (this.currShowRankIndex < 10) ? ("0" + this.currShowRankIndex) : this.currShowRankIndex.ToString();
        }

        private void ShowTrumpInfo()
        {
            this.trumpTotalfight = 0;
            LingBaoGroupVO mLingBaoGroupVO = null;
            List<LingBaoGroupItemVO> lingBaoGroupItems = mLingBaoGroupVO.GetLingBaoVOList();
            // Slot i shows the NORMAL group trump whose id matches the i-th group item. When no
            // trump is found, the tips data just set is cleared again.
            for (int i = 0; i < this.FightTrumpObjs.Count; i++)
            {
                TrumpVo trumpVoById = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(lingBaoGroupItems[i].lingbaoID, TRUMP_GROUP_TYPE.NORMAL);
                TrumpContainer container = this.FightTrumpObjs[i];
                container.setTrumpVO(trumpVoById, true);
                container.setTipsData(lingBaoGroupItems[i]);
                if (trumpVoById == null)
                {
                    container.setTipsData(null);
                }
            }
        }

        public override bool IsCloseCantrol =>
            false;

        public override string url =>
            "UI/PvpDuel/PVPDuelView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool IsFullUI =>
            false;

        public override bool isDestroy =>
            true;

        public override ViewType viewType =>
            ViewType.CityView;

        public override bool IsShowMoney =>
            true;

        /// <summary>
        /// Also passed to RulesView by the rule button in Init.
        /// </summary>
        public override int panelID =>
            0x3d;
    }
}
