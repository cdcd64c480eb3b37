/*
 * Drives the equipment strengthening panel: the player picks a slot from SimpleEquipList, and
 * onEquipClick stores it in curSelectEquip/curSelectEquipPos before setEquipInfo fills in the
 * icons, costs and success rate. Clicks go to doEquipStren, which checks gold and materials and
 * then sends a request through StrengthenControl, or first goes through the mall's auto-buy or the
 * guide-to-get view. Results come back as StrengthenMode events to DataUpdateStreng. In auto mode,
 * each success schedules FunAuto 0.2 s later, which calls doEquipStren again, so the loop runs
 * until a failure, a guard or the stop button ends it. Update redraws the buff countdown labels
 * every frame and applies autoShowState to the auto-buy toggle.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.game.module.Role.Tips;
using Assets.Scripts.com.game.module.Role;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Buff;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    /// <summary>
    /// 装备强化
    /// </summary>
    class StrengthenView : BaseView<StrengthenView>
    {
        #region 组件

        public Button btnCer;//强化
        public Button btnCer_10;//强化十次
        #endregion

        #region 文本
        private ItemContainer equipIcon;//装备图标
        private ItemContainer euipNextIcon;//下级装备图标
        private UILabel curProperty;//当前值
        private UILabel curLv;//当前等级
        private UILabel curInfo;//附加属性
        private UILabel rate;//当前成功率
        private UILabel rateAdd;//额外成功率
        private UILabel itemCount;//消耗材料数量
        private UILabel gold;//银两
        private UILabel propLabel;//属性标签
        private UILabel nextStren;//下一级强化吸收的等级
        private Button btnAuto;
        private Button btnStop;
        private Button btnUpgrade;//提升
        #endregion
        private GameObject itemContainer;
        private GameObject goldContainer;
        private GameObject autoBuyGo;//选定装备相关
        /// <summary>
        /// Null until the first slot is selected; onEquipClick sets it together with
        /// curSelectEquipPos, and most refresh and click paths return early while it is null.
        /// </summary>
        private PGoods curSelectEquip;
        private PEquipPos curSelectEquipPos;
        private GameObject consum;
        private UISprite itemIcon;
        private UISprite goldIcon;
        private GameObject container1;
        private GameObject container2;
        private GameObject properSprite;//添加强化后属性显示Sprite控件
        private UILabel buff1;
        private UILabel buff2;
        private GameObject tip;
        private UILabel nexttips;//下级增加属性文字
        private string nextAtt;//下级装备增加属性累计文字
        private bool autoShowState = true;//是否要显示 自动购买
        private Button checkTips;//属性提示按钮

        /// <summary>
        /// Backing field for isAuto; the property setter keeps btnAuto and btnStop showing the
        /// opposite of each other.
        /// </summary>
        private bool _isAuto;
        /// <summary>
        /// Every write also flips the auto and stop buttons, so btnAuto and btnStop must already be
        /// bound by Init before this is assigned.
        /// </summary>
        private      bool isAuto
        {
            get { return _isAuto; }
            set
            {
                _isAuto = value;
                btnAuto.SetActive(!value);
                btnStop.SetActive(value);
            }
        }
        /// <summary>
        /// Number of strengthen attempts sent in one request, used by both the ten-times button and
        /// every round of auto mode.
        /// </summary>
        private const int AUTO_NUM = 10;
        private int[][] stren_att;
        private SysEquipVo _equipVo;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Also passed to RulesView by the rule widget wired in Init, so it selects which rules
        /// text is shown.
        /// </summary>
        public override int panelID
        {
            get { return 2; }
        }

        //存放强化装备 及一键强化后属性总量
        private void GetAtt(out string nextAtt)
        {
            // First finds the lowest stren across all equipment positions; if the list is empty,
            // max stays uint.MaxValue.
            List<PEquipPos> list_equip = Singleton<RoleMode>.Instance.equipPos;
            uint max = uint.MaxValue;
            foreach (PEquipPos equippos in list_equip)
            {
                if (equippos.stren < max)
                    max = equippos.stren;
            }
            // Walks down from that lowest level until a level with a non-empty att table is found,
            // or a lookup returns null. Because max is decremented after each fetch, max ends one
            // below the level that stopped the loop.
            SysStrenthVo strenVo = null;
            do
            {
                strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(max);
                //如果没有属性增加，往下找
                max--;
            } while (strenVo != null && strenVo.att.Length == 0);
            // next restarts at the level found above and is incremented before the first fetch, so
            // the search begins one level higher. Example: the lowest stren is 7, level 7 has att,
            // levels 8 and 9 are empty, and 10 has att, so next ends as 10.
            uint next = max + 1;
            do
            {
                next++;
                strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(next);
            } while (strenVo != null && strenVo.att.Length == 0);
            // Counts how many positions already reach that next attribute level; in the example,
            // pieces at stren 10 or more. The count becomes the progress shown in the tip.
            int maxNum = 0;
            foreach (PEquipPos equippos in list_equip)
            {
                if (equippos.stren >= next)
                {
                    maxNum += 1;
                }
            }
            // If no higher level with attributes exists, strenVo is null and the text falls back to
            // the "no more bonus" wording.
            nextAtt = GetTargetAtts(strenVo, maxNum);
        }
        //存放升至下一级的属性值
        private string GetTargetAtts(SysStrenthVo vo, int num = -1)
        {
            // With no table row, or a row without attributes, the "no more bonus" wording is
            // returned instead of a level.
            if (vo == null || vo.att.Length == 0)
                return LanguageManager.GetWord("StrengthenView_1000");
            int[][] temp = vo.att;
            string attText = string.Format(LanguageManager.GetWord("StrengthenView_1100"), vo.strenlvl);
            // A non-negative num appends "(done/total)" with done coloured, where total is the
            // number of equipment positions. The default of -1 colours the whole text instead.
            // Either way the result is wrapped in an outer NGUI colour tag.
            if (num >= 0)
            {
                attText += string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", num),
                                                           Singleton<RoleMode>.Instance.equipPos.Count);
            }
            else
            {
                attText = string.Format("[0ea4cf]{0}[-]", attText);
            }
            return string.Format("[8b7560]{0}[-]", attText);
        }

        /// <summary>
        /// True while any buff of type 14 still has time left, measured against
        /// Time.realtimeSinceStartup. doEquipStren uses it to skip both the material shortage
        /// dialog and auto-buy.
        /// </summary>
        public bool haveUnlimitBuff
        {
            get
            {
                foreach (BuffData e in MeVo.instance.Buffer)
                {
                    if (e.buffVo.type == 14)
                    {
                        float time = e.endTime - Time.realtimeSinceStartup;
                        if (time > 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 更新方法。
        /// </summary>
        public override void Update()
        {
            // Both buff labels are hidden at the start of every frame and shown again only if an
            // active buff is found below, so expired buffs disappear without any other event.
            base.Update();

            NGUITools.SetActive(buff1, false);
            NGUITools.SetActive(buff2, false);
            // autoShowState is set by setBottmonVisible and setEquipInfo. When the selected slot
            // is in the upgrade state, auto-buy is forced visible instead, and the frame ends
            // before the buff labels are redrawn.
            autoBuyGo.SetActive(autoShowState);

            //若果是自动购买界面，则有更改的时候设置保证界面正常
            if (curSelectEquipPos != null &&
                Singleton<StrengthenMode>.Instance.IsUp(curSelectEquipPos))
            {
                autoBuyGo.SetActive(true);
                return;
            }

            // bufferCount counts matching buffs even when they have expired, and the loop stops
            // after two matches. Example: an expired type 14 followed by an active type 11 leaves
            // buff2 hidden, shows buff1 and ends the loop.
            int bufferCount = 0;
            foreach (BuffData e in MeVo.instance.Buffer)
            {
                if (e.buffVo.type == 14)
                {
                    float time = e.endTime - Time.realtimeSinceStartup;
                    if (time > 0)
                    {
                        buff2.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("StrengthenView_1200"), TimeUtil.GetTimeHhmmss((int)time)));
                        NGUITools.SetActive(buff2, true);
                        autoBuyGo.SetActive(false);
                    }
                    bufferCount++;
                }

                if (e.buffVo.type == 11)
                {
                    float time = e.endTime - Time.realtimeSinceStartup;
                    if (time > 0)
                    {
                        buff1.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("StrengthenView_1300"), TimeUtil.GetTimeHhmmss((int)time)));
                        NGUITools.SetActive(buff1, true);
                    }
                    bufferCount++;
                }
                if (bufferCount == 2) break;
            }
        }

        /// <summary>
        /// Upgrade cost layout from GetUpCost: cost[0][1] is the currency amount, and cost[1] holds
        /// the material item id and the required count.
        /// </summary>
        private void OnUpgrade(GameObject go)
        {
            int[][] cost = Singleton<StrengthenMode>.Instance.GetUpCost(curSelectEquipPos);

            // 绑定银币判断
            if (!GoodsConst.isGoldEnough(cost[0][1]))
                return;

            // If the bag holds enough of the material, the request is sent straight away (the else
            // branch). Otherwise the mall's limited goods entry for that item decides between
            // auto-buy and the guide view.
            int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)cost[1][0]);
            if (haveCount < cost[1][1])
            {
                //自动购买功能 在Vip6之后增加绑钻购买"魂力石""极品魂力石"不需要 它的购买地点
                PLimitGoods plgoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)cost[1][0]);
                // isBind marks a mall entry priced with money type 11; it is passed to the
                // auto-buy view.
                bool isBind = plgoods != null && plgoods.moneyType == 11;
                PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)cost[1][0]);
                uint onlyGoodsType = 5;
                if (goods == null)
                {
                    //部分物品没有绑钻购买，只能通过元宝购买
                    onlyGoodsType = 1;
                    goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)cost[1][0]);
                }
                if (onlyGoodsType == 5 && (goods.count <= 0 && goods.sum != 0))
                {
                    onlyGoodsType = 1;
					goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)cost[1][0]);
                }
                // Auto-buy runs only when the toggle is on and a mall entry exists. The upgrade
                // request inside its callback always passes 1 for the auto-buy flag.
                if (Singleton<StrengthenMode>.Instance.AutoBuyItem && goods != null)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView((uint)cost[1][0], "stren_upgrade_Item" + goods.id, isBind, () =>
                    {
                        Singleton<StrengthenControl>.Instance.requestUpgrade(curSelectEquip.pos, 1);
                    });
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)cost[1][0], true);
                }
            }
            else
            {
                // Enough material is held: the request passes 1 or 0 depending on the current
                // auto-buy toggle.
                Singleton<StrengthenControl>.Instance.requestUpgrade(curSelectEquip.pos, (byte)(Singleton<StrengthenMode>.Instance.AutoBuyItem ? 1 : 0));
            }
        }


        /// <summary>
        /// Cancelling timers aimed at FunAuto stops a pending auto round that was scheduled after a
        /// success, before the flag is cleared.
        /// </summary>
        private void onBtnStop(GameObject go)
        {
            vp_Timer.CancelAll("FunAuto");
            isAuto = false;
            btnCer_10.SetActive(true);
        }

        /// <summary>
        /// Both branches start auto mode with AUTO_NUM attempts per round, with isAutoStrength set.
        /// </summary>
        private void onBtnAuto(GameObject go)
        {
            if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                doEquipStren(go, AUTO_NUM, true);
            }
            else
            {
                doEquipStren(go, AUTO_NUM, true);
            }
        }

        /// <summary>
        /// Ins the hand le after open view.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // The panel stays hidden until an equipment slot is chosen; setEquipInfo reactivates
            // it. Update is called once so the buff labels are correct before the next frame.
            gameObject.SetActive(false);
            isAuto = false;
            Update();
            Singleton<SimpleEquipList>.Instance.UpdateUpTip();
        }
        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected override void Init()
        {
            checkTips = FindInChild<Button>("info/equipInfo/Sprite/checkTips");
            checkTips.onClick = (GameObject c) =>
            {
                Singleton<GotoTips_StrengView>.Instance.OpenView();
            };
            nexttips = FindInChild<UILabel>("info/equipInfo/Sprite/nexttips");
            // The next-attribute tip is computed once here and recomputed on every strengthen
            // result and global buff refresh.
            GetAtt(out nextAtt);
            nexttips.text = nextAtt;
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            buff1 = FindInChild<UILabel>("buffTip");
            buff2 = FindInChild<UILabel>("buffTip2");
            equipIcon = FindChild("info/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
            euipNextIcon = FindChild("info/equipInfo/nextIcon").AddMissingComponent<ItemContainer>().initContainer();
            properSprite = FindChild("info/equipInfo/Sprite");
            curProperty = FindInChild<UILabel>("info/equipInfo/Sprite/curAtk");
            tip = FindChild("info/equipInfo/Sprite/tips");
            curLv = FindInChild<UILabel>("info/equipInfo/curLv");
            propLabel = FindInChild<UILabel>("info/equipInfo/Sprite/propLabel");
            rate = FindInChild<UILabel>("info/equipInfo/Sprite/rate");
            rateAdd = FindInChild<UILabel>("info/equipInfo/Sprite/rateAdd");
            itemCount = FindInChild<UILabel>("info/consum/item/num");
            gold = FindInChild<UILabel>("info/consum/gold/num");

            itemContainer = FindChild("info/consum/item");
            goldContainer = FindChild("info/consum/gold");

            itemContainer.AddComponent<ItemContainer>().initContainer();
            itemIcon = FindInChild<UISprite>("info/consum/item/icon");
            itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            autoBuyGo = FindChild("info/autoBuy");
            consum = this.FindChild("info/consum");
            //自动购买有勾选状态，需要保存
            UIToggle autoBuy = FindInChild<UIToggle>("info/autoBuy");
            // The toggle starts from the value held in StrengthenMode and writes every change back
            // there, so the choice survives reopening the panel and is read by doEquipStren and
            // OnUpgrade.
            autoBuy.value = Singleton<StrengthenMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = delegate (bool b)
            {
                Singleton<StrengthenMode>.Instance.AutoBuyItem = b;
            };
            btnCer = FindInChild<Button>("info/btnContainer/btn_cer");
            btnCer.onClick = onCerClicked;
            btnCer_10 = FindInChild<Button>("info/btnContainer/btn_cer_10");
            btnCer_10.onClick = onCerClicked_10;
            btnStop = FindInChild<Button>("info/btnContainer/btn_stop");
            btnStop.onClick = onBtnStop;
            btnUpgrade = FindInChild<Button>("info/UpgradeContainer/btn_upgrade");
            btnUpgrade.onClick = OnUpgrade;
            btnAuto = FindInChild<Button>("info/btnContainer/btn_auto");
            btnAuto.onClick = onBtnAuto;

            container1 = this.FindChild("info/btnContainer");
            container2 = this.FindChild("info/UpgradeContainer");

            itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        }
        /// <summary>
        /// Registers the update handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler; adding a
            // handler in only one of them would leave stale or doubled callbacks.
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += onEquipClick;
            Singleton<RoleMode>.Instance.dataUpdated += updateGoldHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += updateItem;
            Singleton<StrengthenMode>.Instance.dataUpdatedWithParam += DataUpdateStreng;
            Singleton<GlobalBuffMode>.Instance.dataUpdated += GlobalBuffUpdate;
        }

        /// <summary>
        /// Cancels the update handler.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= onEquipClick;
            Singleton<RoleMode>.Instance.dataUpdated -= updateGoldHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= updateItem;
            Singleton<StrengthenMode>.Instance.dataUpdatedWithParam -= DataUpdateStreng;
            Singleton<GlobalBuffMode>.Instance.dataUpdated -= GlobalBuffUpdate;
        }

        /// <summary>
        /// Only the goods-changed code refreshes the material count; other GoodsMode codes are
        /// ignored.
        /// </summary>
        private void updateItem(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
        }

        /// <summary>
        /// 强化成功
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void DataUpdateStreng(object sender, int code, object param)
        {
            // Code 10000 only refreshes the upgrade hints on the equipment list. Code 10001
            // carries the strengthen result as a bool in param.
            if (code == 10000)//强化数据反回
            {
                SimpleEquipList p = Singleton<SimpleEquipList>.Instance;
                p.UpdateUpTip();
            }
            else if (code == 10001) //强化成功
            {
                // The progress tip is refreshed before the result is checked, because a success
                // can change the lowest stren level that GetAtt counts from.
                GetAtt(out nextAtt);
                nexttips.text = nextAtt;
                bool isSuccess = (bool)param;
                if (isSuccess)//强化成功更新属性
                {
                    updateStrenRate();

                    // In auto mode a success schedules the next round through vp_Timer after 0.2
                    // s, which forms the loop FunAuto, doEquipStren, server result, FunAuto.
                    if (isAuto)
                    {
                        btnCer_10.SetActive(false);
                        vp_Timer.In(0.2f, FunAuto);
                    }
                }
                //失败一键强化取消
                else if (!Singleton<SimpleEquipList>.Instance.isHaveCanUp)
                {
                    btnCer_10.SetActive(true);
                    isAuto = false;
                    btnStop.SetActive(false);
                    btnAuto.SetActive(true);
                }
                // Any failed result ends auto mode and restores the single, ten-times and auto
                // buttons, whatever the list hint says.
                if (!isSuccess)
                {
                    btnCer_10.SetActive(true);
                    isAuto = false;
                    btnStop.SetActive(false);
                    btnAuto.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 十次强化定时更新
        /// </summary>
        public void FunAuto()
        {
            // isAuto is checked again because the stop button may have been pressed during the 0.2
            // s delay. isContinue true keeps a material shortage from popping up the guide view
            // mid-loop.
            if (isAuto)
            {
                doEquipStren(null, AUTO_NUM, true, true);
            }
        }

        /// <summary>
        /// 离线返回增加战神石buff数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void GlobalBuffUpdate(object sender, int code)
        {
            // Code 1000 refreshes the tip and the success rate, since a global buff adds to the
            // rate shown by updateStrenRate.
            if (code == 1000)
            {
                GetAtt(out nextAtt);
                nexttips.text = nextAtt;
                updateStrenRate();
            }
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        public override void CloseView()
        {
            // Cancelling first keeps a scheduled FunAuto from firing after the panel has closed.
            vp_Timer.CancelAll("FunAuto");
            base.CloseView();
        }

        /// <summary>
        /// Clear 
        /// </summary>
        public override void Clear()
        {
            // isAuto is reset after base.Clear so the next opening starts with the auto button
            // shown and the stop button hidden.
            Singleton<SimpleEquipList>.Instance.CloseView();
            base.Clear();
            isAuto = false;
        }

        /// <summary>
        /// Shows or hides the cost area and records autoShowState, which Update applies to the
        /// auto-buy toggle each frame.
        /// </summary>
        private void setBottmonVisible(bool visible)
        {
            consum.SetActive(visible);
            autoShowState = visible;

            btnCer_10.SetActive(visible);
            // Overrides the line above: outside auto mode the ten-times button is always shown,
            // and the auto button follows visible; in auto mode the ten-times button stays hidden.
            // Example: visible false with isAuto false hides the costs and the auto button but
            // keeps ten-times.
            if (!isAuto)
            {
                btnCer_10.SetActive(true);
                btnAuto.SetActive(visible);
            }
            else
            {
                btnCer_10.SetActive(false);
            }
            // Hiding the bottom also hides the stop button; showing it leaves the stop button as
            // isAuto last set it.
            if (!visible)
            {
                btnStop.SetActive(visible);
            }

        }


        /// <summary>
        /// Updates the item count.
        /// </summary>
        private void updateItemCount()
        {
            // Slots in the upgrade state show upgrade materials instead of strengthen materials.
            if (curSelectEquipPos == null)
                return;
            if (Singleton<StrengthenMode>.Instance.IsUp(curSelectEquipPos))
            {
                updateUpgradeItems(curSelectEquipPos);
                return;
            }
            int cost = Singleton<StrengthenMode>.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);

            ushort stren = curSelectEquipPos.stren;
            // The material icon comes from the table row for the next level (stren + 1), which is
            // the level this attempt would reach.
            SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(stren + 1u);
            itemContainer.GetComponent<ItemContainer>().setGoods((uint)vo.use_id);
            itemContainer.GetComponent<ItemContainer>().updateGoodsSprite();
            // While the strength stone buff is active, only the buffed cost text is shown in
            // green, and the bag count is skipped; doEquipStren likewise treats materials as
            // sufficient.
            if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
            {
                itemCount.text = LanguageManager.GetWord("StrengthenView_100") + cost;
                itemCount.color = ColorConst.GREEN_COLOR;
                return;
            }
            uint type = (uint)Singleton<StrengthenMode>.Instance.getUseId(curSelectEquipPos.stren);
            ItemVo item = GoodsConst.GetItemVO(type);
            itemIcon.spriteName = item.icon;
            int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(type);

            // Shows have/need, in white when enough and red otherwise; for example 3 held against
            // a cost of 5 shows "3/5" in red.
            if (item.num >= cost)
            {
                itemCount.color = ColorConst.WHITE_COLOR;
                itemCount.text = item.num + "/" + cost;
            }
            else
            {
                itemCount.color = ColorConst.RED_COLOR;
                itemCount.text = item.num + "/" + cost;
            }

        }

        #region 点击响应
        /// <summary>
        /// A null goods entry is ignored, so clicking an empty slot keeps the previous selection.
        /// </summary>
        private void onEquipClick(PEquipPos equipPos, PGoods pGoods)
        {
            if (pGoods != null)
            {
                updateUpgradeItems(equipPos);
                curSelectEquip = pGoods;
                curSelectEquipPos = equipPos;
                setEquipInfo(pGoods, equipPos);
            }
        }
        #endregion

        #region 数据更新
        /// <summary>
        /// Only fortune changes recolour the gold cost; the text is left as setEquipInfo wrote it.
        /// </summary>
        private void updateGoldHandler(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                if (curSelectEquip == null)
                    return;
                int goldCost = 0;
                goldCost = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos);
                if (goldCost <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }
            }
        }
        #endregion
        /// <summary>
        /// For a graded item the level is shown as grade plus the remainder after 100 per grade;
        /// lvl 215 with grade 2 becomes grade 2, level 15. Ungraded items show the raw number.
        /// </summary>
        private string getLv(int lvl, int grade)
        {
            if (grade > 0) //判断是否已经进阶
            {
                return string.Format(LanguageManager.GetWord("StrengthenView_1800"), grade, lvl - (100 * grade)); ;
            }
            else
            {
                return lvl.ToString();
            }
        }


        /// <summary>
        /// Rebuilds the whole panel for one slot in one of three states: upgrade, maximum
        /// strengthen level, or normal strengthen.
        /// </summary>
        private void setEquipInfo(PGoods pGoods, PEquipPos equipPos)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            ushort stren = equipPos.stren;
            SysEquipVo equip = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);

            PEquip pEquip = pGoods.equip[0];
            //设置装备的图标
            equipIcon.setGoods(pGoods.goodsId, pGoods.id);
            equipIcon.SetBind(pGoods.bind);
            equipIcon.setEquipEffect(equipPos);
            equipIcon.setEquipPos(equipPos);
            equipIcon.updateGoodsSprite();
            //设置下一级装备的图标

            PEquipPos uPos = equipPos.DeepCopy();
            // uPos is equipPos with stren raised by one; the second icon uses it to preview the
            // strengthened item.
            uPos.stren += 1;
            euipNextIcon.setGoods(pGoods.goodsId, pGoods.id);
            euipNextIcon.SetBind(pGoods.bind);
            euipNextIcon.setEquipEffect(uPos);
            euipNextIcon.setEquipPos(uPos);
            euipNextIcon.updateGoodsSprite();

            // At the maximum level the "+n" label is not rewritten and keeps its previous text.
            if (!Singleton<StrengthenMode>.Instance.IsStrenMax(stren))
            {
                nextStren = FindInChild<UILabel>("info/equipInfo/nextIcon/stren");
                nextStren.text = string.Format("+{0}", stren + 1);
            }

            this.propLabel.text = "[1aba00]" + GoodsConst.GetEquipPropertyName((uint)equip.id) + "：";

            // Upgrade state: the button row is swapped for the upgrade container, and costs come
            // from updateUpgradeItems.
            if (Singleton<StrengthenMode>.Instance.IsUp(equipPos))
            {
                container1.SetActive(false);
                container2.SetActive(true);
                setBottmonVisible(true);
                curLv.text = string.Format("[5e4641]{0}", getLv(stren, equipPos.grade));
                updateUpgradeItems(equipPos);
                // Set after setBottmonVisible(true) has stored true, so the stored state ends
                // false; Update's upgrade branch still forces the toggle visible.
                autoShowState = false;
                this.properSprite.SetActive(false);
            }
            else
            {
                container1.SetActive(true);
                container2.SetActive(false);
                // At the maximum level the bottom cost area and the property preview are hidden,
                // and the level text gets a suffix.
                if (Singleton<StrengthenMode>.Instance.IsStrenMax(stren))
                {
                    curLv.text = stren.ToString() + LanguageManager.GetWord("StrengthenView_1900");
                    updateUpgradeItems(equipPos);
                    setBottmonVisible(false);
                    this.properSprite.SetActive(false);
                }
                else
                {
                    this.properSprite.SetActive(true);
                    //设置装备的加成
                    int add = Singleton<StrengthenMode>.Instance.getNextStrenAdd(pGoods, equipPos);
                    curProperty.text = string.Format("[1aba00]+{0}[-]", add);
                    setBottmonVisible(true);
                    //设置需要的道具
                    curLv.text = string.Format("[5e4641]{0} ", getLv(stren, equipPos.grade));
                    int goldCost = 0;
                    goldCost = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(pGoods, equipPos);
                    updateItemCount();

                    ItemVo item = GoodsConst.GetItemVO(900003);
                    // Costs of 100000 or more are shown divided by 10000 with a unit word, using
                    // integer division: 250000 and 259999 both show as 25.
                    if (goldCost >= 100000)
                    {
                        gold.text = item.getNumStr(goldCost / 10000) + LanguageManager.GetWord("StrengthenView_2000");
                    }
                    else
                    {
                        gold.text = item.getNumStr(goldCost);
                    }

                    gold.color = MeVo.instance.gold >= goldCost ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                }
                updateStrenRate();
            }
        }

        /// <summary>
        /// Used both for the upgrade state and at the maximum level; it shows the currency and
        /// material costs of GetUpCost.
        /// </summary>
        private void updateUpgradeItems(PEquipPos equipPos)
        {
            int[][] cost = Singleton<StrengthenMode>.Instance.GetUpCost(equipPos);
            ItemVo item = GoodsConst.GetItemVO((uint)cost[0][0]);
            gold.color = ColorConst.WHITE_COLOR;
            // The gold label is always reset to white here, without checking the player's balance;
            // large amounts are shortened as in setEquipInfo, e.g. 120000 becomes 12 plus the unit
            // word.
            if (cost[0][1] >= 100000)
            {
                gold.text = item.getNumStr(cost[0][1] / 10000) + LanguageManager.GetWord("StrengthenView_2100");
            }
            else
            {
                gold.text = item.getNumStr(cost[0][1]);
            }

            // The material icon, the container goods and the have/need text all come from cost[1];
            // red marks a shortfall, as in updateItemCount.
            item = GoodsConst.GetItemVO((uint)cost[1][0]);
            itemIcon.spriteName = item.icon;
            //显示有数量的 需求材料
            itemContainer.GetComponent<ItemContainer>().setGoods((uint)cost[1][0]);
            itemContainer.GetComponent<ItemContainer>().updateGoodsSprite();
            if (item.num >= cost[1][1])
            {
                itemCount.color = ColorConst.WHITE_COLOR;
                itemCount.text = item.num + "/" + cost[1][1];
            }
            else
            {
                itemCount.color = ColorConst.RED_COLOR;
                itemCount.text = item.num + "/" + cost[1][1];
            }
        }

        //计算合并额外成功率
        //装备强化成功之后重新获取额外成功率 刷新界面
        public void updateStrenRate()
        {
            if (curSelectEquipPos == null)
                return;
            float add = 0; //额外加成
            // GetRate is divided by 100 to give the displayed percentage, then passed through
            // GetfloatMinValue.
            float itemRate = Singleton<StrengthenMode>.Instance.GetRate(curSelectEquipPos) / 100;//物品成功率
            itemRate = Singleton<CommonMode>.Instance.GetfloatMinValue(itemRate);
            // The extra rate is the slot's own strenRate plus the global buff bonus, which is
            // computed from the item rate.
            if (curSelectEquipPos.strenRate != 0)//额外的银币购买成功率
                add = curSelectEquipPos.strenRate;

            add += Singleton<GlobalBuffMode>.Instance.GetStrengthenRateAdd(itemRate);//额外的战神物品购买成功率

            // A combined rate of 100 or more shows 100% with no extra part; for example 85 + 20
            // shows "100%". 85 + 10 shows "85%" with "+10%" after it.
            if ((itemRate + add) >= 100)
            {
                rate.text = "[1aba00]100%[-]";
                rateAdd.text = null;
            }
            else
            {
                rate.text = string.Format("[5e4641]{0}%[-]", itemRate);
                rateAdd.text = string.Format(" [1aba00]+{0}%[-]", add);
            }
        }

        #region 强化按钮

        /// <summary>
        /// A single attempt, outside auto mode.
        /// </summary>
        private void onCerClicked(GameObject go)
        {
            doEquipStren(go, 1);
        }

        /// <summary>
        /// One request of AUTO_NUM attempts, without starting the auto loop.
        /// </summary>
        private void onCerClicked_10(GameObject go)
        {
            doEquipStren(go, AUTO_NUM);
        }

        /// <summary>
        /// Dos the equip stren.
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="n">N.</param>
        /// <param name="isContinue">首次点击false, 自动强化点击true, 时钟调用true</param>
        private void doEquipStren(GameObject go, byte n, bool isAutoStrength = false, bool isContinue = false)
        {
            // IsGuideClose is set back to true only on the paths that actually send a strengthen
            // request.
            IsGuideClose = false;
            // Each guard below clears auto mode and re-shows the ten-times button, so an auto loop
            // stops at the first guard that fails.
            if (curSelectEquip == null)
            {
                isAuto = false;
                btnCer_10.SetActive(true);
                return;
            }
            // The maximum level is rejected with a message before any cost is checked.
            if (Singleton<StrengthenMode>.Instance.IsStrenMax(curSelectEquipPos.stren))
            {
                isAuto = false;
                btnCer_10.SetActive(true);
                MessageManager.Show(LanguageManager.GetWord("AlchemyView_500"));
                return;
            }
            if (!GoodsConst.isGoldEnough(Singleton<StrengthenMode>.Instance.GetStrenGoldCost(curSelectEquip, curSelectEquipPos)))
            {
                isAuto = false;
                btnCer_10.SetActive(true);
                return;
            }
            uint type = (uint)Singleton<StrengthenMode>.Instance.getUseId(curSelectEquipPos.stren);
            int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(type);
            int cost = Singleton<StrengthenMode>.Instance.GetStrenItemCost(curSelectEquip, curSelectEquipPos);
            // Material is never short while the strength stone buff is active. Both the guide and
            // auto-buy branches also require that no type 14 buff is running.
            bool materialShort = !Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff() && haveCount < cost;
            // 这里判断材料是否充足的时候也要去掉满足自动购买的条件，因为此处也要根据是否处于小助手引导状态来做自动购买的处理，如果是小助手引导状态 则不进行自动购买
            if (materialShort && !Singleton<StrengthenMode>.Instance.AutoBuyItem && !haveUnlimitBuff) //不需购买
            {
                // The guide view opens only for a direct click, not for a FunAuto round, so an
                // auto loop that runs out of materials ends without a popup.
                if (!isContinue)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(type, true);
                }
                isAuto = false;
                btnCer_10.SetActive(true);
            }
            else if (Singleton<StrengthenMode>.Instance.AutoBuyItem && materialShort && !haveUnlimitBuff)
            {
                //自动购买功能 在Vip6之后增加绑钻购买"魂力石""极品魂力石"不需要 它的购买地点

                PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, type);
                bool isBind = goods != null && goods.moneyType == 11;
                // The first callback sends the strengthen request and re-enters auto mode when
                // this was an auto round. The second callback resets auto state only in auto mode,
                // and the third always resets it.
                Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose(type, "stren_Item" + type, isBind, () =>
                {
                    if (isAutoStrength)
                    {
                        isAuto = true;
                        btnCer_10.SetActive(false);
                        Singleton<WaitingView>.Instance.DelayOpenView(btnAuto);
                    }
                    else
                    {
                        Singleton<WaitingView>.Instance.DelayOpenView(n > 1 ? btnCer_10 : btnCer);
                    }
                    Singleton<StrengthenControl>.Instance.startStren(curSelectEquip.pos, n, Singleton<StrengthenMode>.Instance.AutoBuyItem);
                    IsGuideClose = true;
                },
                    () =>
                    {
                        if (isAutoStrength)
                        {
                            isAuto = false;
                            btnCer_10.SetActive(true);
                        }
                    }, () =>
                    {
                        isAuto = false;
                        btnCer_10.SetActive(true);
                    });
                // Outside auto mode the buttons are reset at once, while the auto-buy dialog is
                // still showing.
                if (!isAutoStrength)
                {
                    isAuto = false;
                    btnCer_10.SetActive(true);
                }
            }
            else
            {
                // Auto mode stays set while the request is in flight, so that the success event
                // can schedule the next FunAuto round.
                if (isAutoStrength)
                {
                    isAuto = true;
                    btnCer_10.SetActive(false);
                    Singleton<WaitingView>.Instance.DelayOpenView(btnAuto);
                }
                else
                {
                    isAuto = false;
                    btnCer_10.SetActive(true);
                    Singleton<WaitingView>.Instance.DelayOpenView(n > 1 ? btnCer_10 : btnCer);
                }
                IsGuideClose = true;
                // The auto-buy flag is sent with every request, including ones where the material
                // is already sufficient.
                Singleton<StrengthenControl>.Instance.startStren(curSelectEquip.pos, n, Singleton<StrengthenMode>.Instance.AutoBuyItem);
            }

        }
        #endregion
    }
}
