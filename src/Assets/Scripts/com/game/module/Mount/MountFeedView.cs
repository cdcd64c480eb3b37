/*
 * Lets the player choose goods from the bag whose item data gives feed experience, shows the mount
 * level and experience they would give, and passes the chosen goods and counts to
 * MountControl.request66_4. OpenView(id) stores the mount, then opening gathers the feedable goods
 * and hides MountView until close. Each tab toggle filters those goods by color and lays them out
 * in reusable slots. Clicking a slot, the select-all button, or holding a slot's jian button edits
 * listFeeds and currentExpSum, and each edit is followed by mabeGetExpAndLvl, which stores the
 * predicted level in upLvl for the feed check. A data update with code 13 rebuilds goods and slots
 * and clears the selection.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.Mount
{
    /// <summary>
    /// 坐骑培养
    /// </summary>
    public class MountFeedView : BaseView<MountFeedView>
    {
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject item;
        private GameObject gou_num;
        private Button btn_selected;
        private Button btn_feed;
        private Button btn_tenNum;
        private UILabel lbl_mountLvl;
        private UILabel lbl_exp;
        private UILabel lbl_btnSelected;
        private UISlider exp_slider;

        /// <summary>
        /// Each entry pairs a goods id with the count chosen to feed, and it is the source of both
        /// the preview and the request list.
        /// </summary>
        private List<FeedSelectedVo> listFeeds = new List<FeedSelectedVo>();//已选中
        /// <summary>
        /// Filled on open by getFeedList and refilled and sorted by updateListCanFeeds after a data
        /// update.
        /// </summary>
        private List<PGoods> listCanFeeds = new List<PGoods>();//背包中所有可以喂养的物品
        /// <summary>
        /// Subset of listCanFeeds for the current tab, and it is indexed by slot position, because
        /// each FeedCurrentVo is built with a running index from zero.
        /// </summary>
        private List<FeedCurrentVo> listCurrentCanFeed = new List<FeedCurrentVo>();//添加当前选项卡可喂养物品
        /// <summary>
        /// Number of visible slots for the current tab, rounded up to whole grid rows with at least
        /// four rows; slots past it are hidden.
        /// </summary>
        private int count = 24;
        /// <summary>
        /// Slots are only added, never removed, on tab changes, so a tab with fewer goods reuses
        /// the first slots and hides the rest.
        /// </summary>
        private List<ItemContainer> icList = new List<ItemContainer>();
        private uint MountId;//当前坐骑id
        /// <summary>
        /// Tab color filter parsed from the toggle name; 0 matches every color.
        /// </summary>
        private byte selectedType = 0;
        /// <summary>
        /// Level the mount would reach with the current selection, set by mabeGetExpAndLvl and
        /// checked against the player level before feeding.
        /// </summary>
        private uint upLvl;

        const uint MountExpItemId1 = 100067;
        const uint MountExpItemId2 = 100068;
        const uint MountExpItemId3 = 100069;

        private bool isSelected;
        /// <summary>
        /// Running experience of the selection, kept beside listFeeds so getSelectedList can cap a
        /// new pick against getNeedExp without summing the list again.
        /// </summary>
        private uint currentExpSum;
        private bool isPress;
        /// <summary>
        /// Stack count of the slot whose jian button is held, or -1 while none has been pressed.
        /// </summary>
        private int autoNum = -1;
        private ItemContainer autoIc;

        public override string url
        {
            get
            {
                return "UI/Mount/MountFeedView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        #region 初始化

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };
            scrollView = FindInChild<UIScrollView>("main/ScrollView");
            grid = FindInChild<UIGrid>("main/ScrollView/Grid");
            item = FindChild("main/ScrollView/Grid/item");
            // The template gets its ItemContainer before being hidden, so every slot cloned from
            // it in showItemInfo already carries one.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            item.SetActive(false);
            // A window opened again is a new layout: the slots of the one destroyed go.
            icList.Clear();
            gou_num = FindChild("main/bottom/gou");
            // Toggle names become the color filter: tab 0 is named "0" and the others i+1, so the
            // names run 0, 2, 3, 4, 5 and selectedType never takes the value 1.
            for (int i = 0; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("tab/ckb" + i);
                toggle.onStateChange += showItemInfo;
                toggle.name = i == 0 ? "0" : (i + 1) + "";
            }
            btn_selected = FindInChild<Button>("main/bottom/btn_selected");
            btn_selected.onClick = btn_selectedOnclick;
            lbl_btnSelected = FindInChild<UILabel>("main/bottom/btn_selected/label");
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_100");
            btn_feed = FindInChild<Button>("main/bottom/btn_feed");
            btn_feed.onClick = btn_feedOnClick;
            btn_tenNum = FindInChild<Button>("main/bottom/kuan");
            btn_tenNum.onClick = btn_tenNumClick;
            FindInChild<UILabel>("main/bottom/lbl_num").text = LanguageManager.GetWord("MountFeedView_200");
            lbl_mountLvl = FindInChild<UILabel>("main/top/lbl_lvl");
            exp_slider = FindInChild<UISlider>("main/top/slider");
            lbl_exp = FindInChild<UILabel>("main/top/slider/hh");
            // The mall is opened only after this view closes, so the close hooks show MountView
            // again first.
            FindInChild<Button>("main/bottom/btn_buy").onClick = go =>
            {
                CloseView();
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, 5, null);
            };
        }

        protected override void HandleAfterOpenView()
        {
            // MountView is hidden while this view is open and shown again in
            // HandleBeforeCloseView, but only when it is open and its object still exists.
            if (Singleton<MountView>.Instance.IsOpened && Singleton<MountView>.Instance.gameObject != null)
            {
                Singleton<MountView>.Instance.gameObject.SetActive(false);
            }
            // The view is kept from one opening to the next (only its layout is destroyed), so the
            // goods gathered at the last opening go first.
            listCanFeeds.Clear();
            getFeedList();
            // MountId must already be set by OpenView(uint) before the base open runs, because it
            // selects the PMount whose level and experience are shown.
            PMount pm = Singleton<MountMode>.Instance.getPMount(MountId);
            updateMountInfo(pm.lvl, pm.exp);
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the selection so that reopening does not carry over listFeeds or
            // currentExpSum.
            resetData();
            if (Singleton<MountView>.Instance.IsOpened && Singleton<MountView>.Instance.gameObject != null)
            {
                Singleton<MountView>.Instance.gameObject.SetActive(true);
            }
        }

        public void OpenView(uint id)
        {
            // Stored before calling the base OpenView, because HandleAfterOpenView reads it.
            MountId = id;
            OpenView();
        }
        #endregion

        #region 注册事件
        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // The order matters: the goods list is rebuilt and sorted first, the header is
            // refreshed from MountMode, the slots are redrawn from the new list, and then the
            // selection is dropped because its counts may no longer match the bag.
            if (code == 13)
            {
                updateListCanFeeds();
                updateMountInfo();
                updateGoodsList();
                resetData();
            }
        }

        void btn_tenNumClick(GameObject go)
        {
        }

        /// <summary>
        /// 喂养
        /// </summary>
        /// <param name="go"></param>
        void btn_feedOnClick(GameObject go)
        {
            // Feeding needs at least one selected entry.
            if (listFeeds.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_300"));
                return;
            }
            // upLvl is the level predicted from the current selection, so a selection that would
            // raise the mount above the player level is refused before any request.
            if (upLvl > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_400"));
                return;
            }
            Singleton<MountControl>.Instance.request66_4(MountId, getListPkeyValue());

        }
        /// <summary>
        /// 全部选中按钮
        /// </summary>
        /// <param name="go"></param>
        void btn_selectedOnclick(GameObject go)
        {
            // Nothing happens when the tab has no goods or the mount level already reaches the
            // player level; in that second case checkMountIsNotCanUp shows its message.
            int count = listCurrentCanFeed.Count;
            if (count < 1 || checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))//没有可喂养 坐骑等级不能升级
            {
                return;
            }
            int perRow = 7;//每行7个
            if (!isSelected)
            {
                // Selecting starts from an empty selection, and then the first perRow slots are
                // picked through getSelectedList, which caps each stack against the experience
                // still needed.
                resetData();
                for (int i = 0; i < perRow; i++)
                {
                    if (count > i)
                    {
                        // Slot names are zero-padded positions, so parsing the name gives the
                        // index into listCurrentCanFeed.
                        int FeedsIndex = int.Parse(icList[i].gameObject.name);
                        uint selectedNum = getSelectedList(FeedsIndex, true);
                        // A pick that getSelectedList capped to zero items is left unticked.
                        bool isSel = selectedNum == 0 ? false : true;
                        icList[i].FindInChild<UILabel>("num").text = (isSel ? selectedNum : 0) + "/" + listCurrentCanFeed[FeedsIndex].pGoods.count;
                        showItemSelectedActive(icList[i].gameObject, isSel);
                    }
                    else
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                    }
                }
                isSelected = true;
                lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_500");
            }
            else
            {
                // Deselecting clears the marks and resets the labels of every slot that holds
                // goods, stopping at the first empty position, and then drops the selection.
                for (int i = 0; i < (count > perRow ? count : perRow); i++)
                {
                    if (count > i)
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                        icList[i].FindInChild<UILabel>("num").text = 0 + "/" + listCurrentCanFeed[i].pGoods.count;
                    }
                    else
                    {
                        break;
                    }
                }
                resetData();
            }
            // Runs in both branches so the header shows the new prediction or falls back to the
            // current level and experience.
            mabeGetExpAndLvl(getListPkeyValue());
        }

        private void showItemSelectedActive(GameObject obj, bool isActive)
        {
            NGUITools.FindChild(obj, "yes").SetActive(isActive);
            NGUITools.FindChild(obj, "jian").SetActive(isActive);
        }

        /// <summary>
        /// 物品按钮
        /// </summary>
        /// <param name="go"></param>
        void btn_ItemClick(GameObject go)
        {
            // Once the mount level reaches the player level, no slot can be toggled and a message
            // is shown instead.
            if (checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))
            {
                return;
            }
            //增加或删除数据
            icOld = null;
            GameObject tick = NGUITools.FindChild(go, "yes");
            bool isOk = tick.activeSelf;
            int index = int.Parse(go.name);
            // The tick decides the direction: an active tick removes the entry, and an inactive
            // one adds it, capped by the remaining experience.
            uint selectedNum = getSelectedList(index, !isOk);
            if (isOk)//取消勾选
            {
                NGUITools.FindChild(go, "jian").SetActive(!isOk);
                tick.SetActive(!isOk);
            }
            else
            {
                // A result of 0 means the cap left room for no item, so the slot stays unticked.
                isOk = selectedNum == 0;
                NGUITools.FindChild(go, "jian").SetActive(!isOk);
                tick.SetActive(!isOk);
                if (isOk)
                {
                    // Passing the player's own level makes the check true, so this line only shows
                    // the message telling that nothing more can be fed.
                    checkMountIsNotCanUp(System.Convert.ToUInt32(MeVo.instance.Level));
                }
            }
            // Shows the selected count over the stack count, or 0 when the slot ended up
            // unselected.
            NGUITools.FindInChild<UILabel>(go, "num").text = (isOk ? 0 : selectedNum) + "/" + listCurrentCanFeed[index].pGoods.count;
            mabeGetExpAndLvl(getListPkeyValue());
        }

        /// <summary>
        /// 勾选时操作的函数
        /// </summary>
        uint getSelectedList(int index, bool isOk)
        {
            // When adding, the result is the number of items taken; by default it is the whole
            // stack.
            uint result = 0;
            PGoods pg = listCurrentCanFeed[index].pGoods;
            PKeyValue pk = new PKeyValue();
            pk.key = pg.goodsId;
            pk.val = pg.count;
            result = pk.val;
            FeedSelectedVo vo = new FeedSelectedVo(index, pk);
            SysItemVo sv = BaseDataMgr.instance.getGoodsVo(pk.key);
            if (isOk)
            {
                // A new pick is capped so that currentExpSum never goes past getNeedExp. If the
                // whole stack would overshoot, items are counted one at a time until the next one
                // would overshoot. For example, with feed_exp 50, a stack of 10, currentExpSum 0
                // and needExp 120, the counting keeps 2 items, adds 100 to currentExpSum, and
                // returns 2.
                if (!listIsContains(vo))
                {
                    uint exp1 = System.Convert.ToUInt32(sv.feed_exp) * pk.val;
                    int needExp = getNeedExp();
                    if (needExp < currentExpSum + exp1)
                    {
                        exp1 = 0;
                        result = 0;
                        for (uint i = 1; i < pk.val; i++)
                        {
                            exp1 += System.Convert.ToUInt32(sv.feed_exp);
                            if (needExp < currentExpSum + exp1)
                            {
                                exp1 -= System.Convert.ToUInt32(sv.feed_exp);
                                break;
                            }
                            result = i;
                        }
                        pk.val = result;
                    }
                    currentExpSum += exp1;
                    // A capped pick of zero items is not recorded, which callers read as not
                    // selected.
                    if (result != 0)
                    {
                        listFeeds.Add(vo);
                    }
                }
                else
                {
                    // An entry that already exists gets its count set to the full stack, and that
                    // stack's experience is added to the running sum.
                    for (int i = 0; i < listFeeds.Count; i++)
                    {
                        if (listFeeds[i].key == (int)pk.key)
                        {

                            uint exp1 = System.Convert.ToUInt32(sv.feed_exp) * pk.val;
                            currentExpSum += exp1;
                            listFeeds[i].PKeyValue.val = pk.val;
                            break;
                        }
                    }

                }
            }
            else if (listIsContains(vo))
            {
                // Removal takes the entry's experience out of the running sum; if there is nothing
                // to subtract, the sum is set to 0.
                for (int i = 0; i < listFeeds.Count; i++)
                {
                    if (listFeeds[i].key == index)
                    {
                        int exp1 = sv.feed_exp * (int)listFeeds[i].PKeyValue.val;
                        if (exp1 > 0 && currentExpSum > 0)
                        {
                            currentExpSum -= System.Convert.ToUInt32(exp1);
                        }
                        else
                        {
                            currentExpSum = 0;
                        }
                        result = System.Convert.ToUInt32(i) + 1;
                        listFeeds.Remove(listFeeds[i]);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Entries match on key alone, so each key can appear at most once through this check.
        /// </summary>
        private bool listIsContains(FeedSelectedVo feed)
        {
            foreach (FeedSelectedVo vo in listFeeds)
            {
                if (vo.key == feed.key)
                {
                    return true;
                }
            }
            return false;
        }

        private void showItemInfo(bool state)
        {
            // onStateChange also fires for the toggle being switched off, so only the newly active
            // tab rebuilds the view.
            if (state)
            {
                // Changing tabs drops the selection, and the preview then falls back to the
                // current mount level and experience.
                resetData();
                mabeGetExpAndLvl(getListPkeyValue());
                // UIToggle.current is the toggle that raised this event, and its name was set in
                // Init to its color filter.
                selectedType = byte.Parse(UIToggle.current.name);
                listCurrentCanFeed = getListFeedsToColor(selectedType);
                count = listCurrentCanFeed.Count;//喂养界面显示物品个数
                // Rounds up to whole rows. For example, with maxPerLine 7 and 10 goods, 10 % 7 = 3
                // adds 4 for 14 slots, and the four-row minimum then raises it to 28.
                if (count % grid.maxPerLine != 0)
                {
                    count += grid.maxPerLine - count % grid.maxPerLine;
                }
                if (count < grid.maxPerLine * 4)
                {
                    count = grid.maxPerLine * 4;
                }
                while (icList.Count < count)
                {
                    GameObject slot = NGUITools.AddChild(grid.gameObject, item);
                    // The zero-padded position name is what the click, select-all and jian
                    // handlers parse back into an index.
                    slot.name = string.Format("{0:D4}", icList.Count);
                    slot.transform.localScale = new Vector3(0.82f, 0.82f, 1);
                    ItemContainer box = slot.GetComponent<ItemContainer>();
                    box.setTipsActive(false);
                    icList.Add(box);
                }
                updateGoodsList();
            }
        }

        /// <summary>
        /// 更新选中状态
        /// </summary>
        private void updateGoodsList()
        {
            // The list is rebuilt here as well, because after a data update listCanFeeds has
            // changed even though the tab has not.
            listCurrentCanFeed = getListFeedsToColor(selectedType);
            // Every slot is first cleared of tick, jian and count background. It is then hidden
            // past count, shown as an empty icon with no click past the last goods, or filled with
            // its goods, a 0/stack label, a click handler and a jian press handler.
            for (int index = 0, len = icList.Count; index < len; index++)
            {
                ItemContainer ic = icList[index];
                GameObject OkObj = NGUITools.FindChild(ic.gameObject, "yes");
                OkObj.SetActive(false);
                Button btn_remove = ic.FindInChild<Button>("jian");
                btn_remove.SetActive(false);
                GameObject num_bg = NGUITools.FindChild(icList[index].gameObject, "numBg");
                num_bg.SetActive(false);
                if (index >= count)
                {
                    ic.SetActive(false);
                }
                else if (index >= listCurrentCanFeed.Count)
                {
                    ic.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
                    ic.buttonType = Button.ButtonType.None;
                    ic.setItemCount(0, true, false);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                }
                else
                {
                    PGoods pg = listCurrentCanFeed[index].pGoods;
                    ic.SetActive(true);
                    num_bg.SetActive(true);
                    ic.setGoods(pg.goodsId, 0, true);
                    ic.setItemCount(pg.count, true, false);
                    ic.FindInChild<UILabel>("num").text = 0 + "/" + pg.count;
                    ic.updateGoodsSprite(true);
                    ic.buttonType = Button.ButtonType.Normal;
                    ic.onClick = btn_ItemClick;
                    btn_remove.onPress = JianOnPress;
                }
            }
            scrollView.ResetPosition();
            grid.Reposition();
        }
        #endregion


        #region 功能函数

        /// <summary>
        /// Runs once per opening after listCanFeeds has been cleared; the sorted rebuild is in
        /// updateListCanFeeds.
        /// </summary>
        private void getFeedList()
        {
            Dictionary<uint, PGoods> allGoods = Singleton<GoodsMode>.Instance.AllDic;
            foreach (PGoods goods in allGoods.Values)
            {
                if (goodsIsFeed(goods))
                {
                    listCanFeeds.Add(goods);
                }
            }
        }

        /// <summary>
        /// Goods count as feedable only when their item data exists and gives positive feed
        /// experience.
        /// </summary>
        private bool goodsIsFeed(PGoods goods)
        {
            SysItemVo sv = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
            if (sv != null && sv.feed_exp > 0)
            {
                return true;
            }
            return false;
        }

        private List<FeedCurrentVo> getListFeedsToColor(byte color)
        {
            List<FeedCurrentVo> list = new List<FeedCurrentVo>();
            int index = 0;
            for (int i = 0; i < listCanFeeds.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(listCanFeeds[i].goodsId);
                // Color 0 is the all-goods tab; the index counts only matching goods, so it lines
                // up with slot positions.
                if (color == 0 || vo.color == color)
                {
                    FeedCurrentVo currentVo = new FeedCurrentVo(index, listCanFeeds[i]);
                    list.Add(currentVo);
                    index++;
                }
            }
            return list;
        }

        /// <summary>
        /// Sorts in ascending order of a key: color, plus 10 unless the goods id is one of the
        /// three mount experience items. For example, an experience item of color 3 scores 3 and
        /// another item of color 1 scores 11, so the experience item comes first.
        /// </summary>
        int SortFunc(PGoods a, PGoods b)
        {
            SysItemVo va = BaseDataMgr.instance.getGoodsVo(a.goodsId);
            SysItemVo vb = BaseDataMgr.instance.getGoodsVo(b.goodsId);
            return (IsMountExpItem(a.goodsId) ? 0 : 10) + va.color - ((IsMountExpItem(b.goodsId) ? 0 : 10) + vb.color);
        }

        bool IsMountExpItem(uint goodsId)
        {
            return goodsId == MountExpItemId1 || goodsId == MountExpItemId2 || goodsId == MountExpItemId3;
        }

        private void updateListCanFeeds()
        {
            listCanFeeds.Clear();
            Dictionary<uint, PGoods> allGoods = Singleton<GoodsMode>.Instance.AllDic;
            foreach (PGoods goods in allGoods.Values)
            {
                if (goodsIsFeed(goods))
                {
                    listCanFeeds.Add(goods);
                }
            }
            listCanFeeds.Sort(SortFunc);
        }

        //更新坐骑经验/等级信息
        private void updateMountInfo()
        {
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            uint exp = Singleton<MountMode>.Instance.MountExp;
            updateMountInfo(lvl, exp);
        }
        //更新坐骑经验/等级信息
        private void updateMountInfo(uint lvl, uint exp)
        {
            // Without a growth row for the level, the slider is drawn full and the label shows
            // only the experience.
            lbl_mountLvl.text = "Lv." + lvl;
            SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
            if (sm != null)
            {
                exp_slider.value = exp / float.Parse(sm.exp.ToString());
                lbl_exp.text = exp + "/" + sm.exp;
            }
            else
            {
                exp_slider.value = 1;
                lbl_exp.text = exp + "";
            }
        }

        /// <summary>
        /// 勾选时可以获取经验量和即将升级到的等级
        /// </summary>
        private void mabeGetExpAndLvl(List<PKeyValue> list)
        {
            // Sums feed_exp times the chosen count over the selection; with an empty list the sum
            // is 0 and the header shows the current level and experience.
            uint expSum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(list[i].key);
                expSum += System.Convert.ToUInt32(vo.feed_exp) * list[i].val;
            }
            uint lvl, exp;
            getLvlAndExp(expSum, out lvl, out exp);
            updateMountInfo(lvl, exp);
            upLvl = lvl;
        }

        /// <summary>
        /// 已选物品总经验计算等级和剩余经验
        /// </summary>
        /// <param name="expSum"></param>
        /// <param name="outLvl"></param>
        /// <param name="outExp"></param>
        private void getLvlAndExp(uint expSum, out uint outLvl, out uint outExp)
        {
            // Starts from the mount's real level and experience, not the previewed ones. While the
            // total is strictly greater than the row's exp, the level is raised and the remainder
            // carried over. For example, at level 5 with 80 experience, rows of 100 and 200 for
            // levels 5 and 6, and 250 gained, it reaches level 6 with 230 and then level 7 with
            // 30. The loop also stops when a level has no growth row.
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            uint exp = Singleton<MountMode>.Instance.MountExp;
            bool isOk = false;
            do
            {
                SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
                if (sm == null)
                {
                    break;
                }
                if (exp + expSum > sm.exp)
                {
                    lvl += 1;
                    exp = exp + expSum - System.Convert.ToUInt32(sm.exp);
                    isOk = true;
                    expSum = 0;
                }
                else
                {
                    exp += expSum;
                    isOk = false;
                }
            } while (isOk);
            outLvl = lvl;
            outExp = exp;
        }
        /// <summary>
        /// 坐骑满级还需要的经验
        /// </summary>
        /// <returns></returns>
        private int getNeedExp()
        {
            uint mountLvl = Singleton<MountMode>.Instance.MountLvl;
            int exp = System.Convert.ToInt32(Singleton<MountMode>.Instance.MountExp);
            int sum = 0;
            int count = 0;
            while (mountLvl <= MeVo.instance.Level)
            {
                SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(mountLvl);
                if (sm == null)
                {
                    break;
                }
                sum += sm.exp;
                mountLvl += 1;
                count += 1;
            }
            return sum - exp;
        }

        void JianOnPress(GameObject go, bool press)
        {
            int index = -1;
            // The jian button sits inside a slot whose zero-padded name gives the index.
            index = int.Parse(go.GetComponentInParent<ItemContainer>().name);
            // Releasing only clears isPress, and changeItemNum then stops scheduling further
            // steps.
            isPress = press;
            if (press)
            {
                PGoods pg = listCurrentCanFeed[index].pGoods;
                autoIc = icList[index];
                autoNum = pg.count;
                // The first decrement comes after 0.3 seconds of holding, and changeItemNum
                // repeats it every 0.2 seconds while the button is still held.
                vp_Timer.In(0.3f, autoChangeNum);
            }
        }

        void autoChangeNum()
        {
            if (autoNum != -1)
            {
                changeItemNum(autoIc, autoNum);
            }
            // Refreshes the preview after each step, even when no slot has been pressed.
            mabeGetExpAndLvl(getListPkeyValue());
        }
        int jianNum = 0;
        ItemContainer icOld;

        void changeItemNum(ItemContainer ic, int num)
        {
            // Slots that are not selected are ignored.
            int index = getListFeedsIndex(int.Parse(ic.name));
            if (index == -1)
            {
                return;
            }
            SysItemVo sv = BaseDataMgr.instance.getGoodsVo(listFeeds[index].PKeyValue.key);
            // The working count is taken from listFeeds only when a different slot than last time
            // is pressed; otherwise the count kept in jianNum continues.
            if (ic != icOld)
            {
                jianNum = (int)listFeeds[index].PKeyValue.val;
            }
            // Each step removes one item. When one would be left, the entry is dropped instead,
            // its marks are cleared and the repeat stops.
            if (jianNum > 1)
            {
                jianNum--;
                ic.FindInChild<UILabel>("num").text = jianNum + "/" + num;
                listFeeds[index].PKeyValue.val = System.Convert.ToUInt32(jianNum);
            }
            else
            {
                isPress = false;
                if (listIsContains(listFeeds[index]))
                    listFeeds.Remove(listFeeds[index]);
                ic.FindInChild<Button>("jian").SetHighLightState(isPress);
                showItemSelectedActive(icList[int.Parse(ic.name)].gameObject, false);
                ic.FindInChild<UILabel>("num").text = 0 + "/" + num;
            }
            // One item's experience leaves the running sum on every step, matching the one item
            // removed.
            currentExpSum -= System.Convert.ToUInt32(sv.feed_exp);
            // Pending steps are cancelled first, so holding never queues more than one next step.
            vp_Timer.CancelAll("autoChangeNum");
            icOld = ic;
            if (isPress)
            {
                vp_Timer.In(.2f, autoChangeNum);
            }
        }

        private int getListFeedsIndex(int index)
        {
            for (int i = 0; i < listFeeds.Count; i++)
            {
                if (index == listFeeds[i].key)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 清空选中物品
        /// </summary>
        private void resetData()
        {
            // Only the selection state is cleared here; slot marks and labels are left for the
            // caller to redraw.
            icOld = null;
            isSelected = false;
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_600");
            listFeeds.Clear();
            currentExpSum = 0;
        }

        private bool checkMountIsNotCanUp(uint mountLvl)
        {
            // The mount cannot rise past the player level, so at or above it nothing more is fed
            // and a message is shown.
            if (mountLvl >= MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_700"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到需要发给服务器的数组数据
        /// </summary>
        /// <returns></returns>
        private List<PKeyValue> getListPkeyValue()
        {
            // The list holds each selected entry's goods id and count, and it is used both for the
            // request and for the preview sum.
            List<PKeyValue> list= new List<PKeyValue>();
            foreach (FeedSelectedVo vo in listFeeds)
            {
                list.Add(vo.PKeyValue);
            }
            return list;
        }
        #endregion
    }
}
