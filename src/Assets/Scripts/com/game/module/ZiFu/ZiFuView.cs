/*
 * Drives the main screen of the ZiFu feature. It shows level and experience, base rewards,
 * remaining refine and attack counts, a refine timer and a grid of reward holes. OpenView asks
 * ZiFuControl for info once the player meets the panel's open level. ZiFuMode then raises
 * dataUpdated: one code triggers a full redraw through showDanluInfo, which ends in updateGrid,
 * and the other refreshes only the timer. Init must run first, because it builds holeGoList, which
 * every later redraw indexes. The button handlers read the current zifuInfo state, show a confirm
 * dialog or open another view, and send requests through ZiFuControl.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuView : BaseView<ZiFuView>
    {
        /// <summary>
        /// Set once in the constructor to the number of SysZifuGrowUpVo rows; a level below it
        /// shows the exp bar, and any other level is drawn as the top level.
        /// </summary>
        private readonly int MaxLvl;
        UILabel txtDiam;
        UILabel txtHoleNum;
        UILabel txtItemCount;
        UIGrid grid;
        GameObject gridItemTemplate;
        GameObject refreshGo;
        Button btnStart;
        Button btnRefresh;
        Button btnRecord;
        Button btnRob;
        Button btn_buyNum;
        UILabel txtLv;
        UILabel txtExp;
        UILabel txtLeftCount;
        UILabel txtTime;
        UISlider expSlider;
        UISlider timeSlider;
        ItemContainer expIC;
        ItemContainer goldIC;
        GameObject defenseTipsGo;

        /// <summary>
        /// One ItemContainer per hole, in grid order. Init sizes it to the common plus diamond hole
        /// counts read at that moment; updateGrid maps posList index i to entry i.
        /// </summary>
        List<ItemContainer> holeGoList;

        public ZiFuView()
        {
            MaxLvl = BaseDataMgr.instance.GetDataListByType<SysZifuGrowUpVo>().Count;
            holeGoList = new List<ItemContainer>();
        }

        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 108;
            }
        }

        /// <summary>
        /// Looks up the widgets by child path, sets the two fixed reward icons, builds the hole
        /// containers and wires the buttons; the counts shown are filled in later by showDanluInfo.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject go)
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject go)
            {
                RulesView.instance.ShowWindow(108, null);
            };
            btnRecord = FindInChild<Button>("right/record");
            defenseTipsGo = FindChild("right/record/tips");
            defenseTipsGo.SetActive(false);
            btnRob = FindInChild<Button>("right/btn_rob");
            txtLeftCount = FindInChild<UILabel>("right/desc/txt");
            txtTime = FindInChild<UILabel>("right/slider/time");
            timeSlider = FindInChild<UISlider>("right/slider");
            btn_buyNum = FindInChild<Button>("btn_buyNum");
            refreshGo = FindChild("left/refresh");
            txtLv = FindInChild<UILabel>("left/name");
            expSlider = FindInChild<UISlider>("left/slider");
            txtExp = FindInChild<UILabel>("left/slider/num");
            btnStart = FindInChild<Button>("left/btn_start");
            btnRefresh = FindInChild<Button>("left/refresh/btn_refresh");
            txtDiam = FindInChild<UILabel>("left/refresh/num");
            txtHoleNum = FindInChild<UILabel>("left/holenum");
            txtItemCount = FindInChild<UILabel>("left/title");
            txtItemCount.color = Color.white;
            grid = FindInChild<UIGrid>("left/Grid");
            // The template is itself child 0 of the grid, so the loop below reuses it as hole 0
            // rather than cloning it.
            gridItemTemplate = FindChild("left/Grid/0");
            // Only the goods icon is set here; the reward amounts come from zifuInfo in
            // showDanluInfo.
            expIC = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/baseAward/exp")).initContainer();
            expIC.setGoods(900047, 0, true);
            expIC.updateGoodsSprite(true);
            goldIC = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/baseAward/gold")).initContainer();
            goldIC.setGoods(900003, 0, true);
            goldIC.updateGoodsSprite(true);
            // Existing grid children are reused first and the template is cloned for the rest; for
            // example, 4 common plus 2 diamond holes with one child present reuses child 0 and
            // adds 5 clones.
            for (int i = 0; i < Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + Singleton<ZiFuMode>.Instance.ZiFuDiamHoleCount; i++)
            {
                GameObject item;
                if (i >= grid.transform.childCount)
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    // Copies the template's scale so the clones match the reused children.
                    item.transform.localScale = gridItemTemplate.transform.localScale;
                }
                else
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                // This index name is temporary; updateGrid renames each hole to "item" or a
                // diamond index, and onDiamUnLockHole parses that index.
                item.name = i.ToString();
                holeGoList.Add(NGUITools.AddMissingComponent<ItemContainer>(item).initContainer());
            }
            // Lays out the grid again now that clones have been added.
            grid.Reposition();
            btnStart.onClick = onBtnStartClick;
            btnRefresh.onClick = onBtnRefreshClick;
            btnRecord.onClick = onBtnRecordClick;
            btnRob.onClick = onBtnRobClick;
            btn_buyNum.onClick = onBuyNum;
        }

        public override void OpenView()
        {
            // The info request is sent only when the player's level reaches the open level for
            // this panel; below it the view still opens but nothing is requested.
            if (MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(panelID))
            {
                Singleton<ZiFuControl>.Instance.getZifuInfo();
            }
            base.OpenView();
        }

        /// <summary>
        /// Requests the pet group data, then draws right away from whatever zifuInfo ZiFuMode
        /// already holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ZiFuControl>.Instance.requestPetGroupData();
            showDanluInfo();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Events from any sender other than ZiFuMode are ignored. UPDATE_CODE_1 causes a full
        /// redraw and UPDATE_CODE_2 redraws only the timer; any other code does nothing.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_1)
                {
                    showDanluInfo();
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_2)
                {
                    showDanluTime();
                }
            }
        }

        /// <summary>
        /// Runs every frame so the defense tips marker follows ZiFuMode.showDefenseTips without
        /// needing an event.
        /// </summary>
        public override void Update()
        {
            defenseTipsGo.SetActive(Singleton<ZiFuMode>.Instance.showDefenseTips);
        }

        /// <summary>
        /// Timer display per state: 1 with time left shows a countdown, 2 shows a fixed text with a
        /// full bar, and 0 shows a fixed text with an empty bar. State 1 with no time left leaves
        /// the label and bar as they were.
        /// </summary>
        private void showDanluTime()
        {
            if (Singleton<ZiFuMode>.Instance.zifuInfo == null || this.txtTime == null)
            {
                return;
            }
            if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 1 && Singleton<ZiFuMode>.Instance.refineLeftTime > 0)
            {
                txtTime.text = string.Format(LanguageManager.GetWord("ZiFuView_2000"), TimeUtil.GetTimeHhmmss((int)Singleton<ZiFuMode>.Instance.refineLeftTime));
                // The bar fills as time runs down: 1800 left gives 1 - 1800/7200 = 0.75.
                timeSlider.value = (1f - Singleton<ZiFuMode>.Instance.refineLeftTime / 7200f);
            }
            else if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 2)
            {
                txtTime.text = LanguageManager.GetWord("ZiFuCopyTipsView_100");
                timeSlider.value = 1f;
            }
            else if (Singleton<ZiFuMode>.Instance.zifuInfo.state == 0)
            {
                txtTime.text = LanguageManager.GetWord("ZiFuView_2100");
                timeSlider.value = 0f;
            }
        }

        /// <summary>
        /// Full redraw from ZiFuMode.zifuInfo. If the current level has no growth row, it returns
        /// before touching any widget, so the old display stays.
        /// </summary>
        public void showDanluInfo()
        {
            ZifuInfoMsg_123_1 info = Singleton<ZiFuMode>.Instance.zifuInfo;
            SysZifuGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>((uint)info.lvl);
            if (vo == null)
            {
                return;
            }
            if (info.lvl < MaxLvl)
            {
                txtLv.text = string.Format(LanguageManager.GetWord("ZiFuView_1700"), info.lvl);
                expSlider.SetActive(true);
                // Multiplying by 1f forces float division; 30 exp of a 120 requirement gives 0.25.
                expSlider.value = (info.exp / (vo.exp * 1f));
                txtExp.text = string.Format("{0}/{1}", info.exp, vo.exp);
            }
            else
            {
                // At the top level a second word is appended to the level text and the exp bar is
                // hidden.
                txtLv.text = string.Format(LanguageManager.GetWord("ZiFuView_1700") + LanguageManager.GetWord("ZiFuView_2200"), info.lvl);
                expSlider.SetActive(false);
            }
            // Shows the number of positions the server sent against the total hole count.
            txtHoleNum.text = string.Format(LanguageManager.GetWord("ZiFuView_400"), info.posList.Count, Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + Singleton<ZiFuMode>.Instance.ZiFuDiamHoleCount);
            expIC.setItemCount(info.expReward, true, false, null);
            goldIC.setItemCount(info.goldReward, true, false, null);
            // Each reward count turns red when it is below this level's base exp_reward or
            // gold_reward.
            expIC.labelNumber.color = ((info.expReward < vo.exp_reward) ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR);
            goldIC.labelNumber.color = ((info.goldReward < vo.gold_reward) ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR);
            // Remaining counts are max minus used, for refining and for attacking.
            txtLeftCount.text = string.Format(LanguageManager.GetWord("ZiFuView_1800"), info.refineMax - info.refineNum) + string.Format(LanguageManager.GetWord("ZiFuView_1900"), info.attackMax - info.attackNum);

            // The cost label is shown by default and hidden only in the finished state.
            NGUITools.SetActive(txtDiam, true);
            // Button texts depend on the state. Free shows the refresh cost, working shows the
            // growth row's cost to finish early, and finished hides the cost.
            switch ((ZiFuState)info.state)
            {
                case ZiFuState.free:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_500");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_2300");
                    txtDiam.text = info.refreshCost.ToString();
                    break;
                case ZiFuState.working:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2400");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_900");
                    txtDiam.text = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>((uint)info.lvl).cost.ToString();
                    break;
                case ZiFuState.finished:
                    btnStart.label.text = LanguageManager.GetWord("ZiFuView_2500");
                    btnRefresh.label.text = LanguageManager.GetWord("ZiFuView_1000");
                    NGUITools.SetActive(txtDiam, false);
                    break;
            }
            // After the timer is redrawn, the red point on the refresh button is shown only in
            // state 2, where that button claims the reward.
            showDanluTime();
            GameObject background = NGUITools.FindChild(btnRefresh.gameObject, "background");
            UISprite redPoint = NGUITools.FindInChild<UISprite>(btnRefresh.gameObject, "hhhd");
            if (redPoint != null)
            {
                NGUITools.SetActive(redPoint, false);
            }
            if (info.state == 2)
            {
                NGUITools.SetActive(redPoint, true);
            }
            else
            {
                NGUITools.SetActive(redPoint, false);
            }
            // The grid is drawn last so its header reflects the same zifuInfo.
            updateGrid();
        }

        /// <summary>
        /// Walks every hole container. Indexes below posList.Count show real positions, and the
        /// rest show locked slots. Common slots fill before diamond slots, and each diamond slot is
        /// named by its diamond index.
        /// </summary>
        void updateGrid()
        {
            List<PCustomDataType.PZifuPos> list = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
            int commonCount = 0;
            int diamCount = 0;
            int leftCount = 0;
            int item;
            for (item = 0; item < holeGoList.Count; item++)
            {
                ItemContainer carContainer = holeGoList[item];
                GameObject lockGo = carContainer.FindChild("lock");
                UILabel lockDesc = carContainer.FindInChild<UILabel>("lockdesc");
                // The containers are reused on every redraw, so the lock, its text and the
                // collider are reset before each hole is drawn.
                lockGo.SetActive(false);
                lockDesc.text = string.Empty;
                BoxCollider component = carContainer.GetComponent<BoxCollider>();
                component.enabled = false;
                if (item < list.Count)
                {
                    PCustomDataType.PZifuPos posData = list[item];
                    // Type 1 positions are common holes named "item". Type 2 positions are diamond
                    // holes named by their running diamond index, which onDiamUnLockHole later
                    // parses.
                    if (posData.type == 1)
                    {
                        carContainer.name = "item";
                        commonCount++;
                    }
                    else if (posData.type == 2)
                    {
                        carContainer.name = diamCount.ToString();
                        diamCount++;
                    }
                    // Only the first goods entry of a position is shown. The collider is enabled
                    // so the icon can be clicked, positions with state 0 count toward the header's
                    // left count, and state 1 is drawn grey.
                    if (posData.data.Count > 0)
                    {
                        uint goodsId = posData.data[0].id;
                        uint count = posData.data[0].count;
                        carContainer.setGoods(goodsId, 0, true);
                        carContainer.updateGoodsSprite(true);
                        carContainer.setItemCount(count, true, false, null);
                        component.enabled = true;
                        if (posData.state == 0)
                        {
                            leftCount++;
                        }
                        carContainer.spriteIcon.IsGray = (posData.state == 1);
                    }
                    else
                    {
                        carContainer.Clear();
                    }
                }
                else
                {
                    // Common slots without a position show the unlock requirement from
                    // SysZifuUnlockVo row commonCount+1. For example, with 3 common holes and 2
                    // common positions, index 2 shows row 3. Any slot after those becomes a
                    // clickable diamond lock.
                    carContainer.Clear();
                    if (commonCount < Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount)
                    {
                        carContainer.name = "item";
                        lockDesc.text = string.Empty;
                        SysZifuUnlockVo unlockVo = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)(commonCount + 1));
                        lockDesc.text = string.Format(LanguageManager.GetWord("ZiFuView_1200"), unlockVo.value);
                        commonCount++;
                    }
                    else
                    {
                        carContainer.name = diamCount.ToString();
                        diamCount++;
                        lockGo.SetActive(true);
                        component.enabled = true;
                        carContainer.onClick = onDiamUnLockHole;
                    }
                }
            }
            txtItemCount.color = ColorConst.Color8_color;
            // Header shows the positions still in state 0 against all positions received.
            txtItemCount.text = LanguageManager.GetWord("ZiFuView_2600") + string.Format("（{0}/{1}）：", leftCount, list.Count);
            return;
        }

        /// <summary>
        /// As a Comparison, this puts positions with more goods entries first.
        /// </summary>
        private int sortPosData(PCustomDataType.PZifuPos a, PCustomDataType.PZifuPos b)
        {
            return b.data.Count - a.data.Count;
        }

        /// <summary>
        /// Loads the UI effect asynchronously. The callback does nothing if the parent is gone or
        /// the view has closed. Otherwise it replaces any existing child named "30053" and picks
        /// the effect's layer from the parent's layer. It reparents the effect while inactive,
        /// restoring its own local scale, and then shows it.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string resUrl = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(resUrl, delegate (GameObject prefab)
            {
                if (parent == null || !IsOpened)
                {
                    return;
                }
                if (prefab != null)
                {
                    GameObject oldEffect = NGUITools.FindChild(parent, "30053");
                    if (oldEffect != null)
                    {
                        UnityEngine.Object.Destroy(oldEffect);
                        oldEffect = null;
                    }
                    GameObject effect = UnityEngine.Object.Instantiate<GameObject>(prefab);
                    CommonEffectControler.DoGameObject(effect, resUrl);
                    string layerName = LayerMask.LayerToName(parent.layer);
                    if (layerName == "NGUI")
                    {
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                    }
                    else
                    {
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                    }
                    effect.SetActive(false);
                    effect.name = "30053";
                    Vector3 localScale = effect.transform.localScale;
                    effect.transform.parent = parent.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = localScale;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                }
            }, null, true, true, false, false, true);
        }

        /// <summary>
        /// Unlocks every diamond hole up to and including the clicked one in a single request. For
        /// example, with 4 common holes, 1 diamond hole owned and a click on hole "2": idEnd = 7,
        /// idStart = 5, so 2 holes are unlocked, costing unlock rows 6 and 7.
        /// </summary>
        private void onDiamUnLockHole(GameObject go)
        {
            List<PCustomDataType.PZifuPos> posList = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
            int diamHoleCount = 0;
            foreach (PCustomDataType.PZifuPos pos in posList)
            {
                if (pos.type == 2)
                {
                    diamHoleCount++;
                }
            }
            // go.name is the diamond index that updateGrid assigned to this container.
            int idEnd = Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + int.Parse(go.name) + 1;
            int idStart = Singleton<ZiFuMode>.Instance.ZiFuCommonHoleCount + diamHoleCount;
            int unlockNum = idEnd - idStart;
            // Clicking a diamond hole that is already covered gives a count of zero or less, so no
            // prompt is shown.
            if (unlockNum <= 0)
            {
                return;
            }
            int cost = 0;
            for (int i = idStart + 1; i <= idEnd; i++)
            {
                cost += BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>((uint)i).value;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ZiFuView_1400"), cost, unlockNum), "OK_CANCEL", delegate ()
            {
                // Only the number of holes is sent, cast to a byte; the cost is shown to the
                // player but not sent.
                Singleton<ZiFuControl>.Instance.SendUnLockHole((byte)unlockNum);
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// State 0 opens the team setup with mode 1 only if refines remain, and otherwise shows a
        /// message. State 1 opens the team setup with mode 0. State 2 only shows a message.
        /// </summary>
        private void onBtnStartClick(GameObject go)
        {
            ZifuInfoMsg_123_1 info = Singleton<ZiFuMode>.Instance.zifuInfo;
            if (info.state == 0)
            {
                if (Singleton<ZiFuMode>.Instance.zifuInfo.refineMax - Singleton<ZiFuMode>.Instance.zifuInfo.refineNum <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ZiFuView_1600"), MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<ZiFuTeamSetView>.Instance.OpenView(ZiFuLogType.defense, 1);
            }
            else if (info.state == 1)
            {
                Singleton<ZiFuTeamSetView>.Instance.OpenView(ZiFuLogType.defense, 0);
            }
            else if (info.state == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("ZiFuView_3000"), MessageManager.ShowType.NORMAL);
            }
        }

        void choiceTrumpBack()
        {
            List<PCustomDataType.PTrumpSet> list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);
        }

        void choiceTrumpBack2()
        {
        }

        /// <summary>
        /// State 0 refreshes the rewards. If any hole's first goods id is in the prompt list of
        /// unlock row 1, the player is asked to confirm first. State 1 asks to confirm finishing
        /// early at the growth row's cost. State 2 claims the reward with no prompt.
        /// </summary>
        private void onBtnRefreshClick(GameObject go)
        {
            ZifuInfoMsg_123_1 info = Singleton<ZiFuMode>.Instance.zifuInfo;
            if (info.state == 0)
            {
                List<PCustomDataType.PZifuPos> posList = Singleton<ZiFuMode>.Instance.zifuInfo.posList;
                SysZifuUnlockVo unlockVo = BaseDataMgr.instance.GetDataById<SysZifuUnlockVo>(1);
                int[] promptIds = StringUtils.GetStringToInt(unlockVo.prompt);
                List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();
                foreach (PCustomDataType.PZifuPos pos in posList)
                {
                    // A position counts only when it has goods and its first goods id appears in
                    // the prompt ids.
                    if (pos.data.Count > 0 && System.Array.IndexOf<int>(promptIds, (int)pos.data[0].id) != -1)
                    {
                        list.Add(pos.data[0]);
                    }
                }
                if (list.Count > 0)
                {
                    string goodsName = string.Empty;
                    // Starting at -10, the first goods whose color is above -10 is taken. After
                    // that, only a strictly higher color replaces it, so on a tie the earlier
                    // position wins.
                    int maxColor = -10;
                    uint count = 0u;
                    foreach (PCustomDataType.PGoodsSimple goods in list)
                    {
                        // Equipment and plain items come from different tables; both give a color
                        // and a name for the prompt.
                        if (GoodsConst.IsEquip(goods.id))
                        {
                            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.id);
                            if (maxColor < equipVo.color)
                            {
                                maxColor = equipVo.color;
                                goodsName = equipVo.name;
                                count = goods.count;
                            }
                        }
                        else
                        {
                            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.id);
                            if (maxColor < itemVo.color)
                            {
                                maxColor = itemVo.color;
                                goodsName = itemVo.name;
                                count = goods.count;
                            }
                        }
                    }
                    // The prompt names the best goods found, colored by its color value, together
                    // with its count.
                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ZiFuView_3100"), ColorUtils.GetEquipColor(maxColor, goodsName + "X" + count)), "OK_CANCEL", delegate ()
                    {
                        Singleton<ZiFuControl>.Instance.SendRefreshAward();
                    }, NGUIText.Alignment.Automatic);
                }
                else
                {
                    Singleton<ZiFuControl>.Instance.SendRefreshAward();
                }
            }
            else if (info.state == 1)
            {
                int cost = BaseDataMgr.instance.GetDataById<SysZifuGrowUpVo>((uint)info.lvl).cost;
                // The cost is wrapped in NGUI color markup before it is put into the prompt.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ZiFuView_1500"), string.Format("[2251FF]{0}[-]", cost)), "OK_CANCEL", delegate ()
                {
                    Singleton<ZiFuControl>.Instance.SendFinishRefine();
                }, NGUIText.Alignment.Automatic);
            }
            else if (info.state == 2)
            {
                Singleton<ZiFuControl>.Instance.SendGetReward();
            }
        }

        private void onBtnRecordClick(GameObject go)
        {
            Singleton<ZiFuLogView>.Instance.OpenView();
        }

        private void onBtnRobClick(GameObject go)
        {
            Singleton<ZiFuAttackView>.Instance.OpenView();
        }

        private void onBuyNum(GameObject go)
        {
            // The first diamond price from this price row is placed in the purchase prompt; the
            // request is sent only if the player presses OK.
            uint[] diam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4707u).diam;
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ZiFuView_2800") + diam[0] + LanguageManager.GetWord("ZiFuView_2900"), "OK_CANCEL", delegate ()
            {
                Singleton<ZiFuControl>.Instance.BuyAttackNum();
            }, NGUIText.Alignment.Automatic);
        }
    }
}
