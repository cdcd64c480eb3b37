/*
 * Drives a screen of up to four star targets, a three-slot ranking row and a parts bag. The view
 * asks for data when opened, then redraws only in response to change codes from PowerStarMode and
 * PowerMode. PowerStarWorldItem wraps each target slot; its click checks bag space, the ranking
 * order and remaining hits before sending a hit through PowerStarControl. Both classes read the
 * shared PowerStarMode.info message, and each handler that reads it returns early or shows nothing
 * until that message has arrived.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using Com.Game.Module.CommonNewItemsAlert; 
using com.game.Public.Rules;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.PrimordialSpirit;
using Assets.Scripts.com.game.module.Power;

namespace com.game.module.PowerStar {
    /// <summary>
    /// Panel whose widgets are bound once in Init and then redrawn piecemeal by DataUpdated; every
    /// handler reads the current PowerStarMode.info rather than keeping its own copy.
    /// </summary>
    public class PowerStarView : BaseView<PowerStarView> {

        Vector2 ramdonRect = new Vector2(400, -120);
        UILabel lab_freeNum;// 免费刷新次数
        UILabel lab_starMapNum;// 星图数量
        Button btn_addStarMap;// 增加星图按钮
        Button btn_refresh;// 刷新按钮
        UISprite xh_icon;// 消耗类型图标
        UILabel xh_val;// 消耗数量
        List<GameObject> worldIconList = new List<GameObject>();// 榜单位置的Icon列表
        public Button specialReward;// 天赋技能7星奖励按钮
        UIGrid bag;// 星力零件包的容器
        GameObject bagItemTemp;// 星力零件临时存放处

        List<PowerStarWorldItem> posList = new List<PowerStarWorldItem>();// 世界位置的item的列表
        /// <summary>
        /// True until the first UpdatePosList call, so the first layout snaps slots into place and
        /// later ones animate.
        /// </summary>
        bool isFirst = true;
        List<ItemContainer> bagItemList = new List<ItemContainer>();// 零件包物品列表

        public override string url { get { return "UI/PowerStar/PowerStar.assetbundle"; } }
        public override int  panelID { get {return 0; } }
        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool IsShowMoney { get { return true; } }

        public override void CloseView() {
            base.CloseView();
        }

        /// <summary>
        /// The loops build exactly three ranking icons and four target slots, and UpdateOrder and
        /// UpdatePosList index those lists directly, so the prefab must contain children icon1 to
        /// icon3 and item1 to item4.
        /// </summary>
        protected override void Init() {
            // 打开规则
            FindInChild<Button>("rule").onPress = delegate (GameObject go, bool state) {
                // Wired to onPress, so this runs on both press and release, whatever the state
                // flag is.
                RulesView.instance.ShowWindow(panelID, null);
            };

            FindInChild<Button>("btn_close").onClick = delegate (GameObject e) {
                CloseView();
            };
            
            lab_freeNum = FindInChild<UILabel>("leftTop/lab_freeNum");
            lab_starMapNum = FindInChild<UILabel>("leftTop/lab_starMapNum");
            btn_addStarMap = FindInChild<Button>("btn_addStarMap");
            btn_addStarMap.onClick = OnAddStarMapClick;
            btn_refresh = FindInChild<Button>("btn_refresh");
            btn_refresh.onClick = OnRefreshMap;
            xh_val = FindInChild<UILabel>("xh_val");
            xh_icon = FindInChild<UISprite>("xh_icon");

            specialReward = FindInChild<Button>("specialReward");
            specialReward.onPress = OnShowSpeical;
            var bkg = NGUITools.FindInChild<UISprite>(specialReward.gameObject, "background");
            bkg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            bkg.spriteName = "610019";

            bag = FindInChild<UIGrid>("bagPanel/bag");
            bagItemTemp = FindChild("bagPanel/bag/item");
            // The template item stays inactive and is only cloned by OnBagUpdate, so it never
            // shows as a bag entry itself.
            bagItemTemp.SetActive(false);
            // 创建榜单位置的Icon
            for (int i = 1; i <= 3; i++) {
                GameObject go = FindChild("worldOrder/icon" + i);
                UISprite none = NGUITools.FindInChild<UISprite>(go.gameObject, "none");
                none.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                none.spriteName = "100000";
                UISprite star = NGUITools.FindInChild<UISprite>(go, "star");
                // Each ranking slot starts with its placeholder visible and its star hidden until
                // UpdateOrder fills it.
                NGUITools.SetActive(star, false);
                worldIconList.Add(go);
            }
            // 创建微动副本的item
            for (int i = 1; i <= 4; i++) {
                GameObject sGo = FindChild("worldPos/item" + i);
                PowerStarWorldItem tmp = new PowerStarWorldItem();
                tmp.buildView(sGo);
                // Slots stay hidden until UpdatePosList assigns data to them.
                tmp.Hide();
                posList.Add(tmp);
            }
        }

        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            // Only a request is sent here; widgets fill in once PowerStarMode raises its update
            // code.
            Singleton<PowerStarControl>.Instance.GetInfo();
        }

        public override void RegisterUpdateHandler() {
            // DataUpdated serves both modes and tells them apart by sender, so CancelUpdateHandler
            // must remove the same three subscriptions.
            Singleton<PowerStarMode>.Instance.dataUpdated += DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler() {
            Singleton<PowerStarMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// PowerStarMode codes pick how much to redraw: 1 redraws everything, 2 the targets,
        /// ranking and counters, 3 the targets and refresh price, 4 only the counters. From
        /// PowerMode only UPDATE_CODE_1 is handled, and it rebuilds the bag.
        /// </summary>
        public override void DataUpdated(object sender, int code) {
            if (sender == Singleton<PowerStarMode>.Instance) {
                switch (code) {
                    case 1: {
                            UpdateInfo();
                            break;
                        }
                    case 2: {
                            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
                            UpdatePosList(pMsg.showList);
                            UpdateOrder(pMsg.recoList, pMsg.recoIndex);
                            UpdateLeftTop();
                            break;
                        }
                    case 3: {
                            UpdatePosList(Singleton<PowerStarMode>.Instance.info.showList);
                            UpdateRefreshNum();
                            break;
                        }
                    case 4: {
                            UpdateLeftTop();
                            break;
                        }
                }
            } else if (sender == Singleton<PowerMode>.Instance) {

                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1) {
                    OnBagUpdate();
                }
            }
        }

        /// <summary>
        /// Each entry in the list is a pair of goods id and count, queued into the new-items alert,
        /// which is then closed off with addComplete.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param) {
            
            if(code == Singleton<PowerMode>.Instance.UPDATE_ADD_ITEM) {
                List<uint[]> list = param as List<uint[]>;
                foreach(uint[] info in list) {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(info[0], info[1], 0);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }
        // 更新信息
        private void UpdateInfo() {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            // 更新左边「免费刷新次数」、「星图数量」
            UpdateLeftTop();
            // 更新右边「消耗类型」、「消耗数量」
            UpdateRefreshNum();
            // 更新中间的「星员列表」
            UpdatePosList(pMsg.showList);
            // 更新上部分的「榜首」
            UpdateOrder(pMsg.recoList, pMsg.recoIndex);
            // 通知
            if (updateCallback != null) {
                updateCallback();
                updateCallback = null;
            }
        }
        // 更新左边「免费刷新次数」、「星图数量」
        private void UpdateLeftTop() {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            // remTimes is shown against a fixed total of 10.
            lab_freeNum.text = LanguageManager.GetWord("PowerStarView_200") + pMsg.remTimes + "/10";
            // Bag count of goods 100010 is what this screen shows as its star-map count.
            int starMapCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010, -1);
            lab_starMapNum.text = LanguageManager.GetWord("PowerStarView_300") + starMapCount;
        }
        // 更新右边「消耗类型」、「消耗数量」
        private void UpdateRefreshNum() {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            // The price table is indexed by how many refreshes have been made and clamped to its
            // last entry. With 5 prices and updateTimes 7, Math.Min(7, 4) gives 4, so the last
            // price is shown.
            int updateTimes = pMsg.updateTimes;
            uint[] cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4200).diam;
            updateTimes = Math.Min(updateTimes, cost.Length - 1);
            xh_val.text = cost[updateTimes].ToString();
        }
        // 更新中间的「星员列表」
        private void UpdatePosList(List<ushort> showList) {
            int index = showList.Count;
            while (--index > -1) {
                PowerStarWorldItem item = posList[index];
                SysPowerStarVo data = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(showList[index]);
                item.SetInfo(data);
                item.Show();
                Vector3 posInitial = item.view.transform.localPosition;
                // The slot keeps its x and gets a random integer y; Random.Range with int bounds
                // excludes the maximum, so y falls in -122 to -1.
                Vector3 pos = new Vector3(posInitial.x, UnityEngine.Random.Range(-122, 0), 0);
                if (isFirst) {
                    item.view.transform.localPosition = pos;
                } else {
                    // Later updates tween each slot to its new height over one second instead of
                    // jumping.
                    TweenPosition.Begin(item.view, 1.0f, pos, 0, global::UITweener.Method.EaseIn);
                }
            }
            isFirst = false;
        }
        // 更新上部分的「榜首」
        private void UpdateOrder(List<ushort> recoList, byte index) {
            for (int i = 0; i < 3; i++) {
                GameObject go = worldIconList[i];
                UISprite star = NGUITools.FindInChild<UISprite>(go, "star");
                UISprite none = NGUITools.FindInChild<UISprite>(go, "none");
                UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
                if (recoList.Count > i) {
                    NGUITools.SetActive(none, false);
                    NGUITools.SetActive(star, true);
                    SysPowerStarVo vo = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(recoList[i]);
                    star.spriteName = "Ball_" + vo.res;
                    name.text = vo.name;
                    NGUITools.SetSpriteGray(star, i > index - 1);
                } else {
                    NGUITools.SetActive(none, true);
                    NGUITools.SetActive(star, false);
                    // Empty slots show the placeholder and a label followed by the 1-based slot
                    // number.
                    name.text = LanguageManager.GetWord("PowerStarView_400") + (i + 1);
                }
            }
        }
        // 添加星图按钮
        private void OnAddStarMapClick(GameObject go) {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            // With no purchases left, a message is shown and no confirm dialog opens.
            if (pMsg.remBuyTimes <= 0) {
                MessageManager.Show(LanguageManager.GetWord("PowerStarView_500"));
                return;
            }
            uint[] cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4201).diam;
            // The price index grows as purchases are used up: remBuyTimes 4 reads cost[0] and
            // remBuyTimes 1 reads cost[3].
            string prompt = string.Format(LanguageManager.GetWord("PowerStarView_600"), cost[4 - pMsg.remBuyTimes], pMsg.remBuyTimes);
            ConfirmMgr.Instance.ShowOkCancelAlert(prompt, LanguageManager.GetWord("ConfirmView.Ok"), OnBuyStarMap);
        }
        // 确定购买一张星图
        private void OnBuyStarMap() {
            Singleton<PowerStarControl>.Instance.BuyStarMap();
        }
        // 刷新星图
        private void OnRefreshMap(GameObject go) {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            if (pMsg == null) {
                return;
            }
            // recoIndex picks the ranking entry that is current now. A confirm dialog appears only
            // if that entry is among the displayed targets; otherwise the refresh is sent at once.
            if (pMsg.recoList.Count > 0) {
                ushort bangId = pMsg.recoList[pMsg.recoIndex];
                // 刷新的时候会将归类列表的重置到接下的星员列表
                // 如果刷新的时候，之前已经接下来的星员列表中有归类列表中的，则给出提示
                if (pMsg.showList.IndexOf(bangId) != -1) {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarView_700"), LanguageManager.GetWord("ConfirmView.Ok"), ()=> {
                        Singleton<PowerStarControl>.Instance.Refresh();
                    });
                    return;
                }
            }
            Singleton<PowerStarControl>.Instance.Refresh();
        }
        // 更新零件包，当某个改变之后，会重新组织一次
        private void OnBagUpdate() {
            List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
            for (int index = bagList.Count; index < bagItemList.Count; index++) {
                bagItemList[index].SetActive(false);
            }
            for (int index = 0; index < bagList.Count; index++) {
                PCustomDataType.PPower itemInfo = bagList[index];
                ItemContainer container;
                if (bagItemList.Count > index) {
                    container = bagItemList[index];
                } else {
                    GameObject item = NGUITools.AddChild(bag.gameObject, bagItemTemp);
                    container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    bagItemList.Add(container);
                }
                container.SetActive(true);
                container.setGoods(itemInfo.powerId, 0, true);
                container.setItemCount(itemInfo.count, true);
                container.updateGoodsSprite(true);
                // Names pad one-digit indexes with a zero, giving "03" and "12", so names sort as
                // text in index order for indexes below 100.
                container.gameObject.name = (index < 10 ? "0" + index : index.ToString());
            }
            bag.Reposition();
        }
        // 显示7星奖励悬浮窗体
        private void OnShowSpeical(GameObject go, bool state) {
            // Press opens the tip for the first ranking entry at the button's position, and
            // release closes it. Nothing opens while info is missing or the ranking list is empty.
            if (state) {
                Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
                if (pMsg != null && pMsg.recoList.Count > 0) {
                    Singleton<PowerStarTips>.Instance.openViewByOrderID(pMsg.recoList[0], PopupRule.HOVER, go.transform.position.x, go.transform.position.y);
                }
            }
            else
                Singleton<PowerStarTips>.Instance.CloseView();
        }

        public override void Destroy() {
        }

        /// <summary>
        /// Returns the first target slot for a guide step, so Init must have run first.
        /// </summary>
        public UIWidgetContainer GetGuideItem() {
            return posList[0].view.GetComponent<UIWidgetContainer>();
        }
    }

    /// <summary>
    /// One target slot on the screen. SetInfo stores the row it shows, and OnClick, SendHit and
    /// OnTipsPress act on that row.
    /// </summary>
    public class PowerStarWorldItem : SimpleView {
        UILabel name;// 名字
        UILabel value;// 获取值
        UISprite icon;// 消耗类型图标
        UISprite bg;// 背景
        SysPowerStarVo vo;
        Button btn_help;

        protected override void Init() {
            name = FindInChild<UILabel>("name");
            value = FindInChild<UILabel>("value");
            icon = FindInChild<UISprite>("icon");
            bg = FindInChild<UISprite>("bg");
            btn_help = FindInChild<Button>("btn_help");

            btn_help.onPress = OnTipsPress;
            view.GetComponent<UIWidgetContainer>().onClick = OnClick;
        }

        /// <summary>
        /// cost is parsed into integers: the first value picks the icon, 1 for icon_bz_1 and any
        /// other value for icon_yb_1, and the second is the amount shown. A parsed [1, 50] shows
        /// icon_bz_1 and "50".
        /// </summary>
        public void SetInfo(SysPowerStarVo vo) {
            this.vo = vo;
            name.text = vo.name;
            int[] cost = StringUtils.GetStringToInt(vo.cost);
            if (cost[0] == 1) {
                icon.spriteName = "icon_bz_1";
            } else {
                icon.spriteName = "icon_yb_1";
            }
            bg.spriteName = "Ball_" + vo.res;
            value.text = cost[1].ToString();
        }
        // 开始微动
        private void OnClick(GameObject go) {
            if (this.vo == null) {
                return;
            }

            uint count = Singleton<PowerStarMode>.Instance.GetBagAllItemCount();
            if(count >= 150) {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("PowerStarWorldItem_100"), 
                    LanguageManager.GetWord("ConfirmView.Ok"), OnGoToPower);
            } else {
                Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
                if (pMsg == null) {
                    return;
                }
                if (pMsg.recoList.Count > 0) {
                    ushort bangId = pMsg.recoList[pMsg.recoIndex];
                    // 如果下一个星员有归类列表中的，并且当前的星员不是，则提示玩家该星员优先被击中，且击败后不影响本次微动。
                    if (pMsg.showList.IndexOf(bangId) != -1 && pMsg.recoList[pMsg.recoIndex] != this.vo.id) {
                        ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarWorldItem_200"), 
                        LanguageManager.GetWord("ConfirmView.Ok"), SendHit);
                        return;
                    }
                }
                SendHit();
            }
        }

        /// <summary>
        /// When free hits are used up, purchases remain and the bag has no star maps, a purchase
        /// offer is shown at the same price index as OnAddStarMapClick and no hit is sent. In every
        /// other case, including no purchases left, the hit request goes out.
        /// </summary>
        private void SendHit() {
            Proto.PowerStarInfoMsg_57_1 pMsg = Singleton<PowerStarMode>.Instance.info;
            if (pMsg.remTimes == 0 && pMsg.remBuyTimes > 0) {
                int starMapCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010, -1);
                if (starMapCount == 0) {
                    uint[] cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4201).diam;
                    string prompt = string.Format(LanguageManager.GetWord("PowerStarWorldItem_300"), cost[4 - pMsg.remBuyTimes], pMsg.remBuyTimes);
                    ConfirmMgr.Instance.ShowOkCancelAlert(prompt, LanguageManager.GetWord("ConfirmView.Ok"), Singleton<PowerStarControl>.Instance.BuyStarMap);
                    return;
                }
            }
            Singleton<PowerStarControl>.Instance.StarHit(this.vo.id);
        }
        // 跳转到「智动」的零件合成界面
        private void OnGoToPower() {
            Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
            Singleton<PowerStarView>.Instance.CloseView();
        }
        // 按住一个星球之后，弹出该奖励的提示
        private void OnTipsPress(GameObject go, bool state) {
            if (this.vo == null) {
                return;
            }
            if (state){
                Singleton<PowerStarTips>.Instance.openViewByStarID((uint)this.vo.id, 
                    PopupRule.HOVER, go.transform.position.x, go.transform.position.y);
            }
            else
                Singleton<PowerStarTips>.Instance.CloseView();
        }
    }
}
