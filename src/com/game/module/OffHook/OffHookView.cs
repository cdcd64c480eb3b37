/*
 * Drives a screen that shows accumulated hook time, gained experience, the level before and after,
 * a per-minute rate, the remaining time and a grid of reward goods, and lets the player claim
 * those goods or spend item 100242 (plus items 100309, 100310 and 100311 in a pop-up) through
 * GoodsControl. Opening the view requests fresh data from OffHookControl and renders what
 * OffHookMode currently holds. After that, dataUpdated events from OffHookMode and GoodsMode route
 * to UpdateInfo, UpdateGoods, UpdateGuajiItem and OpenExpAddWin to redraw. Update animates the
 * remaining-time label whenever a refresh raises it. The view keeps no game data of its own beyond
 * the picker counts and the animation state.
 */
using System;
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using com.game.module.test;
using Com.Game.Module.ResourceRecovery;
using PCustomDataType;
using Proto;
using UnityEngine;
using MessageManager = com.game.Public.Message.MessageManager;
using Object = UnityEngine.Object;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.OffHook
{
    public class OffHookView : BaseView<OffHookView>
    {
        private UILabel time;
        private UILabel exp;
        private UILabel level;
        private UILabel level2;
        private UILabel rate;
        private UILabel remainTime;
        private UILabel maxTimeLabel;
        private UILabel guajiNumLabel;
        private ItemContainer guajiItem;

        private GameObject itemTemplate;
        private GameObject itemTemplate2;
        /// <summary>
        /// Picker state for item 100242 in the bottom panel. OnChangeNum and UpdateGuajiItem keep
        /// useItem no higher than maxUse, and OnUseItem sends useItem as the quantity.
        /// </summary>
        private int maxUse = 1;
        private int useItem = 1;

        private Button btn_get;
        private Button add;
        private Button reduce;
        private Button all;
        private Button btn_use;

        private UISprite expProgress;

        private GameObject AwardPreview;
        private GameObject EffectDetail;
        private GameObject ExpAddWin;

        private UISprite isGetSprite;

        private GameObject effect;
        private GameObject upArrow;

        /// <summary>
        /// guideArrow and GuideObj are hint overlays; both start hidden, and the experience-add
        /// button hides them before opening its window.
        /// </summary>
        private GameObject guideArrow;
        private GameObject GuideObj;

        public override string url
        {
            get { return "UI/OffHook/OffHookView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Looks up every child widget once and wires all button handlers, so the other methods can
        /// assume these fields are set. It must run before any refresh method touches the labels,
        /// the effect object or the item containers.
        /// </summary>
        protected override void Init()
        {
            effect = FindChild("50010");
            effect.SetActive(false);

            isGetSprite = this.FindInChild<UISprite>("leftBottom/isGet");
            isGetSprite.gameObject.SetActive(false);
            
            AwardPreview = FindChild("AwardPreview");
            AwardPreview.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseAwardPreview(); };
            EffectDetail = FindChild("EffectDetail");
            EffectDetail.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseEffectDetail(); };
            ExpAddWin = FindChild("ExpAddWin");
            ExpAddWin.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseExpAddWin(); };

            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
            expProgress = this.FindInChild<UISprite>("expBg/exp");
            time = this.FindInChild<UILabel>("leftBottom/time");
            exp = this.FindInChild<UILabel>("leftBottom/exp");
            // In the TW_CHECK function mode the experience-add button is hidden, but its click
            // handler below is still attached.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.FindInChild<Button>("leftBottom/exp_add").SetActive(false);
            }
            this.FindInChild<Button>("leftBottom/exp_add").onClick = delegate(GameObject o)
            {
                if (GuideObj.activeSelf)
                {
                    GuideObj.SetActive(false);
                }
                guideArrow.SetActive(false);
                OpenExpAddWin();
            };
            this.FindInChild<Button>("leftBottom/btn_detail").onClick = delegate(GameObject o)
            {
                OpenEffectDetail();
            };
            this.FindInChild<Button>("btn_search").onClick = delegate(GameObject o) { OpenAwardPreview(); };
            level = this.FindInChild<UILabel>("leftBottom/level");
            level2 = this.FindInChild<UILabel>("leftBottom/level/level2");
            rate = this.FindInChild<UILabel>("leftBottom/rate");
            remainTime = this.FindInChild<UILabel>("bottom/time");
            maxTimeLabel = this.FindInChild<UILabel>("bottom/label2");
            guajiNumLabel = this.FindInChild<UILabel>("bottom/numSelect/use_count/Label");
            add = this.FindInChild<Button>("bottom/numSelect/btn_increase");
            reduce = this.FindInChild<Button>("bottom/numSelect/btn_decrease");
            all = this.FindInChild<Button>("bottom/numSelect/btn_all");
            btn_use = this.FindInChild<Button>("bottom/numSelect/btn_use");
            btn_use.onClick = OnUseItem;
            add.onClick = OnChangeNum;
            reduce.onClick = OnChangeNum;
            all.onClick = OnChangeNum;
            
            upArrow = FindChild("bottom/upArrow");
            upArrow.SetActive(false);
            
            GuideObj = FindChild("guide");
            GuideObj.SetActive(false);

            guideArrow = FindChild("Arrow");
            guideArrow.SetActive(false);

            // initContainer runs on the added ItemContainer so the fixed slot for item 100242 and
            // both grid templates are ready before they are cloned or filled.
            guajiItem =
                (NGUITools.AddMissingComponent<ItemContainer>(FindChild("bottom/numSelect/item")))
                    .initContainer();
            guajiItem.setGoods(100242, 0, true);
            guajiItem.updateGoodsSprite(true);
            // Only the first grid cell of each scroll view is kept as a template; further cells
            // are cloned from it by UpdateGoods and OpenAwardPreview.
            itemTemplate = (NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/scrollview/grid/1")))
                .initContainer().gameObject;
            itemTemplate2 = (NGUITools.AddMissingComponent<ItemContainer>(FindChild("AwardPreview/scrollview/grid/1")))
                .initContainer().gameObject;

            btn_get = this.FindInChild<Button>("btn_get");
            btn_get_hhhd = this.FindInChild<UISprite>("btn_get/hhhd");
            btn_get.onClick = OnGetGoods;
        }

        /// <summary>
        /// 打开经验增加弹框
        /// </summary>
        void OpenExpAddWin()
        {
            // Shows the window first, then fills it, so calling it again on an open window simply
            // refreshes it; UpdateInfo, UpdateGoodsHandler and UpdateHandler code 3 rely on this.
            ExpAddWin.SetActive(true);
            var vipLv = MeVo.instance.vip;
            // Reads the config value for key 41 at the current and the next VIP level. A missing
            // next row (null) switches the layout to the single-value form below.
            var curTime = BaseDataMgr.instance.GetGrowFreeTime(vipLv, 41);
            var nextTime = BaseDataMgr.instance.GetGrowFreeTime(vipLv + 1u, 41);
            var vip1 = ExpAddWin.FindInChild<UISprite>("items/1/desc/vip1");
            vip1.FindInChild<UILabel>("level").text = vipLv.ToString();
            // VIP badges switch background every five levels: VIP 7 gives 7/5 + 1 = 2, so
            // "VIP_background2"; VIP 10 gives "VIP_background3".
            vip1.spriteName = "VIP_background" + ((vipLv/5) + 1);
            // The stored value is an integer in hundredths of a percent, so a value of "1500"
            // shows as "15%".
            ExpAddWin.FindInChild<UILabel>("items/1/desc/cur").text = int.Parse(curTime.value)/100 + "%";
            if (nextTime == null)
            {
                ExpAddWin.FindChild("items/1/desc/next").SetActive(false);
                ExpAddWin.FindChild("items/1/desc/nextLabel").SetActive(false);
                ExpAddWin.FindChild("items/1/desc/arrow").SetActive(false);
                // With no next-level value, the tail and value labels are moved left to close the
                // gap left by the hidden next, arrow and badge widgets.
                ExpAddWin.FindChild("items/1/desc/tail").transform.localPosition = new Vector3(205.97f,0,0);
                ExpAddWin.FindChild("items/1/desc/value").transform.localPosition = new Vector3(220.5f, 0, 0);
                ExpAddWin.FindChild("items/1/desc/vip2").SetActive(false);
            }
            else
            {
                ExpAddWin.FindChild("items/1/desc/next").SetActive(true);
                ExpAddWin.FindChild("items/1/desc/nextLabel").SetActive(true);
                ExpAddWin.FindChild("items/1/desc/arrow").SetActive(true);
                ExpAddWin.FindChild("items/1/desc/tail").transform.localPosition = new Vector3(362.2f,0,0);
                ExpAddWin.FindChild("items/1/desc/value").transform.localPosition = new Vector3(373.3f, 0, 0);
                ExpAddWin.FindChild("items/1/desc/vip2").SetActive(true);
                ExpAddWin.FindInChild<UILabel>("items/1/desc/next").text = int.Parse(nextTime.value)/100 + "%";
                var vip2 = ExpAddWin.FindInChild<UISprite>("items/1/desc/vip2");
                vip2.FindInChild<UILabel>("level").text = (MeVo.instance.vip +1).ToString();
                vip2.spriteName = "VIP_background" + (((MeVo.instance.vip +1)/5) + 1);
            }
            // Each row of the pop-up is rebuilt for its item id, replacing the row's button
            // handlers and resetting its picker.
            UpdateItem(ExpAddWin.FindChild("items/1"), 100309);
            UpdateItem(ExpAddWin.FindChild("items/2"), 100310);
            UpdateItem(ExpAddWin.FindChild("items/3"), 100311);

            var info = Singleton<OffHookMode>.Instance.info;
            ExpAddWin.FindInChild<UILabel>("remainTime/value").text = TimeUtil.GetTimeHhmm2(info.remainTime);
        }

        /// <summary>
        /// Builds one row of the experience-add window. The picker for this row is the local
        /// curUse, captured by the four button closures, so each call starts a fresh counter and
        /// old handlers are overwritten. The upper limit is the smaller of the bag count and the
        /// item's remaining use allowance; with 3 in the bag and an allowance of 5 the label reads
        /// "1/3", and with none in the bag it reads "0/0".
        /// </summary>
        private void UpdateItem(GameObject go, uint itemId)
        {
            var item = NGUITools.AddMissingComponent<ItemContainer>(go.FindChild("item")).initContainer();
            item.setGoods(itemId, 0, true);
            item.updateGoodsSprite(true);
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId);
            item.setItemCount((uint) count, false, true);
            var max = (int) Singleton<OffHookMode>.Instance.GetMaxAddUseCount(itemId);
            var maxShow = Math.Min(count, max);
            var countLabel = go.FindInChild<UILabel>("numSelect/use_count/Label");
            var add = go.FindInChild<Button>("numSelect/btn_increase");
            var reduce = go.FindInChild<Button>("numSelect/btn_decrease");
            var all = go.FindInChild<Button>("numSelect/btn_all");
            var btn_use = go.FindInChild<Button>("numSelect/btn_use");
            go.FindInChild<UILabel>("desc/value").text =
                TimeUtil.GetTimeHhmm2(Singleton<OffHookMode>.Instance.GetItemAddRemainTime(itemId));
            // Only rows other than 100309 relabel their description with the item's configured
            // name plus a full-width colon.
            if (itemId != 100309)
            {
                go.FindInChild<UILabel>("desc").text =
                    BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name +
                    "：";
            }
            var curUse = Math.Min(1, maxShow);
            countLabel.text = curUse + "/" + maxShow;
            btn_use.onClick = delegate
            {
                // A zero picker means nothing can be used. If the allowance is positive, the
                // player simply has none, so the acquire-guide view opens only when the bag count
                // is 0. Otherwise the allowance is used up and message OffHookView_100 is shown.
                if (curUse == 0)
                {
                    if (max > 0)
                    {
                        if (count == 0)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                        }
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("OffHookView_100"));
                    }
                }
                else
                {
                    // Uses the picked quantity of the bag entry found for this item id; the bag
                    // refresh that follows comes back through UpdateGoodsHandler.
                    var info = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(itemId);
                    Singleton<GoodsControl>.Instance.UseGoodsMany(info.id, (ushort) curUse);
                    guajiItem.updateGoodsSprite(true);
                }
            };
            // Increase stops at the upper limit, so with a limit of 3 repeated clicks stay at
            // "3/3".
            add.onClick = delegate(GameObject o)
            {
                curUse++;
                if (curUse > maxShow)
                {
                    curUse = maxShow;
                }
                countLabel.text = curUse + "/" + maxShow;
            };
            // Decrease never goes below 1 while any item is usable; with a limit of 0 it snaps
            // back to 0.
            reduce.onClick = delegate(GameObject o)
            {
                curUse--;
                if (curUse <= 0)
                {
                    curUse = Math.Min(1, maxShow);
                }
                countLabel.text = curUse + "/" + maxShow;
            };
            all.onClick = delegate(GameObject o)
            {
                curUse = maxShow;
                countLabel.text = curUse + "/" + maxShow;
            };
        }

        /// <summary>
        /// Public entry point that only forwards to the base OpenView.
        /// </summary>
        public void OpenviewNew()
        {
            OpenView();
        }


        /// <summary>
        /// 关闭经验增加弹框
        /// </summary>
        void CloseExpAddWin()
        {
            ExpAddWin.SetActive(false);
        }

        /// <summary>
        /// 打开奖励预览界面
        /// </summary>
        void OpenAwardPreview()
        {
            // Child count is read before the loop, so cells created during this call are never
            // mistaken for existing ones.
            var grid = FindChild("AwardPreview/scrollview/grid").transform;

            var count = grid.childCount;

            AwardPreview.SetActive(true);

            var items = Singleton<OffHookMode>.Instance.GetAwardDisplay();

            // Shows at least 15 cells, or one per award id if there are more. With 4 awards and 1
            // existing cell, 14 cells are cloned and cells 4 to 14 are cleared. Cells are reused
            // on later opens and never removed.
            for (int i = 0, imax = Math.Max(15, items.Length); i < imax; i++)
            {
                ItemContainer item = null;
                if (count > i)
                {
                    item = grid.GetChild(i).GetComponent<ItemContainer>();
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, itemTemplate2).GetComponent<ItemContainer>();
                    item.transform.localScale = itemTemplate2.transform.localScale;
                }
                if (items.Length > i)
                {
                    item.setGoods(items[i], 0, true);
                    item.updateGoodsSprite(true);
                }
                else
                {
                    item.Clear();
                }
            }
        }

        /// <summary>
        /// 关闭奖励预览界面
        /// </summary>
        void CloseAwardPreview()
        {
            AwardPreview.SetActive(false);
        }

        /// <summary>
        /// 打开收益详情界面
        /// </summary>
        void OpenEffectDetail()
        {
            EffectDetail.SetActive(true);
            // Fills the detail pop-up with the rate description text from OffHookMode each time it
            // opens; UpdateInfo calls this again while the pop-up is visible.
            var info = Singleton<OffHookMode>.Instance.GetHookRateDesc();
            EffectDetail.FindInChild<UILabel>("label").text = info;
        }

        /// <summary>
        /// 关闭收益详情
        /// </summary>
        void CloseEffectDetail()
        {
            EffectDetail.SetActive(false);
        }

        /// <summary>
        /// Handles the use button for item 100242. A zero quantity follows the same rules as the
        /// pop-up rows, using GetCanMaxUseCount and message OffHookView_200. Otherwise useItem
        /// items are used in one request.
        /// </summary>
        private void OnUseItem(GameObject go)
        {
            if (useItem == 0)
            {
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242);
                if (Singleton<OffHookMode>.Instance.GetCanMaxUseCount() > 0)
                {
                    if (count == 0)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100242);
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("OffHookView_200"));
                }
            }
            else
            {
                var info = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100242);
                Singleton<GoodsControl>.Instance.UseGoodsMany(info.id, (ushort) useItem);
            }
        }

        /// <summary>
        /// One handler serves increase, decrease and all; it tells them apart by the sender object,
        /// and any other sender counts as all. UpdateGuajiItem then reloads maxUse and clamps
        /// again, so a stale limit cannot leave useItem above the current maximum.
        /// </summary>
        private void OnChangeNum(GameObject go)
        {
            if (go == add.gameObject)
            {
                useItem++;
                if (useItem > maxUse)
                {
                    useItem = maxUse;
                }
            }
            else if (go == reduce.gameObject)
            {
                useItem--;
                if (useItem <= 0)
                {
                    useItem = Math.Min(1, maxUse);
                }
            }
            else
            {
                useItem = maxUse;
            }
            UpdateGuajiItem();
        }

        /// <summary>
        /// Claiming is refused locally with message OffHookView_300 when there is no info or no
        /// goods, so no request is sent for an empty reward list.
        /// </summary>
        private void OnGetGoods(GameObject go)
        {
            var info = Singleton<OffHookMode>.Instance.info;
            if (info == null || info.goods.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("OffHookView_300"));
                return;
            }
            Singleton<OffHookControl>.Instance.RequestGetGoods();
        }

        /// <summary>
        /// The handlers added here must match the ones removed in CancelUpdateHandler, or events
        /// would keep reaching a closed view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<OffHookMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<OffHookMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// A bag change can alter the item 100242 count and every row's limit in the pop-up, so
        /// both are refreshed, the pop-up only while it is visible.
        /// </summary>
        public void UpdateGoodsHandler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateGuajiItem();
                if (ExpAddWin.activeSelf)
                {
                    OpenExpAddWin();
                }
            }
        }

        /// <summary>
        /// Codes from OffHookMode: 1 redraws everything, 2 only the reward grid, and 3 opens or
        /// refreshes the experience-add window. Other codes are ignored.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    UpdateInfo();
                    break;
                case 2:
                    UpdateGoods();
                    break;
                case 3:
                    OpenExpAddWin();
                    break;
            }
        }

        private void UpdateGuajiItem()
        {
            // Example: with a maximum of 3 and a picker at 5 the picker drops to 3 and the label
            // reads "3/3". A picker of 0 stays 0 even if the maximum rises.
            maxUse = (int) Singleton<OffHookMode>.Instance.GetMaxUseCount();
            useItem = Math.Min(maxUse, useItem);
            guajiNumLabel.text = useItem + "/" + maxUse;
            guajiItem.setItemCount(
                (uint)
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242),
                false,
                true);
        }

        /// <summary>
        /// Runs every frame. While a tween is active it adds step to the shown time until it
        /// reaches the target, then snaps to the target and hides the up arrow. The btn_get_hhhd
        /// marker follows OffHookMode.ShowTips every frame.
        /// </summary>
        public override void Update()
        {
            base.Update();
            //挂机时间动画
            if (tween)
            {
                from += step;
                if (from >= to)
                {
                    from = to;
                    tween = false;
                    upArrow.SetActive(false);
                }
                remainTime.text = TimeUtil.GetTimeHhmm2(from);
            }
            NGUITools.SetActive(btn_get_hhhd, Singleton<OffHookMode>.Instance.ShowTips);
        }

        /// <summary>
        /// -1 marks that no remaining time has been shown yet, so the first UpdateInfo sets the
        /// label directly instead of animating.
        /// </summary>
        private int lastTime = -1;
        //动画变量
        private uint from;
        private uint to;
        private uint step;
        //动画开关
        private bool tween = false;
        /// <summary>
        /// Starts a roughly 15-frame count-up from the old to the new remaining time. From 600 to
        /// 900 the step is 300/15 = 20 per frame. A gap under 15 gives a step of 0, which is raised
        /// to 1, so a gap of 10 takes 10 frames. When the time did not increase, the label is set
        /// at once with no arrow.
        /// </summary>
        private void TweenUpdateTime(uint from, uint to)
        {
            if (to <= from)
            {
                remainTime.text = TimeUtil.GetTimeHhmm2(to);
                return;
            }
            this.from = from;
            this.to = to;
            step = (to - from)/15;
            if (step == 0)
            {
                step = 1;
            }
            tween = true;
            upArrow.SetActive(true);
        }

        private UISprite btn_get_hhhd;

        /// <summary>
        /// Full redraw from OffHookMode.info. The effect is hidden first and is only shown again
        /// when the fill falls inside the visible range. Whether info is null or not, it then
        /// refreshes the reward grid, the item 100242 picker and any open pop-up.
        /// </summary>
        private void UpdateInfo()
        {
            effect.SetActive(false);
            var info = Singleton<OffHookMode>.Instance.info;

            if (info != null)
            {
                time.text = TimeUtil.GetTimeHhmm2(info.hookTime);
                exp.text = info.exp.ToString();
                // expPre and expNext are in hundredths of a percent, so 4550 displays as "45.5%".
                level.text = Singleton<RoleRebornMode>.Instance.GetShowLv(info.lvlPre) + "（" + info.expPre/100f + "%）";
                level2.text = Singleton<RoleRebornMode>.Instance.GetShowLv(info.lvlNext) + "（" + info.expNext/100f +
                              "%）";
                rate.text = Singleton<OffHookMode>.Instance.GetHookRate()+"/min";
                if (lastTime == -1)
                {
                    remainTime.text = TimeUtil.GetTimeHhmm2(info.remainTime);
                }
                else
                {
                    // Animates from the last shown value, so the count-up plays only when the time
                    // goes up. lastTime is then updated for the next refresh.
                    TweenUpdateTime((uint)lastTime, info.remainTime);
                }
                lastTime = (int)(info.remainTime);

                // A zero total would divide by zero, so the bar is emptied instead.
                if (info.hookTime + info.remainTime == 0)
                {
                    expProgress.fillAmount = 0;
                }
                else
                {
                    // The fill is the share of elapsed time: 30 elapsed and 90 remaining give
                    // 0.25.
                    var amount = (((float) info.hookTime)*1/(info.hookTime + info.remainTime));
                    expProgress.fillAmount = amount;
                    //背景光
                    float radius1 = 0;
                    //当前值位置
                    radius1 = 148/2f;
                    //中心点配置
                    float ceterH = -17f;
                    // The glow sits on the chord of a circle of radius 74 centred at (-221, -17).
                    // At 0.25 the height is 2*74*0.25 = 37, so y = 20. The chord width is
                    // 2*sqrt(74*74 - 37*37), about 128.2, which is about 86.6 percent of the 148
                    // diameter and becomes the X scale.
                    float senterW = -221f;
                    //经验条配置
                    var oneExpH = 2*radius1*amount;
                    //背景光高度
                    var h = ceterH + oneExpH;
                    //背景光宽度
                    var w = (float)(Math.Sqrt(radius1*radius1 - (radius1 - oneExpH)*(radius1 - oneExpH)) * 2);
                    //换算成百分比
                    var scleaY = (w / (radius1 * 2)) * 100;
                    //背景光配置
                    float scalePath = 50;
                    // The Y scale maps that percentage linearly: ((86.6 - 50) / 50) * 32 + 18 is
                    // about 41.4. Near the ends (below 0.02 or above 0.98) the effect stays
                    // hidden.
                    float maxScalePath = 32;
                    float util = 50;
                    float min = 18;
                    float scleaX = min;
                    if (amount >= 0.02 && amount <= 0.98)
                    {
                        scleaX = ((scleaY - scalePath)/(util)) * maxScalePath + min;
                        effect.SetActive(true);
                        effect.transform.localPosition = new Vector3(senterW, h, 0);
                        effect.transform.localScale = new Vector3(scleaY, scleaX, 100);
                    }
                }
            }

            // These checks run in order and the last one wins. No goods, or a claimed state, shows
            // the claimed marker and empties the bar, but zero elapsed hook time hides the marker
            // again.
            if (info == null || info.goods.Count <= 0)
            {
                isGetSprite.gameObject.SetActive(true);
                expProgress.fillAmount = 0;
                effect.SetActive(false);
            }
            if (Singleton<OffHookMode>.Instance.isGet)
            {
                isGetSprite.gameObject.SetActive(true);
                expProgress.fillAmount = 0;
                effect.SetActive(false);
            }
            if (info != null && info.hookTime == 0)
            {
                isGetSprite.gameObject.SetActive(false);
            }
            UpdateGoods();
            UpdateGuajiItem();
            if (ExpAddWin.activeSelf)
            {
                OpenExpAddWin();
            }

            if (EffectDetail.activeSelf)
            {
                OpenEffectDetail();
            }
        }

        /// <summary>
        /// Comparison for the reward list: a higher color comes first, equal colors are ordered by
        /// ascending id, and equal ids compare as 0. Color comes from the equipment table when
        /// GoodsConst.IsEquip says so, otherwise from the item table. For example, colors 3 and 2
        /// return -1, so the color 3 entry comes first.
        /// </summary>
        private int SortGoods(PKeyValue a, PKeyValue b)
        {
            if (a.key == b.key)
            {
                return 0;
            }
            var color1 = 0;
            if (GoodsConst.IsEquip(a.key))
            {
                color1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key).color;
            }
            else
            {
                color1 = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key).color;
            }
            var color2 = 0;
            if (GoodsConst.IsEquip(b.key))
            {
                color2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key).color;
            }
            else
            {
                color2 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key).color;
            }
            if (color1 == color2)
            {
                return a.key > b.key ? 1 : -1;
            }
            return color1 > color2 ? -1 : 1;
        }

        /// <summary>
        /// Sorts info.goods in place and lays it into the right-hand grid. The cell count is the
        /// largest of the goods count, 12 and the current child count, so cells are never removed.
        /// Empty cells are cleared and lose their collider, so they do not react to clicks.
        /// </summary>
        private void UpdateGoods()
        {
            var grid = FindChild("right/scrollview/grid").transform;

            var count = grid.childCount;

            var info = Singleton<OffHookMode>.Instance.info;

            var total = 0;
            if (info == null || info.goods == null)
            {
                total = 0;
            }
            else
            {
                total = info.goods.Count;
                info.goods.Sort(SortGoods);
            }

            // imax is fixed when the loop starts, while count was read before any cloning, so
            // every index at or above count gets a new cell.
            for (int i = 0, imax = Math.Max(total, Math.Max(12, grid.childCount)); i < imax; i++)
            {
                ItemContainer item = null;
                if (count > i)
                {
                    item = grid.GetChild(i).GetComponent<ItemContainer>();
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, itemTemplate).GetComponent<ItemContainer>();
                    item.transform.localScale = itemTemplate.transform.localScale;
                }
                if (info != null && info.goods != null && info.goods.Count > i)
                {
                    var pkv = info.goods[i];
                    item.setGoods(pkv.key, 0, true);
                    item.setItemCount(pkv.val, true, false);
                    item.updateGoodsSprite(true);
                    item.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    item.Clear();
                    item.GetComponent<BoxCollider>().enabled = false;
                }
            }

            // The item 100242 slot is refreshed here too, so a reward refresh also updates its bag
            // count.
            guajiItem.setGoods(100242, 0, true);
            guajiItem.updateGoodsSprite(true);
            guajiItem.setItemCount(
                (uint)
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242), false, true);
        }

        /// <summary>
        /// GuideObj is shown only when OffHookMode.HasOpen is still false, and that flag lives on
        /// the mode singleton, so the guide appears the first time per mode instance, not per view.
        /// IsOpenExpAdd is a one-shot request to show the pop-up. It only activates the window, and
        /// the UpdateInfo call that follows fills it because the window is now active, so the order
        /// of these steps matters.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (!Singleton<OffHookMode>.Instance.HasOpen)
            {
                GuideObj.SetActive(true);
            }
            Singleton<OffHookMode>.Instance.HasOpen = true;
            base.HandleAfterOpenView();
            if (Singleton<OffHookMode>.Instance.IsOpenExpAdd)
            {
                Singleton<OffHookMode>.Instance.IsOpenExpAdd = false;
                ExpAddWin.SetActive(true);
            }

            // The info request is sent, and UpdateInfo then draws whatever OffHookMode holds at
            // this moment without waiting for a reply.
            Singleton<OffHookControl>.Instance.RequsetOffHookInfo();
            UpdateInfo();
        }

        /// <summary>
        /// 关闭页面前的操作
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // After base closing work, this asks ResourceRecoveryMode to check its own opening and
            // sends CLOSE_STRONG_BUTTON through RoleMode.DataUpdate.
            base.HandleBeforeCloseView();
            Singleton<ResourceRecoveryMode>.Instance.CheckOpenResourceRecovery();

            Singleton<RoleMode>.Instance.DataUpdate(RoleMode.CLOSE_STRONG_BUTTON);
        }
    }
}
