/*
 * Drives the equipment refine screen, where each equipment slot has a refine level that climbs one
 * star at a time, with a breakthrough step after every twelve levels. Choosing a slot in
 * SimpleEquipList calls selectEquip, which calls updateAll; updateAll fills needCosts and the
 * protect and lucky item arrays from the next level's SysPurify row and redraws the stars, rate,
 * buttons, items and gold. A refine click goes through doRefine, which runs the gold, stop-flag,
 * lucky-dialog and material checks (with auto-buy prompts chained through showMessage) and ends in
 * requestRefine. The server's reply comes back as RefineMode dataUpdated code 100; DataUpdated
 * then refreshes everything and calls doAutoRefine, which runs doRefine again after half a second
 * while isDoingAuto holds. Many fields are shared between these paths, so the order of the flag
 * changes matters.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.consts;
using Com.Game.Module.Buff;
using com.game.Public.Confirm;
using System;
using com.game.module.effect;
using Com.Game.Module.Tips;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;
using UnityEngine;
using Object = UnityEngine.Object;
using com.net;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Linq;
using com.game.manager;
using com.game.sound;
using com.game.utils;
using com.game.module.Mall;
using com.game.module.Role.Tips;
using com.game.module.RoleReborn;
namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    /// <summary>
    /// One view instance, reached through BaseView&lt;RefineView&gt;; Init binds the widgets, and
    /// RegisterUpdateHandler/CancelUpdateHandler attach and detach the data listeners.
    /// </summary>
    class RefineView : BaseView<RefineView>
    {
        private UILabel fightpoint;

        private UILabel rate;
        private UILabel gold;

        /// <summary>
        /// Twelve star sprites, filled in Init in the order of "stars/0" to "stars/11"; updateStars
        /// lights the ones whose index is below the level within the current ring of twelve.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();

        public Button refineBtn;
        public Button refineBtn_auto;
        public Button refineBtn_up;
        public Button refineBtn_stop;

        private GameObject showItem;

        /// <summary>
        /// curEquip and curEquipPos are always set together in selectEquip. updateGold, updateItem,
        /// updateEquip and doAutoRefine read curEquipPos with no null check, so they depend on a
        /// selection having been made.
        /// </summary>
        private PCustomDataType.PGoods curEquip;
        private PCustomDataType.PEquipPos curEquipPos;

        /// <summary>
        /// Read once, when the view object is built, and used as the cap for refining, the item
        /// preview and the auto loop.
        /// </summary>
        private readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();

        /// <summary>
        /// Scratch fields for doRefine's star-pair scan; str holds the confirmation text built when
        /// a pair matches.
        /// </summary>
        private UISprite sn;
        private UISprite sl;
        private string str = string.Empty;

        private bool isHint = false;

        private Button btnAutoRefine;


        /// <summary>
        /// Id of the equipment the auto loop was started on, with 0 meaning none; doAutoRefine
        /// stops the loop as soon as the selected equipment's id differs.
        /// </summary>
        private uint curAutoRefineEquiptId = 0; 

        /// <summary>
        /// Set in HandleAfterOpenView; onRefineAutoClick refuses to start the auto loop while this
        /// is false, except in the TW_CHECK function mode.
        /// </summary>
        private bool canUseAutoRefine = false; 
        /// <summary>
        /// True while the auto loop runs. setButton uses it to swap the manual buttons for the stop
        /// button, and requestRefine uses it to skip the waiting view.
        /// </summary>
        private bool isDoingAuto; 


        private UIToggle ckbAutoMyjz, ckbAutoLucky;

        /// <summary>
        /// A [goodsId, count] pair taken from goods_hold of the next level's purify row; it stays
        /// null until updateAll finds such a row.
        /// </summary>
        private uint[] myjzItem;
        /// <summary>
        /// A [goodsId, count] pair for the lucky item. updateAll overwrites index 0 with the next
        /// level's goods_lucky, and updateItem overwrites index 1 with currentLuckyfuNum.
        /// </summary>
        private uint[] myluckyItem = new uint[] { 100327, 1 };//护身符 
        private string myjzItemName = LanguageManager.GetWord("RefineView_1100");

        /// <summary>
        /// Bag count of the protect item, also reused by updateLuckyItem for the lucky item; reset
        /// to -1 on each open.
        /// </summary>
        private int ownMyjzCount = -1; 
        private bool isAutoUseMyjz; 

        /// <summary>
        /// When this or isStopAutoLucky is set, doRefine returns false at once. Both are set when
        /// the auto loop ran out of an item, and cleared by StopAutoRefine and at the start of
        /// updateMyjzItem/updateLuckyItem.
        /// </summary>
        private bool isStopAutoMyjz; 


        /// <summary>
        /// Four material slots, shown by updateItem from needCosts in order; a slot with no
        /// matching cost row is hidden.
        /// </summary>
        private List<ItemContainer> useItems = new List<ItemContainer>();

        private UIGrid itemGrid;
        private ItemContainer itemNow;
        private ItemContainer itemNext;
        private ItemContainer itemProtec;
        private ItemContainer itemLucky;

        private UIToggle autoBuy;

        private UILabel needLvl;
        private UILabel labReborn;

        private UILabel buff1;
        private UILabel buff2;

        private GameObject starDesc;

        private UILabel nexttips;
        private string nextAtt;

        /// <summary>
        /// False in breakthrough mode; Update uses it each frame to decide whether the auto-buy
        /// toggle is shown.
        /// </summary>
        private bool autoShowState = true;

        private Button checkTips;
        GameObject tipView;

        private Button tipViewSure;
        private Button tipViewCancel;
        private Button tipViewClose;
        private Button tipViewAdd;
        private Button TipViewReduce;
        private UIToggle tipViewToggle;
        private ItemContainer tipViewLuckyItem;

        /// <summary>
        /// currentLuckyfuNum is the committed count of lucky items sent with the refine request;
        /// currentLuckyfuNumTipView is the draft changed by the dialog's +/- buttons and copied
        /// into the committed count only when the dialog is confirmed.
        /// </summary>
        private int currentLuckyfuNum = 1;
        private int currentLuckyfuNumTipView = 1;

        private bool isUseSameLuckyItem;
        /// <summary>
        /// Starts true. doRefine sets it false after each pass, so with the lucky toggle on and
        /// tipViewToggle off, every refine after the first opens the lucky dialog first; the
        /// dialog's buttons set it back to true so the resumed doRefine can go past that gate.
        /// </summary>
        private bool iscanDoRefineByLucky = true;

        UILabel luckyRateLabel;
        UILabel tipViewNumLabel;
        UILabel tipViewTips;
        UILabel luckyRateGo;
        UILabel viewRate;
        /// <summary>
        /// The lucky item's value field parsed as an int. The bonus is shown as luckyRate * count /
        /// 100 percent, so a value of 500 with 2 items shows "+10%".
        /// </summary>
        int luckyRate;
        /// <summary>
        /// Goods ids approved for auto-buy for the current refine only; ClearItemList removes them
        /// from RefineMode.itemList, and approvals made with the dialog's no-more-tips box ticked
        /// stay there.
        /// </summary>
        List<uint> itemOneList = new List<uint>();

        /// <summary>
        /// Count of needCosts rows satisfied so far, either held in the bag or approved for
        /// auto-buy; a request goes out only once it reaches needCosts.Length, unless a type 17
        /// buff is active.
        /// </summary>
        int isCanRefine;//是否可以提升
        /// <summary>
        /// Goods ids that showMessage has already moved past while chaining auto-buy prompts from
        /// one cost row to the next.
        /// </summary>
        List<uint> IdList = new List<uint>();
        /// <summary>
        /// Set by doRefine before it opens the lucky dialog, so that the dialog's confirm button
        /// resumes the refine, and cleared by cancel or close.
        /// </summary>
        bool isDoRefine;

        PCustomDataType.PEquipPos currentEquipPos;
        /// <summary>
        /// Bag count of the lucky item, computed in updateAll; the dialog's + button stops when the
        /// draft count reaches it.
        /// </summary>
        int currentLuckyItemNum;

        /// <summary>
        /// Rows of [goodsId, count]. For a normal level they come from GetItemCost(refine + 1); in
        /// breakthrough mode they are rows 1 and up of goods_tu, since row 0 of goods_tu holds the
        /// gold cost.
        /// </summary>
        private uint[][] needCosts;
        private bool isAutoUseLucky;
        private bool isStopAutoLucky;

        /// <summary>
        /// Every lookup uses a path in the prefab hierarchy, so renaming a child in the prefab
        /// gives a null here and the wiring fails. The handlers set up here share the lucky-count
        /// and dialog fields with doRefine.
        /// </summary>
        protected override void Init()
        {
            viewRate = FindInChild<UILabel>("ConfirmView/tanchuang1/vireRate");
            tipViewTips = FindInChild<UILabel>("ConfirmView/tanchuang1/tip");
            tipViewLuckyItem = FindChild("ConfirmView/tanchuang1/numSelect/item").AddMissingComponent<ItemContainer>().initContainer();
            tipViewNumLabel = FindInChild<UILabel>("ConfirmView/tanchuang1/numSelect/use_count/Label");
            luckyRateLabel = FindInChild<UILabel>("showItem/luckyRate/gold");
            luckyRateGo = FindInChild<UILabel>("showItem/luckyRate");
            tipView = FindChild("ConfirmView");
            tipView.SetActive(false);
            tipViewSure = FindInChild<Button>("ConfirmView/tanchuang1/btn_queding");
            // Confirm commits the draft count. A count of zero turns lucky use off and any other
            // count turns it on; then a refine that was held for this dialog is resumed, and the
            // label is redrawn with the committed count.
            tipViewSure.onClick = (go) =>
            {
                tipView.SetActive(false);
                currentLuckyfuNum = currentLuckyfuNumTipView;
                iscanDoRefineByLucky = true;
                if (currentLuckyfuNum == 0)
                {
                    isAutoUseLucky = false;
                    ckbAutoLucky.value = false;
                }
                else
                {
                    isAutoUseLucky = true;
                    ckbAutoLucky.value = true;
                }


                // doRefine set isDoRefine before it opened the dialog, and iscanDoRefineByLucky is
                // true again by now, so this call goes past the dialog gate and goes on to the
                // material checks.
                if (isDoRefine)
                {
                    doRefine();
                }

               

                NGUITools.SetActive(luckyRateGo, true);
                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                luckyRateLabel.text = ColorUtils.GetColorText("[1aba00]", $"+{luckyRate * currentLuckyfuNum / 100f}" + "%");
                updateItem();
            };
            tipViewCancel = FindInChild<Button>("ConfirmView/tanchuang1/btn_quxiao");
            // Cancel drops the pending refine, turns lucky use off and ends any auto loop, leaving
            // the committed count as it was.
            tipViewCancel.onClick = (go) =>
            {
                tipView.SetActive(false);
                isDoRefine = false;
                isAutoUseLucky = false;
                ckbAutoLucky.value = false;
                iscanDoRefineByLucky = true;
                NGUITools.SetActive(luckyRateGo, false);
                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                luckyRateLabel.text = ColorUtils.GetColorText("[1aba00]", $"+{luckyRate * currentLuckyfuNum / 100f}" + "%");
                StopAutoRefine();
                updateItem();
            };
            tipViewClose = FindInChild<Button>("ConfirmView/tanchuang1/btn_close");
            tipViewClose.onClick = (go) =>
            {
                tipView.SetActive(false);
                isDoRefine = false;
                isAutoUseLucky = false;
                ckbAutoLucky.value = false;
                iscanDoRefineByLucky = true;
                NGUITools.SetActive(luckyRateGo, false);
                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                luckyRateLabel.text = ColorUtils.GetColorText("[1aba00]", $"+{luckyRate * currentLuckyfuNum / 100f}" + "%");
                StopAutoRefine();
                updateItem();
            };
            tipViewAdd = FindInChild<Button>("ConfirmView/tanchuang1/numSelect/btn_increase");
            // Raises the draft count by one, stopping with a message once it equals the bag count
            // and otherwise capped by the item's "other" field. With 3 in the bag and other = 5,
            // the count goes 1, 2, 3 and then only shows the message.
            tipViewAdd.onClick = (GameObject o) =>
            {
               
                if (currentLuckyfuNumTipView == currentLuckyItemNum)
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineView_2200") + LanguageManager.GetWord("RefineView_1600"));
                    return;
                }
                else if (currentLuckyfuNumTipView < int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other))
                {
                    currentLuckyfuNumTipView += 1;
                }
                tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other;

                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                viewRate.text = $"[8b7560]{LanguageManager.GetWord("RefineView_2300")}[-]" +
                $"[5e4641]{rate.text + ColorUtils.GetColorText("[1aba00]", $"  +{luckyRate * currentLuckyfuNumTipView / 100f}" + "%")}[-]";
            };
            TipViewReduce = FindInChild<Button>("ConfirmView/tanchuang1/numSelect/btn_decrease");
            // Lowers the draft count to no less than zero; confirming at zero turns lucky use off.
            TipViewReduce.onClick = (GameObject o) =>
            {
                if (currentLuckyfuNumTipView > 0)
                {
                    currentLuckyfuNumTipView -= 1;
                }
                tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other;

                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                viewRate.text = $"[8b7560]{LanguageManager.GetWord("RefineView_2400")}[-]" +
                $"[5e4641]{rate.text + ColorUtils.GetColorText("[1aba00]", $"  +{luckyRate * currentLuckyfuNumTipView / 100f}" + "%")}[-]";
            };
            tipViewToggle = FindInChild<UIToggle>("ConfirmView/tanchuang1/LuckyfuToggle");
            // The handler acts only on true; while this toggle is checked, doRefine no longer
            // opens the lucky dialog before a refine.
            tipViewToggle.onStateChange = tipViewToggleOnStateChange;

            checkTips = FindInChild<Button>("checkTips");
            checkTips.onClick = (c) =>
            {
                //显示界面
                Singleton<GotoTips_RefineView>.Instance.OpenView();
            };

            nexttips = FindInChild<UILabel>("nexttips");
            // Shows the progress toward the next shared star target across all slots as soon as
            // the view is built; DataUpdated refreshes it later.
            GetAtt(out nextAtt);
            nexttips.text = nextAtt;

            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView rule = RulesView.instance;
                rule.ShowWindow(panelID, null);
            };

            starDesc = FindChild("starDesc");
            showItem = FindChild("showItem");
            fightpoint = FindInChild<UILabel>("fightpoint");
            rate = FindInChild<UILabel>("showItem/rate");
            buff1 = FindInChild<UILabel>("showItem/useit/buffTip");
            buff2 = FindInChild<UILabel>("showItem/useit/buffTip2");
            NGUITools.SetActive(buff1, false);
            NGUITools.SetActive(buff2, false);
            gold = FindInChild<UILabel>("showItem/gold");
            autoBuy = FindInChild<UIToggle>("showItem/autoBuy");
            // The auto-buy choice lives in the RefineMode singleton, so it carries over between
            // openings and is read directly by doRefine and requestRefine.
            autoBuy.value = Singleton<RefineMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (b) =>
            {
                Singleton<RefineMode>.Instance.AutoBuyItem = b;
            };
            // Looks up the same "btn_auto" object as refineBtn_auto below; updateAll hides it
            // through this field at max level.
            btnAutoRefine = FindInChild<Button>("btn_auto");

            refineBtn = FindInChild<Button>("btn");
            refineBtn.onClick = onRefineClick;

            refineBtn_auto = FindInChild<Button>("btn_auto");
            refineBtn_auto.onClick = onRefineAutoClick;

            refineBtn_up = FindInChild<Button>("btn_up");
            refineBtn_up.onClick = onRefineUpClick;

            refineBtn_stop = FindInChild<Button>("btn_stop");
            refineBtn_stop.onClick = onRefineStopClick;


            // Twelve stars match the twelve-level ring that updateStars, updateAll and
            // doAutoRefine compute with % 12.
            for (int i = 0; i < 12; i++)
            {
                UISprite star = FindInChild<UISprite>("stars/" + i);
                stars.Add(star);
            }


            ckbAutoMyjz = FindInChild<UIToggle>("showItem/automyjz");
            ckbAutoMyjz.onStateChange = ckbMyjzOnStateChange;

            ckbAutoLucky = FindInChild<UIToggle>("showItem/autoLuckyfu");
            ckbAutoLucky.onStateChange = ckbLuckyOnStateChange;
            // Starts off, so the lucky dialog appears only when the player ticks the box.
            ckbAutoLucky.value = false;

            itemGrid = FindInChild<UIGrid>("showItem/useit/items");
            // Each of the four material slots gets its count label restyled and centred below the
            // icon.
            for (int j = 0; j < 4; j++)
            {
                useItems.Add(FindChild("showItem/useit/items/" + j).AddMissingComponent<ItemContainer>().initContainer());
                var vle = FindInChild<UILabel>("showItem/useit/items/" + j + "/num");
                vle.fontSize = 19;
                vle.transform.localPosition = new Vector3(0, -11, 0);
                vle.pivot = UIWidget.Pivot.Center;
            }

            // itemNow shows the equipment at its current level and itemNext the preview at the
            // next level; setEquipTips gives each its own tips on click.
            itemNow = FindChild("it1").AddMissingComponent<ItemContainer>().initContainer();
            itemNow.setTipsActive(false);
            itemNext = FindChild("it2").AddMissingComponent<ItemContainer>().initContainer();
            itemNext.setTipsActive(false);
            itemProtec = FindChild("showItem/itemProtec").AddMissingComponent<ItemContainer>().initContainer();
            var protectNumLabel = FindInChild<UILabel>("showItem/itemProtec/num");
            protectNumLabel.fontSize = 19;
            protectNumLabel.pivot = UIWidget.Pivot.Center;
            protectNumLabel.transform.localPosition = new Vector3(0, -21, 0);
            //护幸符的数量显示


            itemLucky = FindChild("showItem/itemLucky").AddMissingComponent<ItemContainer>().initContainer();
            var luckyNumLabel = FindInChild<UILabel>("showItem/itemLucky/num");

            luckyNumLabel.fontSize = 19;
            luckyNumLabel.pivot = UIWidget.Pivot.Center;
            luckyNumLabel.transform.localPosition = new Vector3(0, -21, 0);

            needLvl = FindInChild<UILabel>("showItem/needLvl");
            labReborn = FindInChild<UILabel>("reborn");
        }

        /// <summary>
        /// Only re-asserts the checked state; unchecking is left to the toggle itself.
        /// </summary>
        private void tipViewToggleOnStateChange(bool state)
        {
            if (state == true)
            {
                tipViewToggle.value = true;
            }
        }

        /// <summary>
        /// Finds the lowest refine level among all slots, walks down from it to the nearest purify
        /// row with a non-empty target, then walks up to the next such row above it. With targets
        /// at levels 6 and 12 and a lowest level of 8, it walks down 8, 7, 6 and stops, then walks
        /// up 7 through 12, so the step is 12. Slots at or above that step are counted as reached.
        /// If the walk up finds no row, sysPurify ends null and GetTargetAtts returns its fixed
        /// text.
        /// </summary>
        private void GetAtt(out string nextAtt)
        {
            var list = Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipPos;

            uint minRefine = uint.MaxValue;
            foreach (var pEquipPos in list)
            {
                if (pEquipPos.refine < minRefine)
                {
                    minRefine = pEquipPos.refine;
                }
            }

            SysPurify sysPurify = null;
            do
            {
                sysPurify = BaseDataMgr.instance.GetDataById<SysPurify>(minRefine);
                minRefine--;
            } while (sysPurify != null && sysPurify.target.Length == 0);

            // minRefine ends one below the row where the walk down stopped, so adding one gives
            // that row's level back; at level 0 the unsigned wrap from the decrement is undone by
            // this add.
            uint step = minRefine + 1;
            do
            {
                step++;
                sysPurify = BaseDataMgr.instance.GetDataById<SysPurify>(step);
            } while (sysPurify != null && sysPurify.target.Length == 0);

            int reached = 0;
            foreach (var pEquipPos in list)
            {
                if (pEquipPos.refine >= step)
                    reached++;
            }

            nextAtt = GetTargetAtts(sysPurify, reached);
        }

        /// <summary>
        /// With a null row or one with no target it returns the text for key RefineView_2500.
        /// Otherwise it formats the row's star into RefineView_2600 and adds "(reached/total)", for
        /// example "(3/8)" with the count coloured, when num is given; the default num of -1
        /// colours the whole tip instead.
        /// </summary>
        private string GetTargetAtts(SysPurify vo, int num = -1)
        {
            if (vo == null || vo.target.Length == 0)
                return LanguageManager.GetWord("RefineView_2500");

            var targets = vo.target;
            string tip = string.Format(LanguageManager.GetWord("RefineView_2600"), vo.star);
            if (num >= 0)
            {
                tip += string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", num), Singleton<RoleMode>.Instance.equipPos.Count);
            }
            else
            {
                tip = string.Format("[0ea4cf]{0}[-]", tip);
            }
            return string.Format("[8b7560]{0}[-]", tip);
        }

        private void onRefineStopClick(GameObject go)
        {
            StopAutoRefine();
        }

        /// <summary>
        /// Breakthrough request. Here needCosts holds goods_tu rows 1 and up, so needCosts[0] is
        /// the first material and only that row is checked. When it is held, Request14_46 is sent
        /// with false; when it is short, the player gets either the guide view or an auto-buy
        /// dialog whose confirm sends the request with true.
        /// </summary>
        private void onRefineUpClick(GameObject go)
        {
            // Gold check for the breakthrough. isGoldEnough is left to handle any notice to the
            // player.
            if (!GoodsConst.isGoldEnough((int)BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine).goods_tu[0][1]))
            {
                return;
            }

            uint goldId = needCosts[0][0];
            uint goldCount = needCosts[0][1];
            int goldIdNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goldId);
            // Prefers the type 5 shop entry and falls back to type 1 when there is none, or when
            // the type 5 entry has count <= 0 while its sum is non-zero. The same choice appears
            // in doRefine and showMessage, and mallType is used only for it.
            PCustomDataType.PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, goldId);
            byte mallType = 5;
            if (pLimitGoods == null)
            {
                mallType = 1;
                pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goldId);
            }
            if (mallType == 5 && pLimitGoods.count <= 0 && pLimitGoods.sum != 0)
            {
                mallType = 1;
                pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goldId);
            }
            if (goldIdNum < goldCount)
            {
                if (!Singleton<RefineMode>.Instance.AutoBuyItem)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goldId);
                }
                else
                {
                    if (Singleton<RefineMode>.Instance.AutoBuyTips)
                    {
                        if (Singleton<RefineMode>.Instance.itemList.IndexOf(pLimitGoods.id) != -1)
                        {
                            isCanRefine++;
                        }
                        else if (Singleton<RefineMode>.Instance.itemList.IndexOf(pLimitGoods.id) == -1)
                        {
                            Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose(goldId, "stren_upgrade_Item" + goldId, false,
                                () =>
                                {
                                    Singleton<RefineControl>.Instance.Request14_46(curEquipPos.pos, true);
                                });
                        }
                    }
                }
            }
            else if (goldIdNum >= goldCount)
            {
                Singleton<RefineControl>.Instance.Request14_46(curEquipPos.pos, false);
            }
        }

        /// <summary>
        /// Outside TW_CHECK the auto loop needs canUseAutoRefine, and otherwise a pay-mall alert is
        /// offered instead. Recording the equipment id lets doAutoRefine stop if the selection
        /// changes while the loop runs.
        /// </summary>
        private void onRefineAutoClick(GameObject go)
        {
            if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                if (!canUseAutoRefine)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("RefineView_2700") + "(" + LanguageManager.GetWord("RefineView_1900") + ")", "BUY_VIGOUR",
                        () =>
                        {
                            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
                        }, LanguageManager.GetWord("FiveRefineRewardView_200"), null, LanguageManager.GetWord("FiveRefineRewardView_300"));
                    return;
                }
                isDoingAuto = canUseAutoRefine;
                curAutoRefineEquiptId = curEquip.id;
                doRefine();
            }
            else
            {
                isDoingAuto = true;
                curAutoRefineEquiptId = curEquip.id;
                doRefine();
            }
        }

        /// <summary>
        /// True when any buff of type 17 has an end time still ahead of realtimeSinceStartup;
        /// doRefine then refines without the materials and Update shows that buff's countdown.
        /// </summary>
        private bool haveUnlimitBuff
        {
            get
            {
                float time;
                foreach (BuffData bufferVo in MeVo.instance.Buffer)
                {
                    if (bufferVo.buffVo.type == 17)
                    {
                        time = bufferVo.endTime - UnityEngine.Time.realtimeSinceStartup;
                        if (time > 0)
                            return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Runs every frame and does nothing until Init has bound buff1. The two buff labels are
        /// hidden each frame and shown again only when a matching buff is found, so an expired
        /// buff's label disappears without any other call.
        /// </summary>
        public override void Update()
        {
            if (!IsOpened || !gameObject.activeSelf || buff1 == null) return;
            base.Update();
            EffectUpdateData();

            NGUITools.SetActive(buff1, false);
            NGUITools.SetActive(buff2, false);
            autoBuy.SetActive(autoShowState);
            starDesc.SetActive(true);

            // In breakthrough mode the buff labels stay hidden and the auto-buy toggle is forced
            // visible.
            if (refineBtn_up.gameObject.activeSelf)
            {
                autoBuy.SetActive(true);
                return;
            }


            // seen counts matching buffs rather than kinds, so the scan ends after any two buffs
            // of type 17 or 18, for example two of type 17.
            int seen = 0;
            foreach (BuffData buff in MeVo.instance.Buffer)
            {
                if (buff.buffVo.type == 17)
                {
                    float time = buff.endTime - UnityEngine.Time.realtimeSinceStartup;
                    if (time > 0)
                    {
                        buff2.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RefineView_2800"), TimeUtil.GetTimeHhmmss((int)time)));
                        NGUITools.SetActive(buff2, true);
                        autoBuy.SetActive(false);
                    }
                    seen++;
                }
                if (buff.buffVo.type == 18)
                {
                    if (buff.pBuff.val > 0)
                    {
                        buff1.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RefineView_2900"), buff.pBuff.val));
                        NGUITools.SetActive(buff1, true);
                        starDesc.SetActive(false);
                    }
                    seen++;
                }
                if (seen == 2) break;
            }
        }

        /// <summary>
        /// HandleAfterOpenView creates each effect only when its reference is null, so clearing
        /// both references here makes the next open create them again.
        /// </summary>
        private void DestroyEffect()
        {
            if(_bodyEffect1!= null)
            {
                _bodyEffect1 = null;
            }
            if(_bodyEffect != null)
            {
                _bodyEffect = null;
            }
        }
        /// <summary>
        /// _bodyEffect is attached to stars[4] and _bodyEffect1 to stars[8], the two star slots
        /// that updateStars draws with the star05 sprite.
        /// </summary>
        private GameObject _bodyEffect;
        private GameObject _bodyEffect1;

        private GameObject EffectGo1;
        private GameObject EffectGo11;
        private GameObject EffectGo2;
        private GameObject EffectGo22;

        /// <summary>
        /// The effects load asynchronously, so the child objects are looked up again each frame
        /// until found; once found, the inner "1" child is held at scale 0.84 and the clone root at
        /// 1 on every frame.
        /// </summary>
        private void EffectUpdateData()
        {
            if(_bodyEffect!=null)
            {
                if(EffectGo1!=null)
                {
                    if(EffectGo1.transform.localScale.x!=0.84f)
                    {
                        EffectGo1.transform.localScale = new Vector3(0.84f,0.84f,0.84f);
                    }
                }
                else
                    EffectGo1 = NGUITools.FindChild(_bodyEffect, "30084(Clone)/1");
                if (EffectGo11 != null)
                {
                    if(EffectGo11.transform.localScale.x!=1.0f)
                    {
                        EffectGo11.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                }
                else
                    EffectGo11= NGUITools.FindChild(_bodyEffect, "30084(Clone)");
            }
       
            if(_bodyEffect1!=null)
            {
                if(EffectGo2!=null)
                {
                    if(EffectGo2.transform.localScale.x!=0.84f)
                    {
                        EffectGo2.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
                    }
                }
                else
                    EffectGo2 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)/1");
                if (EffectGo22 !=null)
                {
                    if(EffectGo22.transform.localScale.x!=1.0f)
                    {
                        EffectGo22.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }
                }
                else
                    EffectGo22 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)");
            }
        
        }

        private void onRefineClick(GameObject go)
        {
            doRefine();
        }

        /// <summary>
        /// Removes from RefineMode.itemList only the ids approved for a single refine. The inner
        /// loop breaks right after Remove, because changing the list while the foreach is still
        /// running over it would throw; only one occurrence of each id is removed.
        /// </summary>
        void ClearItemList()
        {
            foreach (var id in itemOneList)
            {

                foreach (var listedId in Singleton<RefineMode>.Instance.itemList)
                {
                    if (id == listedId)
                    {
                        Singleton<RefineMode>.Instance.itemList.Remove(listedId);
                        break;
                    }
                }
            }
            itemOneList.Clear();
            IdList.Clear();
        }

        /// <summary>
        /// Shows the auto-buy prompt for one goods id. On confirm it counts that row as satisfied
        /// and records the approval: with the dialog's no-more-tips box ticked it goes only into
        /// RefineMode.itemList, and otherwise into itemOneList as well, so it lasts one refine. It
        /// then prompts for the next row or re-runs doRefine.
        /// </summary>
        void showMessage(uint itemId, uint goodsid)
        {
            PCustomDataType.PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsid);
            Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose(goodsid, "Refine_equip" + itemId * 100, true,
                () =>
                {
                    isCanRefine++;

                    // The no-more-tips box is read from the dialog found under this view's
                    // grandparent; if that dialog cannot be found, the pending approvals are
                    // dropped and the auto loop stops.
                    if (gameObject.transform.parent.parent.Find("ConfirmView2(Clone)") != null)
                    {
                        var f = NGUITools.FindChild(gameObject.transform.parent.parent.Find("ConfirmView2(Clone)").gameObject, "tanchuang1/notTips/ckb_danxuan_gou").gameObject;

                        if (f.GetComponent<UIToggle>().value)
                        {
                            Singleton<RefineMode>.Instance.itemList.Add(itemId);
                        }
                        else
                        {
                            Singleton<RefineMode>.Instance.itemList.Add(itemId);
                            itemOneList.Add(itemId);
                        }
                    }
                    else
                    {
                        ClearItemList();
                        StopAutoRefine();
                        return;
                    }



                    // Example with two short rows A and B: doRefine prompts for A only. Confirming
                    // A brings isCanRefine to 1, which is below 2, so the loop skips A at i = 0,
                    // finds B at i = 1, records A in IdList and prompts for B. Confirming B brings
                    // it to 2, and doRefine recounts with both approved and sends the request.
                    if (isCanRefine < needCosts.Length)
                    {
                        for (int i = 0; i < needCosts.Length; i++)
                        {
                            if (needCosts[i][0] != goodsid)
                            {
                                if (!IdList.Contains(goodsid))
                                {
                                    IdList.Add(goodsid);
                                    goodsid = needCosts[i][0];
                                }
                                break;
                            }
                        }
                        PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, goodsid);
                        byte mallType = 5;
                        if (limitGoods == null)
                        {
                            mallType = 1;
                            limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsid);
                        }
                        if (mallType == 5 && limitGoods.count <= 0 && limitGoods.sum != 0)
                        {
                            mallType = 1;
                            limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsid);
                        }
                        showMessage(limitGoods.id, goodsid);
                    }
                    else
                    {
                        doRefine();
                    }


                },
                () =>
                {
                    // Both the cancel and close callbacks drop the one-time approvals and end any
                    // auto loop.
                    ClearItemList();
                    StopAutoRefine();
                },
                () =>
                {
                    ClearItemList();
                    StopAutoRefine();
                });
        }

        /// <summary>
        /// 执行提升动作
        /// </summary>
        /// <param name="isContinue">自动提升器调用</param>
        /// <returns>是否执行触发了请求，当资源不足时，returnfalse，其他情况都return true</returns>
        private bool doRefine(bool isContinue = false)
        {
            // IsGuideClose stays false while any gate below turns the refine away and is set true
            // only once the material checks are done. The gates run in order: a selected
            // equipment, below max level, enough gold for the next level, then no pending stop
            // from running out of protect or lucky items.
            IsGuideClose = false;

            if (curEquip == null)
            {
                return false;

            }

            if (curEquipPos.refine >= maxRefineLv)
            {
                MessageManager.Show(LanguageManager.GetWord("RefineView_300"));
                return false;
            }

            if (!GoodsConst.isGoldEnough(RefineMode.Instance.GetCostMoney(curEquipPos.refine + 1)))
            {
                return false;
            }

            if (isStopAutoMyjz)
            {
                return false;
            }

            if (isStopAutoLucky)
            {
                return false;
            }


            // Marked before the lucky dialog check so that the dialog's confirm handler knows to
            // call back into this method.
            isDoRefine = true;


            // With lucky use on, the dialog toggle off and no confirmation since the last refine,
            // the dialog opens with the draft reset to the committed count. It returns true so an
            // auto loop caller does not treat the pause as running short.
            if (ckbAutoLucky.value && !tipViewToggle.value && !iscanDoRefineByLucky)
            {
                currentLuckyfuNumTipView = currentLuckyfuNum;
                tipView.SetActive(true);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
                SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]);
                tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + sysItemVo.other;
                tipViewTips.text = string.Format(LanguageManager.GetWord("RefineView_2000"), count, sysItemVo.name);

                luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                UILabel ss = viewRate;
                string v = $"[8b7560]{LanguageManager.GetWord("RefineView_3000")}[-]" +
                $"[5e4641]{rate.text + ColorUtils.GetColorText("[1aba00]", $"  +{luckyRate * currentLuckyfuNumTipView / 100f}" + "%")}[-]";
                viewRate.text =v ;
                ss.text = v;
                return true;
            }
            else if (tipView.activeSelf)
            {
                return true;
            }
            


            // Recounts from zero each time. A row counts when the bag holds enough, when its shop
            // entry is already approved in RefineMode.itemList, or when auto-buy is on with
            // AutoBuyTips off, in which case the server buys it through the request's auto-buy
            // flag. Only the first unapproved short row opens a prompt, and showMessage chains the
            // rest.
            if (needCosts != null)
            {
                isCanRefine = 0;
                bool buyDialogShown = false;
                for (int i = 0; i < needCosts.Length; i++)
                {
                    uint goodsid = needCosts[i][0];

                    uint goodsNum = needCosts[i][1];

                    int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsid);
                    PCustomDataType.PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, goodsid);
                    byte mallType = 5;
                    if (pLimitGoods == null)
                    {
                        mallType = 1;
                        pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsid);
                    }
                    if (mallType == 5 && pLimitGoods.count <= 0 && pLimitGoods.sum != 0)
                    {
                        mallType = 1;
                        pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsid);
                    }

                    if (haveNum >= goodsNum)
                    {
                        isCanRefine++;
                    }
                    else if (haveNum < goodsNum && !haveUnlimitBuff)
                    {
                        if (!Singleton<RefineMode>.Instance.AutoBuyItem)
                        {
                            // A manual refine opens the guide view and ends the auto flag; an auto
                            // caller just gets false, and doAutoRefine then stops the loop.
                            if (!isContinue)
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsid);
                                isDoingAuto = false;
                            }
                            return false;
                        }
                        else
                        {
                            if (Singleton<RefineMode>.Instance.AutoBuyTips)
                            {
                                if (Singleton<RefineMode>.Instance.itemList.IndexOf(pLimitGoods.id) != -1)
                                {
                                    isCanRefine++;
                                }
                                else if (Singleton<RefineMode>.Instance.itemList.IndexOf(pLimitGoods.id) == -1 && !buyDialogShown)
                                {
                                    showMessage(pLimitGoods.id,goodsid);
                                    buyDialogShown = true;

                                }
                                if (isCanRefine >= needCosts.Length)
                                {
                                    break;
                                }
                                //跳出for循环，经往回走执行提升 ps:在showmessage中执行
                            }
                            else
                            {
                                isCanRefine++;
                            }
                        }
                    }
                }
            }
         
            IsGuideClose = true;
            // The iterations with i < 5 reset isHint before the scan. From index 5 to 10 the scan
            // looks for star i drawn as "star02" next to star i + 1 drawn as "star01"; a match at
            // i = 6 builds the warning from the numbers 7, 8 and 6 and stops the scan.
            for (int i = 0; i < 11; i++)
            {
                sn = FindInChild<UISprite>("stars/" + i);
                sl = FindInChild<UISprite>("stars/" + (i + 1));
                if (i >= 5 && i < 11)
                {
                    if (sl.GetComponent<UISprite>().spriteName == "star01" && sn.GetComponent<UISprite>().spriteName == "star02")
                    {
                        str = LanguageManager.GetWord("RefineView_3100") + "[f60001]" + (i+1) + "[-]" + LanguageManager.GetWord("RefineView_3200") + "[f60001]" + (i + 2) + "[-]" + LanguageManager.GetWord("RefineView_3300") + "[f60001]" + i + "[-]" +LanguageManager.GetWord("RefineView_3400");
                        isHint = true;
                        break;
                    }
                }
                else
                    isHint = false;
            }
            if (!isHint)
            {
                // With every row satisfied, or a type 17 buff active, the request goes out and the
                // one-time approvals are dropped. If rows are still waiting on a prompt, nothing
                // is sent now and showMessage calls back into this method later.
                if (isCanRefine >= needCosts.Length || haveUnlimitBuff)
                {
                    requestRefine();
                    ClearItemList();
                }
            }
            else
            {
                    // The warning dialog sends the request on confirm and stops the auto loop on
                    // cancel or close; the one-time approvals are cleared right away, before the
                    // player answers.
                    if (isCanRefine >= needCosts.Length || haveUnlimitBuff)
                    {
                        ConfirmMgr.Instance.ShowCommonAlertAndClose(str, string.Empty, requestRefine,
                            "确定", StopAutoRefine,
                            "取消", StopAutoRefine);
                        ClearItemList();
                    }
                }
            // Clearing this makes the next refine with lucky use on open the dialog again, and
            // clearing isDoRefine means a later confirm does not resume this pass.
            iscanDoRefineByLucky = false;
            isDoRefine = false;
            return true;
        }


        /// <summary>
        /// Sends the slot position, the auto-buy setting, the protect toggle and the lucky count,
        /// which is 0 when lucky use is off and is otherwise cast to ushort. The waiting view opens
        /// only for a manual refine, so the auto loop does not cover the screen each half second.
        /// </summary>
        private void requestRefine()
        {
            if (!ckbAutoLucky.value)
            {
                Singleton<RefineControl>.Instance.Request14_3(curEquip.pos,
                                                              RefineMode.Instance.AutoBuyItem,
                                                              ckbAutoMyjz.value,
                                                              0);

            }
            else
            {
                Singleton<RefineControl>.Instance.Request14_3(curEquip.pos,
                                                            RefineMode.Instance.AutoBuyItem,
                                                            ckbAutoMyjz.value,
                                                            (ushort)currentLuckyfuNum);
            }

            //显示等待
            if (!isDoingAuto)
                Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// Must stay the mirror of CancelUpdateHandler, or a closed view would keep receiving
        /// selections and data events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            SimpleEquipList.Instance.EquipSelectHandler += selectEquip;

            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            SimpleEquipList.Instance.EquipSelectHandler -= selectEquip;

            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Goods changes refresh the target progress and the item counts, a fortune change
        /// refreshes only the gold colour, and RefineMode code 100 refreshes everything before
        /// continuing the auto loop. updateMyjzItem and updateLuckyItem run before doAutoRefine, so
        /// an item that ran out has already stopped the loop by the time doAutoRefine checks
        /// isDoingAuto.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                GetAtt(out nextAtt);
                nexttips.text = nextAtt;
                updateItem();
                SimpleEquipList.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                updateGold();
                SimpleEquipList.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<RefineMode>.Instance && code == 100)
            {

                GetAtt(out nextAtt);
                nexttips.text = nextAtt;
                updateAll();
                updateMyjzItem(true);
                updateLuckyItem(true);

                SimpleEquipList.Instance.UpdateUpTip();
                doAutoRefine();
            }
        }

        /// <summary>
        /// A null goods, meaning an empty slot, changes nothing. Moving to a different slot turns
        /// lucky use off, and passing false makes both item checks run even when their toggles are
        /// off.
        /// </summary>
        private void selectEquip(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            if (pGoods != null)
            {
                if (curEquipPos != null && curEquipPos != equipPos)
                    ckbAutoLucky.value = false;
                curEquip = pGoods;
                curEquipPos = equipPos;
                updateAll();
                updateMyjzItem(false);
                updateLuckyItem(false);
            }
        }

        /// <summary>
        /// canUp shows only the breakthrough button. Otherwise, while idle the manual and auto
        /// buttons show, and while the auto loop runs only the stop button shows.
        /// </summary>
        private void setButton(bool canUp)
        {
            refineBtn_up.SetActive(canUp);

            refineBtn.SetActive(!canUp && !isDoingAuto);
            refineBtn_auto.SetActive(!canUp && !isDoingAuto);
            refineBtn_stop.SetActive(!canUp && isDoingAuto);
        }

        //===============细化=====================
        public void updateAll()
        {
            // Both purify and purifynow are the next level's row; a missing row leaves myjzItem as
            // it was and sets the lucky item to the fixed fallback id.
            if (curEquip == null) return;

            needCosts = RefineMode.Instance.GetItemCost(curEquipPos.refine + 1);

            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);
            string nameColor;
            Color realColor;
            GoodsConst.GetNameColor(curEquip.goodsId, out nameColor, out realColor);
            uint refine = curEquipPos.refine;
            updateStars(curEquipPos);
            SysPurify purify = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine + 1);

            SysPurify purifynow = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine + 1);
            if (purify != null)
            {
                myjzItem = purify.goods_hold;

                if (myjzItem.Length > 0)
                    myjzItemName = BaseDataMgr.instance.getGoodsVo(myjzItem[0]).name;
            }
            // A null text hides the grade label when refineGrade is 0.
            labReborn.text = curEquipPos.refineGrade == 0 ? null : string.Format(LanguageManager.GetWord("RefineView_3500"), curEquipPos.refineGrade);

            ckbAutoMyjz.SetActive(myjzItem != null && myjzItem.Length > 0);
            if (purifynow != null)
            {

                myluckyItem[0] = purifynow.goods_lucky;
            }
            else
            {
                myluckyItem[0] = 100327;//渚璨护身符

            }
            currentLuckyItemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
            NGUITools.SetActive(needLvl, false);


            TweenPosition tweenP = refineBtn.GetComponent<TweenPosition>();

            if (refine < maxRefineLv)
            {
                // A breakthrough is pending when the level is a multiple of 12 above the completed
                // grades: level 12 at grade 0 gives 0 < 12, so it is pending; after the
                // breakthrough, at grade 1, 12 < 12 fails and normal refining toward 13 resumes;
                // level 0 at grade 0 is never pending.
                if (curEquipPos.refine % 12 == 0 && curEquipPos.refineGrade * 12 < curEquipPos.refine)
                {
                    NGUITools.SetActive(needLvl, true);
                    setButton(true);
                    autoBuy.value = false;
                    autoShowState = false;
                    NGUITools.SetActive(rate, false);
                    ckbAutoLucky.SetActive(false);
                    itemLucky.SetActive(false);
                    // The required level comes from the next row's level field and is shown
                    // through RoleRebornMode; the breakthrough button works only once the player's
                    // level reaches it.
                    needLvl.text = string.Format(LanguageManager.GetWord("RefineView_3600"), Singleton<RoleRebornMode>.Instance.GetShowLv(purify.level));
                    refineBtn_up.enabled = MeVo.instance.Level >= purify.level;
                    var purifyFather = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine);

                    // Drops row 0 of goods_tu, which holds the gold that updateGold and
                    // onRefineUpClick read, so a goods_tu of 3 rows gives 2 material rows here.
                    needCosts = new uint[purifyFather.goods_tu.Length - 1][];
                    for (int i = 1; i < purifyFather.goods_tu.Length; i++)
                    {
                        needCosts[i - 1] = purifyFather.goods_tu[i];
                    }
                }
                else
                {

                    setButton(false);
                    autoShowState = true;
                    NGUITools.SetActive(rate, true);
                    ckbAutoLucky.SetActive(true);
                    itemLucky.SetActive(true);
                    // The slot's extra rate is stored in hundredths of a percent: a val of 250 is
                    // shown as "+2.5%" after the base rate.
                    float getRateValue = RefineMode.Instance.GetRate(refine + 1) / 100;
                    float shownRate = CommonMode.Instance.GetfloatMinValue(getRateValue);
                    string addRate = string.Empty;
                    if (RefineMode.Instance.ListAddRate != null)
                    {
                        var val = RefineMode.Instance.ListAddRate.Find(o => o.key == curEquipPos.pos);
                        if (val != null)
                        {
                            uint rate = val.val;
                            if (rate != 0)
                            {
                                addRate = ColorUtils.GetColorText("[1aba00]", "+" + (float)rate / 100 + "%");
                            }

                        }
                    }
                    rate.text = $"[5e4641]{shownRate}%[-]{addRate}";

                    if (!ckbAutoLucky.value)
                    {
                        NGUITools.SetActive(luckyRateGo, false);
                        NGUITools.SetActive(luckyRateLabel, false);
                    }
                    else
                    {
                        NGUITools.SetActive(luckyRateGo, true);
                        NGUITools.SetActive(luckyRateLabel, true);
                    }

                    // A goods_lucky of 0 on the next row means no lucky item for this level, so
                    // the toggle and icon are hidden.
                    if (myluckyItem[0] != 0)
                    {
                        luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                        luckyRateLabel.text = ColorUtils.GetColorText("[1aba00]", $"+{luckyRate * currentLuckyfuNum / 100f}" + "%");
                    }
                    else
                    {
                        ckbAutoLucky.SetActive(false);
                        itemLucky.SetActive(false);
                    }


                    refineBtn.label.text = LanguageManager.GetWord("RefineView_3700");
                    refineBtn.isEnabled = true;
                    // The button's TweenPosition from and to serve as two fixed layouts, from for
                    // a normal level and to for max level.
                    refineBtn.transform.localPosition = tweenP.from;
                }
                showItem.SetActive(true);
                NGUITools.SetActive(fightpoint, true);
            }
            else
            {
                // At max level the costs, rate, preview attributes and auto button are hidden and
                // the main button is disabled with the key RefineView_1000 text.
                ckbAutoLucky.SetActive(false);
                itemLucky.SetActive(false);
                setButton(false);
                showItem.SetActive(false);
                refineBtn.label.text = LanguageManager.GetWord("RefineView_1000");
                refineBtn.isEnabled = false;
                refineBtn.transform.localPosition = tweenP.to;
                btnAutoRefine.SetActive(false);
                NGUITools.SetActive(rate, false);
                NGUITools.SetActive(fightpoint, false);

            }
            updateItem();

            updateGold();
            updateEquip();
        }



        /// <summary>
        /// Both icons show the same goods and the same enhancement label; only the attributes and
        /// tips differ.
        /// </summary>
        private void updateEquip()
        {
            itemNow.GoodsInfo = curEquip;
            itemNow.updateGoodsSprite();
            itemNext.GoodsInfo = curEquip;
            itemNext.updateGoodsSprite();

            if (curEquipPos.stren == 0)
            {
                itemNow.FindChild("stren").GetComponent<UILabel>().text = string.Empty;
                itemNext.FindChild("stren").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                itemNow.FindChild("stren").GetComponent<UILabel>().text = "+" + curEquipPos.stren.ToString();
                itemNext.FindChild("stren").GetComponent<UILabel>().text = "+" + curEquipPos.stren.ToString();
            }

            uint refine = curEquipPos.refine;
            // The preview works on a deep copy, so raising its level cannot touch the real slot
            // state; at max level the copy keeps the current level and the preview icon is hidden.
            PCustomDataType.PEquipPos clonePos = curEquipPos.DeepCopy();
            TweenPosition tweenP = itemNow.GetComponent<TweenPosition>();
            if (refine < maxRefineLv)
            {
                clonePos.refine++;
                itemNext.SetActive(true);
                itemNow.transform.localPosition = tweenP.from;
            }
            else
            {
                itemNext.SetActive(false);
                itemNow.transform.localPosition = tweenP.to;
            }
            setEquipTips(itemNow, curEquipPos);
            setEquipTips(itemNext, clonePos);

            // Each attribute is shown as the gain from the current level to the next, for example
            // attack 100 becoming 120 shows "+20"; a key that exists only at the next level shows
            // its full value.
            var curAttr = RefineMode.Instance.GetAttrAddByPGoods(curEquip.goodsId, clonePos);
            var preAttr = RefineMode.Instance.GetAttrAddByPGoods(curEquip.goodsId, curEquipPos);
            string showText = String.Empty;
            foreach (var vce in curAttr.Keys)
            {
                if (preAttr.ContainsKey(vce))
                {
                    showText = "[1aba00]" + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(vce) + ": +" + (curAttr[vce] - preAttr[vce]) + "[-]";
                }
                else
                {
                    showText = "[1aba00]" + Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(vce) + ": +" + curAttr[vce] + "[-]";
                }

            }

            // In breakthrough mode the gain label is hidden, since the next level is not a normal
            // refine.
            if (!refineBtn_up.gameObject.activeSelf)
            {
                NGUITools.SetActive(fightpoint, true);
                fightpoint.text = showText;
            }
            else
            {
                NGUITools.SetActive(fightpoint, false);
            }
        }


        /// <summary>
        /// The lambda captures equipPos, so itemNext opens tips for the preview level while itemNow
        /// shows the real one.
        /// </summary>
        private void setEquipTips(ItemContainer it, PCustomDataType.PEquipPos equipPos)
        {

            it.onClick = (go) =>
            {
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(curEquip, EquiptTipsState.NoBtns, Com.Game.Module.Tips.PopupRule.A_AutoRule, it.gameObject, MeVo.instance.Id, false, equipPos);

            };
        }


        //===========显示循环次数

        private void updateStars(PCustomDataType.PEquipPos _equipPos)
        {
            // mode is the number of stars lit in the current ring. Level 17 gives 5, lighting
            // stars 0 to 4; level 12 gives 12 at grade 0 (pending breakthrough) and 0 at grade 1.
            int mode = (int)(_equipPos.refine % 12);
            if (mode == 0 && _equipPos.refineGrade * 12 < _equipPos.refine)
                mode = 12;
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].IsGray = false;
                if (mode <= i)
                {
                    // Stars 4 and 8 always use the star05 sprite and are greyed while unlit; the
                    // others switch between star03 unlit and star07 lit.
                    if (i == 8)
                    {
                        stars[i].spriteName = "star05";
                        stars[i].IsGray = true;
                    }
                    else if (i == 4)
                    {
                        stars[i].spriteName = "star05";
                        stars[i].IsGray = true;
                    }
                    else
                    {
                        stars[i].spriteName = "star03";
                    }
                }
                else
                {
                    if (i == 8)
                    {
                        stars[i].spriteName = "star05";
                    }
                    else if (i == 4)
                    {
                        stars[i].spriteName = "star05";
                    }
                    else
                    {
                        stars[i].spriteName = "star07";
                    }
                }
            }
        }



        /// <summary>
        /// First checks that the bag still holds the committed lucky count. If not, lucky use is
        /// turned off with a message, and a running auto loop is stopped with isStopAutoLucky set
        /// so doRefine refuses further passes. After that it lays out and fills the material,
        /// protect and lucky slots.
        /// </summary>
        private void updateItem()
        {
            bool haveMyjz = false;
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0])< currentLuckyfuNum&& ckbAutoLucky.value == true)
            {
                if (!isAutoUseLucky && isDoingAuto)
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineView_3800") + LanguageManager.GetWord("RefineView_1400"));
                    ckbAutoLucky.value = false;
                    isStopAutoLucky = true;
                    StopAutoRefine();
                }
                else if (!isAutoUseLucky)
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineView_3900") + LanguageManager.GetWord("RefineView_1500"));
                    ckbAutoLucky.value = false;
                }
                isAutoUseLucky = false;
                ckbAutoLucky.value = false;
            }
            if (curEquipPos.refine < maxRefineLv)
                myluckyItem[1] = (uint)currentLuckyfuNum;
            myluckyItem[1] = (uint)currentLuckyfuNum;
            for (int slot = 0; slot < 4; slot++)
            {
                // The grid and auto-buy offsets depend on which of the protect and lucky toggles
                // are visible, and on the star count when protect is hidden; with both hidden the
                // row is centred.
                if (!ckbAutoMyjz.gameObject.activeSelf)
                {
                    itemProtec.gameObject.SetActive(false);
                    int mode = (int)(curEquipPos.refine % 12);
                    if (mode == 0 && curEquipPos.refineGrade * 12 < curEquipPos.refine)
                        mode = 12;
                    if (mode < 9)
                    {
                        itemGrid.transform.parent.localPosition = new Vector2(-175f, -148f);
                        autoBuy.transform.localPosition = new Vector2(-213f, -223f);
                    }
                    else
                    {
                        itemGrid.transform.parent.localPosition = new Vector2(-200f, -148f);
                        autoBuy.transform.localPosition = new Vector2(-258f, -223f);
                    }
                }
                else
                {
                    itemGrid.transform.parent.localPosition = new Vector2(-200f, -148f);
                    autoBuy.transform.localPosition = new Vector2(-258f, -223f);
                }

                if (!ckbAutoMyjz.gameObject.activeSelf && !ckbAutoLucky.gameObject.activeSelf)
                {
                    itemGrid.transform.parent.localPosition = new Vector2(-70f, -148f);
                    autoBuy.transform.localPosition = new Vector2(-110f, -223f);
                }

                ItemContainer item = useItems[slot];


                if (needCosts != null && needCosts.Length > slot)
                {
                    //当前强化需要的材料1

                    UpdateOneItem(item, needCosts[slot]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }

                //转化石
                if (myjzItem != null && myjzItem.Length > 0 && !haveMyjz)
                {
                    haveMyjz = true;
                    UpdateProtecItem(itemProtec, myjzItem);
                }

                //奇异水晶
                var purifyNow = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine + 1);
                if (purifyNow != null)
                {
                    if (purifyNow.goods_lucky > 0)
                    {
                        if (curEquipPos.refine < maxRefineLv)
                        {
                            if (curEquipPos.refine % 12 == 0 && curEquipPos.refineGrade * 12 < curEquipPos.refine)
                            {
                                itemLucky.SetActive(false);
                                ckbAutoLucky.SetActive(false);
                            }
                            else
                            {
                                ckbAutoLucky.SetActive(true);
                                UpdateLuckyItem(itemLucky, myluckyItem);
                            }
                        }
                        else
                        {
                            itemLucky.SetActive(false);
                            ckbAutoLucky.SetActive(false);
                        }
                    }
                    else
                    {
                        itemLucky.SetActive(false);
                        ckbAutoLucky.SetActive(false);
                    }


                }
                else
                {
                    itemLucky.SetActive(false);
                    ckbAutoLucky.SetActive(false);
                }
            }
            // Repositioning after the loop closes the gaps left by hidden material slots.
            itemGrid.Reposition();
        }


        /// <summary>
        /// Shows have/need on the protect slot, coloured red when the bag holds fewer than needed.
        /// </summary>
        private void UpdateProtecItem(ItemContainer ic, uint[] cost)
        {
            ic.gameObject.SetActive(true);
            ic.setGoods(cost[0]);
            ic.updateGoodsSprite();

            uint needNum = cost[1];
            int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);

            ic.labelNumber.text = ColorUtils.GetColorText(needNum > haveNum ? "[ee0001]" : "[FFFFFF]", haveNum + "/" + needNum);
        }

        //奇异水晶材料显示
        private void UpdateLuckyItem(ItemContainer ic, uint[] cost)
        {
            ic.gameObject.SetActive(true);
            ic.setGoods(cost[0]);
            ic.updateGoodsSprite();

            uint needNum = cost[1];
            int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);


            ic.labelNumber.text = ColorUtils.GetColorText(needNum > haveNum ? "[ee0001]" : "[FFFFFF]", haveNum + "/" + needNum);
        }

        //提升材料材料显示
        private void UpdateOneItem(ItemContainer ic, uint[] cost)
        {
            ic.gameObject.SetActive(true);
            ic.setGoods(cost[0]);
            ic.updateGoodsSprite();

            uint needNum = cost[1];
            int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);
            // While the global refine stone buff is active, every material except goods 100015
            // shows the StrengthenView_100 text plus the needed count in green instead of
            // have/need.
            if (Singleton<GlobalBuffMode>.Instance.HavRefineStoneBuff() && cost[0] != 100015)
            {
                ic.labelNumber.text = LanguageManager.GetWord("StrengthenView_100") + needNum;
                ic.labelNumber.color = ColorConst.GREEN_COLOR;
            }
            else
            {
                ic.labelNumber.text = haveNum + "/" + needNum;
                if (needNum > haveNum)
                {
                    ic.labelNumber.color = ColorConst.RED_COLOR;
                }
                else
                {
                    ic.labelNumber.color = ColorConst.WHITE_COLOR;
                }
            }
        }

        //转化石
        private void updateMyjzItem(bool autoUpdate = false)
        {
            isStopAutoMyjz = false;
            if (autoUpdate && !ckbAutoMyjz.value)
                return;
            if (ckbAutoMyjz.value && myjzItem != null && myjzItem.Length > 0)
            {
                ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0]);
                isAutoUseMyjz = (ownMyjzCount >= 1);

                if (!isAutoUseMyjz && isDoingAuto)
                {
                    String item = LanguageManager.GetWord("RefineView_1400");
                    MessageManager.Show(myjzItemName + item);
                    ckbAutoMyjz.value = false;
                    isStopAutoMyjz = true;
                    StopAutoRefine();
                }
                else if (!isAutoUseMyjz)
                {
                    String item = LanguageManager.GetWord("RefineView_1500");
                    MessageManager.Show(myjzItemName + item);
                    ckbAutoMyjz.value = false;
                }
            }
        }

        /// <summary>
        /// Turning protect on needs at least one in the bag, and otherwise opens the guide view and
        /// unticks the toggle; a level with no protect item accepts the tick as it is.
        /// </summary>
        private void ckbMyjzOnStateChange(bool state)
        {
            if (state)
            {
                if (myjzItem != null && myjzItem.Length > 0)
                {
                    int btmGetMo = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0]);
                    if (btmGetMo >= 1)
                    {
                        isAutoUseMyjz = true;
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(myjzItem[0]);
                        ckbAutoMyjz.value = false;
                    }

                }
                else
                {
                    isAutoUseMyjz = true;
                }
            }
            else
            {
                isAutoUseMyjz = false;
                isStopAutoMyjz = false;
            }
        }

        //奇异水晶(护幸符)
        private void ckbLuckyOnStateChange(bool state)
        {

            if (state)
            {
                int btmGetMo = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);

                if (btmGetMo >= 1)
                {
                    currentLuckyfuNumTipView = currentLuckyfuNum;
                    tipView.SetActive(true);
                    isAutoUseLucky = true;
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
                    SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]);
                    tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + sysItemVo.other;
                    tipViewTips.text = string.Format(LanguageManager.GetWord("RefineView_2000"), count, sysItemVo.name);
                    NGUITools.SetActive(luckyRateGo, true);
                    luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
                    viewRate.text = $"[8b7560]{LanguageManager.GetWord("RefineView_4000")}[-]" +
                                    $"[5e4641]{rate.text + ColorUtils.GetColorText("[1aba00]", $"  +{luckyRate * currentLuckyfuNumTipView / 100f}" + "%")}[-]";
                    NGUITools.SetActive(luckyRateLabel, true);

                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(myluckyItem[0]);
                    ckbAutoLucky.value = false;
                    NGUITools.SetActive(luckyRateGo, false);
                    NGUITools.SetActive(luckyRateLabel, false);
                }

            }
            else
            {
                isAutoUseLucky = false;
                isStopAutoLucky = false;
                NGUITools.SetActive(luckyRateGo, false);
                NGUITools.SetActive(luckyRateLabel, false);
            }


        }

        /// <summary>
        /// Works like updateMyjzItem, but the bag must hold the committed lucky count rather than
        /// just one.
        /// </summary>
        private void updateLuckyItem(bool autoUpdate = false)
        {
            isStopAutoLucky = false;
            if (autoUpdate && !ckbAutoLucky.value)
                return;
            if (ckbAutoLucky.value && myluckyItem != null && myluckyItem.Length > 0)
            {
                ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
                isAutoUseLucky = (ownMyjzCount >= currentLuckyfuNum);

                if (!isAutoUseLucky && isDoingAuto)
                {
                    String item = LanguageManager.GetWord("RefineView_1400");
                    MessageManager.Show(LanguageManager.GetWord("RefineView_4200") + item);
                    ckbAutoLucky.value = false;
                    isStopAutoLucky = true;
                    StopAutoRefine();
                }
                else if (!isAutoUseLucky)
                {
                    String item = LanguageManager.GetWord("RefineView_1500");
                    MessageManager.Show(LanguageManager.GetWord("RefineView_4300") + item);
                    ckbAutoLucky.value = false;
                }
            }
        }

        /// <summary>
        /// Init appends twelve stars and four slots to these lists, so they are emptied here to
        /// keep a later Init from adding a second set.
        /// </summary>
        public override void Clear()
        {
            stars.Clear();
            useItems.Clear();
            base.Clear();
        }

        /// <summary>
        /// In breakthrough mode the gold comes from row 0 of the current level's goods_tu. Costs of
        /// 100000 and up are shown in units of 10000 through RefineView_4400 using integer
        /// division, so 250000 gives 25; the text is red when the cost is more than the player's
        /// gold.
        /// </summary>
        private void updateGold()
        {
            uint refine = curEquipPos.refine;
            int needGold = RefineMode.Instance.GetCostMoney(refine + 1);
            if (refine % 12 == 0 && curEquipPos.refineGrade * 12 < refine)
            {
                var purify = BaseDataMgr.instance.GetSysPurifyVoByStar(refine);
                needGold = (int)purify.goods_tu[0][1];
            }

            if (needGold >= 100000)
            {
                gold.text = ColorUtils.GetColorText(needGold > MeVo.instance.gold ? "[ee0001]" : "[FFFFFF]", string.Format(LanguageManager.GetWord("RefineView_4400"), needGold / 10000));
            }
            else
            {
                gold.text = ColorUtils.GetColorText(needGold > MeVo.instance.gold ? "[ee0001]" : "[FFFFFF]", needGold.ToString());
            }
        }

        public override ViewLayer layerType => ViewLayer.NoneLayer;


        /// <summary>
        /// Also passed to RulesView by the rule button in Init.
        /// </summary>
        public override int panelID => 124;
        /// <summary>
        /// Resets the auto state on each open and creates the looping effects on stars 4 and 8 if
        /// they do not exist yet. The effects load asynchronously, so each callback destroys its
        /// object when the view has closed in the meantime. Update runs once at the end so the buff
        /// labels are correct before the first frame.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            curAutoRefineEquiptId = 0;
            canUseAutoRefine = MeVo.instance.vip >= 0;
            ckbAutoMyjz.value = false;
            ownMyjzCount = -1;
            if (_bodyEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect(30084.ToString(), Vector3.zero, null, true, (go) =>
               {
                   if (gameObject == null || !IsOpened)
                   {
                       Object.Destroy(go);
                       return;
                   }
                   _bodyEffect = go;
                   _bodyEffect.transform.parent = stars[4].transform;
                   _bodyEffect.transform.localPosition = Vector3.zero;
                   _bodyEffect.transform.localScale = Vector3.one;
                   _bodyEffect.transform.localRotation = Quaternion.identity;
                   _bodyEffect.SetActive(true);
                   EffectGo1 = NGUITools.FindChild(_bodyEffect, "30084(Clone)/1");
                   EffectGo11 = NGUITools.FindChild(_bodyEffect, "30084(Clone)");
                   if (EffectGo1 != null)
                   {
                       if (EffectGo1.transform.localScale.x != 0.84f)
                       {
                           EffectGo1.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
                       }
                   }

                   else
                       EffectGo1 = NGUITools.FindChild(_bodyEffect, "30084(Clone)/1");
                   if (EffectGo11 != null)
                   {
                       if (EffectGo11.transform.localScale.x != 1.0f)
                       {
                           EffectGo11.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                       }

                   }
                   else
                       EffectGo11 = NGUITools.FindChild(_bodyEffect, "30084(Clone)");
                   EffectControler cs = go.GetComponent<EffectControler>();
                   cs.SetLoop(true);
               }, false, false, false, false, true);
            }

            if (_bodyEffect1 == null)
            {
                EffectMgr.Instance.CreateUIEffect(30084.ToString(), Vector3.zero, null, true, (go) =>
             {
                 if (gameObject == null || !IsOpened)
                 {
                     Object.Destroy(go);
                     return;
                 }
                 _bodyEffect1 = go;
                 _bodyEffect1.transform.parent = stars[8].transform;
                 _bodyEffect1.transform.localPosition = Vector3.zero;
                 _bodyEffect1.transform.localScale = Vector3.one;
                 _bodyEffect1.transform.localRotation = Quaternion.identity;
                 _bodyEffect1.SetActive(true);

                 EffectGo2 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)/1");
                 EffectGo22 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)");
                 if (EffectGo2 != null)
                 {
                     if (EffectGo2.transform.localScale.x != 0.84f)
                     {
                         EffectGo2.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
                     }
                 }

                 else
                     EffectGo2 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)/1");
                 if (EffectGo22 != null)
                 {
                     if (EffectGo22.transform.localScale.x != 1.0f)
                     {
                         EffectGo22.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                     }
                 }

                 else
                     EffectGo22 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)");
                 EffectControler cs = go.GetComponent<EffectControler>();
                 cs.SetLoop(true);
             }, false, false, false, false, true);
            }
            Update();
        }

        /// <summary>
        /// Closes the shared equipment list only when it is parented to this view. The auto loop
        /// ends here without updateAll, so a pending timer sees isDoingAuto false and returns.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (SimpleEquipList.Instance.IsOpened && SimpleEquipList.Instance.GetParentPanel().transform == gameObject.transform)
                SimpleEquipList.Instance.CloseView();
            isDoingAuto = false;
            curAutoRefineEquiptId = 0;
        }

        /// <summary>
        /// Stops instead of continuing when auto use is not allowed, no equipment was recorded, max
        /// level is reached or a breakthrough is pending, since a breakthrough uses a different
        /// request.
        /// </summary>
        private void doAutoRefine()
        {
            if (!isDoingAuto)
                return;

            if (!canUseAutoRefine || curAutoRefineEquiptId == 0 || curEquipPos.refine >= maxRefineLv)
            {
                StopAutoRefine();
                return;
            }


            uint refine = curEquipPos.refine;
            if (refine % 12 == 0 && curEquipPos.refineGrade * 12 < refine)
            {
                StopAutoRefine();
                return;
            }

            // The half second delay spaces out the requests; the checks are repeated inside the
            // timer because the view may have closed, the loop may have stopped or the selection
            // may have changed meanwhile.
            vp_Timer.In(0.5f, () =>
            {
                if (gameObject == null || !IsOpened || !isDoingAuto)
                {
                    return;
                }
                if (curEquip.id != curAutoRefineEquiptId)
                {
                    StopAutoRefine();
                    return;
                }

                if (!doRefine(true))
                {
                    StopAutoRefine();
                }
            });
        }

        /// <summary>
        /// Does nothing once the view is closed. When the loop was running, it clears both stop
        /// flags and the recorded id, then calls updateAll so setButton brings the manual buttons
        /// back.
        /// </summary>
        public void StopAutoRefine()
        {
            if (gameObject == null || !IsOpened)
                return;
            if (isDoingAuto)
            {
                isStopAutoMyjz = false;
                isStopAutoLucky = false;
                isDoingAuto = false;
                curAutoRefineEquiptId = 0;
                updateAll();
            }
        }
    }
}
