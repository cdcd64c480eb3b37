/*
 * Drives the closet window: a left-hand list of wardrobe items for the player's job, three
 * sub-views (huanhua, qianghua, fumo) chosen by one toggle group, and item-type tabs (fashion,
 * wing, god) chosen by another. Toggle callbacks set subViewType and closetTogType, and rebuild
 * the item grid through ShowGrid. Item clicks go through SelectEquip and SetCurSelectId, which
 * store the selected id and pass it to the active sub-panel. Data events from the ClosetMode
 * singleton arrive in ModeUpdate while the handler is registered, and they refresh the grid and
 * the red-dot tips. subViewType and closetTogType are read by panelID, the grid builder and every
 * tip check, so each callback sets them before it rebuilds anything.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.consts;
using PCustomDataType;
using com.game.Public.Rules;
using com.game.module.test;
using Com.Game;
using Com.Game.Module.Manager;
using Date = System.DateTime;

namespace Com.Game.Module.Closet
{
    public class ClosetView : BaseView<ClosetView>
    {

        #region property

        /// <summary>
        /// Current sub-view. HandleBeforeCloseView resets it to huanhua, and OpenView can overwrite
        /// it before the window is built.
        /// </summary>
        private ClosetSubViewType subViewType = ClosetSubViewType.huanhua;
        /// <summary>
        /// Item type shown in the grid. Every open starts from fashion because
        /// HandleBeforeCloseView resets it.
        /// </summary>
        public ClosetDataType closetTogType = ClosetDataType.fashion;

        private ClosetChangeView changePanel;
        private ClosetStrenView strenPanel;
        private ClosetFumoNewView fumoPanle;

        private UIToggle togHuanhua;
        private UIToggle togQianghua;
        private UIToggle togFumo;

        private UIToggle togWing;
        private UIToggle togFashion;
        private UIToggle togGodWeapon;


        //滚动条相关
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;

        //按钮红点提示
        private GameObject Winghhhd, Fashionhhhd;

        private GameObject qianghuaTips;

        private GameObject huanhuaTips;

        /// <summary>
        /// Tip objects found under each sub-view toggle in Init. Of these, only tipsFumo is
        /// switched on again later, in UpdateHHHD.
        /// </summary>
        private GameObject tipsHuanhua, tipsQianghua, tipsFumo;

        private UILabel txtpos;

        public override string url
        {
            get
            {
                return "UI/Closet/ClosetView.assetbundle";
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

        public override ViewType viewType
        {
            get
            {
				return ViewType.NormalView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Depends on both selectors. huanhua gives 133, qianghua gives 134, and fumo gives 360 for
        /// wing or 359 otherwise. The two fumo values are the same ids that OnSubViewChange passes
        /// to OpenLevelLimitManager.CheckOpenState.
        /// </summary>
        public override int panelID
        {
            get
            {
                if (subViewType == ClosetSubViewType.huanhua)
                {
                    return 133;
                }
                else if (subViewType == ClosetSubViewType.fumo)
                {
                    if (closetTogType == ClosetDataType.wing)
                    {
                        return 360;
                    }
                    else
                    {
                        return 359;
                    }
                }
                else
                {
                    return 134;
                }
            }

        }

        #endregion

        #region method

        public void OpenView(ClosetSubViewType type = ClosetSubViewType.huanhua)
        {
            // Set before base.OpenView so that HandleAfterOpenView turns on the matching toggle.
            subViewType = type;
            base.OpenView();
        }

        public override void Clear()
        {
            // Clearing also tears down the sub-panels, through the override of Destroy below.
            base.Clear();
            Destroy();
        }

        protected override void Init()
        {
            //返回
            FindInChild<Button>("btn_close").onClick = delegate(GameObject d)
            {
                this.CloseView();
            };

            txtpos = FindInChild<UILabel>("1/panel/qianghua/part2/item/pos");

            FindInChild<Button>("1/panel/btn_close").onClick = delegate(GameObject d)
            {
                this.CloseView();
            };
            // panelID is read when the button is clicked, so the rules shown follow the sub-view
            // and item type active at that moment.
            FindInChild<Button>("1/panel/btn_rules").onClick = delegate(GameObject d)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            // The suit and property tip singletons are bound to this window's child objects and
            // start hidden.
            Singleton<ClosetSuitView>.Instance.gameObject = FindChild("suitTips");
            Singleton<ClosetSuitView>.Instance.gameObject.SetActive(false);

            Singleton<ClosetPropertyTips>.Instance.gameObject = FindChild("propertyTips");
            Singleton<ClosetPropertyTips>.Instance.gameObject.SetActive(false);


            FindChild("1").SetActive(true);

            Winghhhd = FindChild("1/panel/right/function/2/hhhd");
            Winghhhd.SetActive(false);
            Fashionhhhd = FindChild("1/panel/right/function/3/hhhd");
            Fashionhhhd.SetActive(false);

            // All three sub-panels are built up front and hidden. Only the toggle callbacks decide
            // which one is shown.
            changePanel = new ClosetChangeView();
            changePanel.buildView(FindChild("1/panel/huanhua"));
            changePanel.Hide();

            strenPanel = new ClosetStrenView();
            strenPanel.buildView(FindChild("1/panel/qianghua"));
            strenPanel.Hide();

            fumoPanle = new ClosetFumoNewView();
            fumoPanle.buildView(FindChild("1/panel/fumo"));
            fumoPanle.Hide();

            scrollView = FindInChild<UIScrollView>("1/panel/right/body/ScrollView");
            grid = FindInChild<UIGrid>("1/panel/right/body/ScrollView/Grid");
            // The template is a child of the grid itself, so setGridItem reuses it as a slot, and
            // clones of it fill any extra slots.
            gridItemTemplate = grid.transform.Find("1").gameObject;
            // A closet opened again is a new layout: the row chosen in the one destroyed goes.
            NowShowID = 0;
            btn_re = null;


            togHuanhua = FindInChild<UIToggle>("1/panel/function/huanhua");
            togQianghua = FindInChild<UIToggle>("1/panel/function/qianghua");
            togFumo = FindInChild<UIToggle>("1/panel/function/fumo");

            qianghuaTips = FindChild("1/panel/function/qianghua/tips");
            qianghuaTips.SetActive(false);

            huanhuaTips = FindChild("1/panel/function/huanhua/tips");
            huanhuaTips.SetActive(false);



            // One handler serves all three sub-view toggles. It tells them apart through
            // UIToggle.current.
            togHuanhua.onStateChange = togQianghua.onStateChange = togFumo.onStateChange = OnSubViewChange;

            tipsHuanhua = NGUITools.FindChild(togHuanhua.gameObject, "tips");
            tipsQianghua = NGUITools.FindChild(togQianghua.gameObject, "tips");
            tipsFumo = NGUITools.FindChild(togFumo.gameObject, "tips");

            tipsHuanhua.SetActive(false);
            tipsQianghua.SetActive(false);
            tipsFumo.SetActive(false);




            togGodWeapon = FindInChild<UIToggle>("1/panel/right/function/1");
            togWing = FindInChild<UIToggle>("1/panel/right/function/2");
            togFashion = FindInChild<UIToggle>("1/panel/right/function/3");

            togFashion.startsActive = true;

            // The god-weapon tab is hidden from the start. OnClosetTypeChange's god branch is
            // still wired to it.
            togGodWeapon.SetActive(false);

            togGodWeapon.onStateChange = togWing.onStateChange = togFashion.onStateChange = OnClosetTypeChange;

            // Caches the 12 dark and 12 light star objects in the qianghua part, indexed 0 to 11,
            // so that SetStar can switch them. Lights start off.
            for (int i = 1; i <= 12; i++)
            {
                darks[i - 1] = NGUITools.FindChild(gameObject, "1/panel/qianghua/part2/stars/" + i + "/dark");
                lights[i - 1] = NGUITools.FindChild(gameObject, "1/panel/qianghua/part2/stars/" + i + "/light");
                lights[i - 1].SetActive(false);
            }

        }

        public override void Destroy()
        {
            // The role model is destroyed before the change panel is cleared.
            changePanel.destoryModel();
            changePanel.Clear();
            strenPanel.Clear();
            fumoPanle.Clear();

            base.Destroy();

        }


        /// <summary>
        /// Restores the toggles from the stored subViewType and closetTogType. Setting a toggle's
        /// value fires its onStateChange callback.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (subViewType == ClosetSubViewType.huanhua)
            {
                // startsActive is set as well as value on each chosen toggle.
                togHuanhua.startsActive = true;
                togHuanhua.value = true;
            }
            else if (subViewType == ClosetSubViewType.qianghua)
            {
                togQianghua.startsActive = true;
                togQianghua.value = true;
            }
            else
            {
                togFumo.startsActive = true;
                togFumo.value = true;
            }


            if (closetTogType == ClosetDataType.fashion)
            {
                togFashion.startsActive = true;
                togFashion.value = true;
            }
            else if (closetTogType == ClosetDataType.wing)
            {
                togWing.startsActive = true;
                togWing.value = true;
            }
            else if (closetTogType == ClosetDataType.god)
            {
                togGodWeapon.startsActive = true;
                togGodWeapon.value = true;
            }

            // This direct call does not come from a toggle event. It acts on whichever toggle
            // UIToggle.current names at that moment.
            OnSubViewChange(true);

            huanhuaTips.SetActive(false);
            qianghuaTips.SetActive(false);

        }

        protected override void HandleBeforeCloseView()
        {
            // Each later open begins on huanhua and fashion, unless OpenView is given another
            // type.
            subViewType = ClosetSubViewType.huanhua;
            closetTogType = ClosetDataType.fashion;



            // After the stored state is reset, ClosetMode is asked to recheck and reset its
            // red-point flags.
            Singleton<ClosetMode>.Instance.DataUpdate(ClosetMode.CHECK_RED_POINT);
            Singleton<ClosetMode>.Instance.SetRedTips(false);
            Singleton<ClosetMode>.Instance.SetClosetActiveRedTips();
        }

        public override void RegisterUpdateHandler()
        {
            // ModeUpdate receives ClosetMode events only between this registration and
            // CancelUpdateHandler. The two calls must stay paired so the handler is not added
            // twice.
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
        }

        private void ModeUpdate(object sender, int code)
        {
            // The tab red dots are refreshed on every event, whatever the sender or code.
            UpdateHHHD(null);
            if (sender == Singleton<ClosetMode>.Instance)
            {


                // UPDATE_1 and UPDATE_2 rebuild the list without auto-selecting a row, then
                // recompute both tips for the item in NowShowID.
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 || code == Singleton<ClosetMode>.Instance.UPDATE_2)
                {
                    //刷新整个滚动列表
                    ShowGrid(false, false);

                    //刷新右侧提示
                    PCustomDataType.PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(NowShowID);
                    if (data == null)
                    {
                        //表明是还未拥有的物品
                        if (Singleton<ClosetMode>.Instance.CanActive(NowShowID))
                        {
                            huanhuaTips.SetActive(true);
                        }
                        else
                        {
                            huanhuaTips.SetActive(false);
                        }
                    }
                    else
                    {
                        huanhuaTips.SetActive(false);
                        if (!Singleton<ClosetMode>.Instance.IsOutDate(data))
                        {
                            // The strengthen check looks up the SysWardrobeStr row by the item's
                            // current strenLvl. Fashion items use checkFGoodsInBag and other types
                            // use checkFGoodsInBag2, and both also need checkGoldInBag.
                            SysWardrobeStr sWardStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>(data.strenLvl);

                            //是否要提示可以强化装备
                            if (togFashion.value)
                            {
                                if (Singleton<ClosetMode>.Instance.checkFGoodsInBag(sWardStren)
                                && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                                {
                                    qianghuaTips.SetActive(true);
                                }
                                else
                                {
                                    qianghuaTips.SetActive(false);
                                }
                            }
                            else
                            {
                                if (Singleton<ClosetMode>.Instance.checkFGoodsInBag2(sWardStren)
                                && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                                {
                                    qianghuaTips.SetActive(true);
                                }
                                else
                                {
                                    qianghuaTips.SetActive(false);
                                }
                            }

                        }
                        else
                        {
                            qianghuaTips.SetActive(false);
                        }
                    }

                }
                else if (code == Singleton<ClosetMode>.Instance.UPDATE_TIPS_BY_GOODS)
                {

                    // This only recomputes the tips. Unlike the branch above, the owned-item path
                    // here leaves huanhuaTips as it is.
                    PCustomDataType.PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(NowShowID);
                    if (data == null)
                    {
                        //表明是还未拥有的物品
                        if (Singleton<ClosetMode>.Instance.CanActive(NowShowID))
                        {
                            huanhuaTips.SetActive(true);
                        }
                        else
                        {
                            huanhuaTips.SetActive(false);
                        }
                    }
                    else
                    {

                        if (!Singleton<ClosetMode>.Instance.IsOutDate(data))
                        {
                            SysWardrobeStr sWardStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>(data.strenLvl);

                            //是否要提示可以强化装备
                            if (togFashion.value)
                            {
                                if (Singleton<ClosetMode>.Instance.checkFGoodsInBag(sWardStren)
                                && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                                {
                                    qianghuaTips.SetActive(true);
                                }
                                else
                                {
                                    qianghuaTips.SetActive(false);
                                }
                            }
                            else
                            {
                                if (Singleton<ClosetMode>.Instance.checkFGoodsInBag2(sWardStren)
                                && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                                {
                                    qianghuaTips.SetActive(true);
                                }
                                else
                                {
                                    qianghuaTips.SetActive(false);
                                }
                            }

                        }
                        else
                        {
                            qianghuaTips.SetActive(false);
                        }
                    }


                }
                else if (code == Singleton<ClosetMode>.Instance.UPDATE_6)
                {
                    // UPDATE_6 only rebuilds the list and leaves the tips unchanged.
                    ShowGrid(false, false);
                }
            }
        }

        public override void Update()
        {

            // Per-frame work is passed on only while the fumo sub-view is active.
            if (subViewType == ClosetSubViewType.fumo)
            {
                fumoPanle.Update();
            }

        }

        #region callbacks

        private void OnSubViewChange(bool state)
        {
            // The toggle being switched off also calls in, with false. Only the one being switched
            // on is handled.
            if (!state) return;
            if (UIToggle.current == togQianghua)
            {
                // qianghua needs a selected id that is in ClosetDisplayID. If there is none, it
                // falls back to huanhua. With nothing selected, curSelectId is 0, so the check
                // turns on whether 0 is in that set.
                if (!Singleton<ClosetMode>.Instance.ClosetDisplayID.Contains(curSelectId))
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetView_5000"));
                    togHuanhua.value = true;
                    return;
                }

                subViewType = ClosetSubViewType.qianghua;
                changePanel.Hide();
                strenPanel.Show();
                fumoPanle.Hide();

                ShowGrid(true);

                // With nothing chosen yet, slot 1 is selected. ShowGrid leaves a hidden gap slot
                // after the unowned but activatable items, so when there are none, slot 0 is that
                // gap and slot 1 is the first owned item.
                if (NowShowID == 0)
                {
                    GameObject child = grid.transform.GetChild(1).gameObject;
                    SelectEquip(child);
                }

            }
            else if (UIToggle.current == togHuanhua)
            {
                subViewType = ClosetSubViewType.huanhua;
                changePanel.Show();
                strenPanel.Hide();
                fumoPanle.Hide();

                ShowGrid(true);

            }
            else if (UIToggle.current == togFumo)
            {
                if (closetTogType == ClosetDataType.wing)
                {
                    // The fumo sub-view is gated by open level: id 360 for wings and 359
                    // otherwise. On refusal, the previously accepted toggle is turned back on.
                    if (!OpenLevelLimitManager.CheckOpenState(360, true))
                    {
                        if (lastToggle != null)
                        {
                            lastToggle.value = true;
                        }
                        return;
                    }
                }
                else if (!OpenLevelLimitManager.CheckOpenState(359, true))
                {
                    if (lastToggle != null)
                    {
                        lastToggle.value = true;
                    }
                    return;
                }
                List<PWardrobe> tempFashionLs = Singleton<ClosetMode>.Instance.closetInfo[closetTogType];
                // fumo needs at least one owned item of the current type. Otherwise it returns to
                // huanhua.
                if (tempFashionLs.Count <= 0)
                {
                    togHuanhua.value = true;
                    return;
                }

                // Unlike qianghua, fumo accepts curSelectId 0.
                if (!Singleton<ClosetMode>.Instance.ClosetDisplayID.Contains(curSelectId) && curSelectId != 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetView_5000"));
                    togHuanhua.value = true;
                    return;
                }

                subViewType = ClosetSubViewType.fumo;
                changePanel.Hide();
                strenPanel.Hide();
                fumoPanle.Show();

                ShowGrid(true);

            }

            // Reached only when a switch succeeds, so lastToggle always holds the last accepted
            // sub-view toggle that fumo can revert to.
            lastToggle = UIToggle.current;
        }

        private void OnClosetTypeChange(bool state)
        {
            if (!state) return;

            // Both tips are cleared until the next selection recomputes them.
            huanhuaTips.SetActive(false);
            qianghuaTips.SetActive(false);

            if (UIToggle.current == togWing)
            {

                txtpos.text = LanguageManager.GetWord("ClosetView_3900");
                togFumo.FindInChild<UILabel>("hightlight/label").text = LanguageManager.GetWord("ClosetView_4000");
                togFumo.FindInChild<UILabel>("background/label").text = LanguageManager.GetWord("ClosetView_4100");
                // Compared before closetTogType is updated. A real type change forces the huanhua
                // sub-view, and its callback rebuilds the grid with the old type. The ShowGrid
                // call below then rebuilds it with the new one.
                if (closetTogType != ClosetDataType.wing)
                {
                    togHuanhua.value = true;
                }
                closetTogType = ClosetDataType.wing;
            }
            else if (UIToggle.current == togGodWeapon)
            {
                closetTogType = ClosetDataType.god;
            }
            else if (UIToggle.current == togFashion)
            {
                txtpos.text = LanguageManager.GetWord("ClosetView_4200");
                togFumo.FindInChild<UILabel>("hightlight/label").text = LanguageManager.GetWord("ClosetView_4300");
                togFumo.FindInChild<UILabel>("background/label").text = LanguageManager.GetWord("ClosetView_4400");
                if (closetTogType != ClosetDataType.fashion)
                {
                    togHuanhua.value = true;
                }
                closetTogType = ClosetDataType.fashion;
            }


            ShowGrid(true);


            // Slot 0 is active only when at least one unowned but activatable item exists.
            // Otherwise it is the hidden gap slot, so nothing is auto-selected here.
            GameObject child = grid.transform.GetChild(0).gameObject;
            if (child.activeSelf)
            {
                SelectEquip(child);
            }

        }

        #endregion

        #region method
        /// <summary>
        /// Rebuilds the list in three passes over SysWardrobeVo rows, each filtered by the player's
        /// job, the current type and GameConfig.IsDisplayClose. First come unowned items that can
        /// be activated, then one hidden slot, then owned items in closetInfo order, then unowned
        /// items that cannot be activated yet. For example, 2 activatable, 3 owned and 1 locked
        /// fill slots 0 to 1, leave slot 2 hidden, and fill slots 3 to 5 and 6.
        /// </summary>
        private void ShowGrid(bool resetScrollView = true, bool AutoSelectOne = true)
        {

            ClosetDataType dataType = closetTogType;
            List<PWardrobe> showDataLs = Singleton<ClosetMode>.Instance.closetInfo[dataType];
            int i = 0;

            for (i = 0; i < grid.transform.childCount; i++)
            {
                // Every existing slot is hidden first, so slots beyond the new count, and the gap
                // slot, stay hidden.
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }


            // Cached here for setGridItem and UpdateHHHD, so red-dot decisions follow the type of
            // the last grid build.
            isRichItem = Singleton<ClosetMode>.Instance.IsFumoHHHD(closetTogType == ClosetDataType.wing, false);



            i = 0;
            int activeCount = 0;
            foreach (SysWardrobeVo sWard in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
            {
                if (sWard.job != MeVo.instance.job)
                    continue;
                if (sWard.type != (int)dataType)
                    continue;

                if (showDataLs.Find(y => y.id == sWard.id) != null)
                    continue;

                if (GameConfig.IsDisplayClose(sWard.id, DisplayCloseType.Fashion))
                    continue;

                if (!Singleton<ClosetMode>.Instance.CanActive(sWard.id))
                    continue;

                activeCount++;

                setGridItem(i, sWard.id, null);
                i++;
            }

            // The extra increment skips one slot index, which stays hidden between the activatable
            // group and the owned group.
            activeCount++;
            i = activeCount;

            //已拥有的
            for (int j = 0; j < showDataLs.Count; j++)
            {
                setGridItem(i, showDataLs[j].id, showDataLs[j]);
                i++;
            }


            foreach (SysWardrobeVo sWard in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
            {
                if (sWard.job != MeVo.instance.job)
                    continue;
                if (sWard.type != (int)dataType)
                    continue;

                if (showDataLs.Find(y => y.id == sWard.id) != null)
                    continue;

                if (GameConfig.IsDisplayClose(sWard.id, DisplayCloseType.Fashion))
                    continue;

                if (Singleton<ClosetMode>.Instance.CanActive(sWard.id))
                    continue;

                setGridItem(i, sWard.id, null);
                i++;
            }


            grid.Reposition();
            // With no chosen item, slot 1 is tried as in OnSubViewChange and the scroll view is
            // reset. Otherwise the last selected slot object is selected again.
            if (AutoSelectOne)
            {
                if (NowShowID == 0)
                {
                    GameObject child = grid.transform.childCount > 1 ? grid.transform.GetChild(1).gameObject : null;
                    // Child 1 can be inactive, or not exist, when the list is short. The
                    // null and activeSelf checks stop a missing or hidden slot from being selected.
                    if (child != null && child.activeSelf)
                    {
                        SelectEquip(child);
                    }
                    scrollView.ResetPosition();
                }
                else if (btn_re != null)
                {
                    SelectEquip(btn_re);
                }
            }

        }

        private void AutoClickFirstOne()
        {

        }

        /// <summary>
        /// Fills one slot, reusing the child at index or cloning the template when the grid is too
        /// short. The slot's name is set to the item id, and SelectEquip and SetCurSelectId later
        /// parse or match it.
        /// </summary>
        private void setGridItem(int index, uint id, PWardrobe data)
        {
            GameObject item;
            if (index < grid.transform.childCount)
            {
                item = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            item.SetActive(true);
            item.name = id.ToString();


            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;



            UILabel status = NGUITools.FindInChild<UILabel>(item, "status");
            UISprite htip = NGUITools.FindInChild<UISprite>(item, "hhhd");



            UISprite equiped = NGUITools.FindInChild<UISprite>(item, "up");
            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(item, "item"), id, com.game.consts.ItemType.Wardrobe, null, true);

            // The equipped mark shows only for an owned item flagged isEquip.
            NGUITools.FindChild(item, "item/equiped").SetActive((data != null && data.isEquip));
            UISprite iconSprite = NGUITools.FindInChild<UISprite>(item, "item/icon");
            UISprite background = NGUITools.FindInChild<UISprite>(item, "item/effect2_background");
            iconSprite.IsGray = false;
            background.IsGray = false;

            bool isFumo = false;


            NGUITools.SetActive(equiped, false);

            // State order: not owned (grayed, red dot if activatable), owned but expired (grayed),
            // permanent when expire is 0, otherwise timed. Owned items get the red dot only when
            // isRichItem and IsFumoEquip agree.
            if (data == null)
            {
                iconSprite.IsGray = true;
                background.IsGray = true;
                if (Singleton<ClosetMode>.Instance.CanActive(id))
                {
                    status.text = string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("ClosetView_3300"));
                    isFumo = true;
                }
                else
                {
                    status.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("ClosetView_3400"));
                }
            }
            else if (Singleton<ClosetMode>.Instance.IsOutDate(data))
            {
                iconSprite.IsGray = true;
                background.IsGray = true;
                status.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("ClosetView_3500"));
            }
            else if (data.expire == 0)
            {
                if (isRichItem && Singleton<ClosetMode>.Instance.IsFumoEquip(data))
                {
                    isFumo = true;
                }
                status.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("ClosetView_3600"));
            }
            else
            {
                if (!Singleton<ClosetMode>.Instance.IsOutDate(data) &&
                isRichItem && Singleton<ClosetMode>.Instance.IsFumoEquip(data))
                {
                    isFumo = true;
                }
                // Remaining time is expire minus the server timestamp, cast to int before
                // formatting. For example, expire 1000 at timestamp 400 formats 600.
                status.text = string.Format("[ffffff]{0}[-]", TimeUtil.GetTimeDdHhmm((int)(data.expire - ServerTime.Instance.Timestamp)));
            }
            htip.gameObject.SetActive(isFumo);

            Button v2 = item.GetComponent<Button>();
            v2.onClick = onItemClick;

            // The selected id is highlighted and its button is stored as curSelectBtn.
            if (curSelectId == id)
            {
                NGUITools.SetActive(v2.highLight, true);
                curSelectBtn = v2;
            }
            else if (changePanel.RoleModel != null && subViewType == ClosetSubViewType.huanhua)
            {
                // In huanhua, a slot matching the role model's weapon, wing or fashion id is
                // selected through SelectEquip. So a rebuild can change curSelectId and notify the
                // change panel while the grid is still being filled.
                if (id == changePanel.RoleModel.GetVo().WeaponId || id == changePanel.RoleModel.GetVo().WingId || id == changePanel.RoleModel.GetVo().fashionId)
                {
                    SelectEquip(item);
                }
                else
                {
                    NGUITools.SetActive(v2.highLight, false);
                }
            }
            else
            {
                NGUITools.SetActive(v2.highLight, false);
            }
        }

        /// <summary>
        /// Time.time of the last accepted item click, used by onItemClick's throttle.
        /// </summary>
        private float _btnClickLastTime = 0;
        private Button curSelectBtn = null;

        private void onItemClick(GameObject go)
        {
            // Clicks less than 1.2 seconds after the last accepted one show a message and are
            // dropped. A dropped click does not restart the window. Code paths that call
            // SelectEquip directly skip this check.
            if (Time.time - _btnClickLastTime < 1.2f)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"));
                return;
            }
            _btnClickLastTime = Time.time;
            SelectEquip(go);
        }

        /// <summary>
        /// Outside huanhua, an item whose id is not in ClosetDisplayID is refused with a message,
        /// and the highlight stays where it was.
        /// </summary>
        private void SelectEquip(GameObject go)
        {
            if (subViewType != ClosetSubViewType.huanhua)
            {
                if (!Singleton<ClosetMode>.Instance.ClosetDisplayID.Contains(uint.Parse(go.name)))
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetView_5000"));
                    return;
                }

            }

            if (curSelectBtn != null)
            {
                NGUITools.SetActive(curSelectBtn.highLight, false);
            }

            curSelectBtn = go.GetComponent<Button>();
            NGUITools.SetActive(curSelectBtn.highLight, true);
            // The slot object is remembered so that ShowGrid can select it again after a rebuild.
            btn_re = go;
            // An inactive slot selects id 0.
            SetCurSelectId(go.activeSelf ? uint.Parse(go.name) : 0);
        }

        /// <summary>
        /// Last id applied by SetCurSelectId, and 0 when nothing is chosen. ModeUpdate recomputes
        /// its tips from it, and ShowGrid uses 0 to trigger auto-selection.
        /// </summary>
        public uint NowShowID = 0;

        public uint curSelectId { get; private set; }

        /// <summary>
        /// Applies a selection. With resetSelectBtn, it also moves the highlight to the active slot
        /// whose name equals id, which lets callers outside the list choose an item.
        /// </summary>
        public void SetCurSelectId(uint id, bool resetSelectBtn = false)
        {

            if (resetSelectBtn)
            {
                if (curSelectBtn != null)
                {
                    NGUITools.SetActive(curSelectBtn.highLight, false);
                }

                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject child = grid.transform.GetChild(i).gameObject;
                    if (child.activeSelf)
                    {
                        if (child.name == id.ToString())
                        {
                            curSelectBtn = child.GetComponent<Button>();
                            NGUITools.SetActive(curSelectBtn.highLight, true);
                        }
                    }
                }
            }

            PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            if (subViewType != ClosetSubViewType.huanhua)
            {


                bool bb = (data != null && Singleton<ClosetMode>.Instance.IsOutDate(data));
                // Outside huanhua, an id not in ClosetDisplayID, or an owned but expired item,
                // sends the view back to huanhua. The expired case also shows a type-specific
                // message. Returning here leaves NowShowID, curSelectId and the panels unchanged.
                if (!Singleton<ClosetMode>.Instance.ClosetDisplayID.Contains(id) || bb)
                {
                    if (bb)
                    {
                        if (closetTogType == ClosetDataType.fashion)
                        {
                            MessageManager.Show(LanguageManager.GetWord("ClosetView_4500"));
                        }
                        else
                        {

                            MessageManager.Show(LanguageManager.GetWord("ClosetView_4600"));
                        }
                    }
                    subViewType = ClosetSubViewType.huanhua;
                    // Setting the toggle fires OnSubViewChange, which rebuilds the grid for
                    // huanhua.
                    togHuanhua.value = true;
                    return;

                }

            }


            UpdateHHHD(data);

            //刷新显示需要达成的条件   
            if (data == null)
            {
                //表明是还未拥有的物品
                if (Singleton<ClosetMode>.Instance.CanActive(id))
                {
                    huanhuaTips.SetActive(true);
                }
                else
                {
                    huanhuaTips.SetActive(false);
                }
            }
            else if (!Singleton<ClosetMode>.Instance.IsOutDate(data))
            {
                SysWardrobeStr sWardStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>(data.strenLvl);

                //是否要提示可以强化装备
                if (togFashion.value)
                {
                    if (Singleton<ClosetMode>.Instance.checkFGoodsInBag(sWardStren)
                    && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                    {
                        qianghuaTips.SetActive(true);
                    }
                    else
                    {
                        qianghuaTips.SetActive(false);
                    }
                }
                else
                {
                    if (Singleton<ClosetMode>.Instance.checkFGoodsInBag2(sWardStren)
                    && Singleton<ClosetMode>.Instance.checkGoldInBag(sWardStren))
                    {
                        qianghuaTips.SetActive(true);
                    }
                    else
                    {
                        qianghuaTips.SetActive(false);
                    }
                }

            }
            else
            {
                qianghuaTips.SetActive(false);
            }

            // NowShowID and curSelectId are set together, only after all checks pass. Then only
            // the panel for the current sub-view is told.
            NowShowID = id;
            curSelectId = id;
            if (subViewType == ClosetSubViewType.huanhua)
            {
                changePanel.OnWardrobeSelect(curSelectId);
            }
            else if (subViewType == ClosetSubViewType.fumo)
            {
                fumoPanle.OnWardrobeSelect(curSelectId);
            }
            else
            {
                strenPanel.OnWardrobeSelect(curSelectId);
            }

            // The fumo panel's OnStopAuto runs on every accepted selection, whichever sub-view is
            // active.
            fumoPanle.OnStopAuto();

        }

        /// <summary>
        /// Lights the first star entries of the 12 cached in Init and darkens the rest. For star 5,
        /// entries 0 to 4 are lit and 5 to 11 are dark. Star 0 darkens all of them, and any value
        /// of 12 or above lights all of them.
        /// </summary>
        public void SetStar(GameObject parent, byte star)
        {
            for (int i = 1; i <= 12; i++)
            {
                if (i <= star)
                {
                    darks[i - 1].SetActive(false);
                    lights[i - 1].SetActive(true);
                }
                else
                {
                    darks[i - 1].SetActive(true);
                    lights[i - 1].SetActive(false);
                }
            }
        }

        #endregion

        GameObject btn_re;
        GameObject[] darks = new GameObject[12];
        GameObject[] lights = new GameObject[12];

        /// <summary>
        /// Last sub-view toggle that OnSubViewChange accepted. It is null until the first accepted
        /// switch, and the fumo refusals return to it.
        /// </summary>
        UIToggle lastToggle = null;

        /// <summary>
        /// Set by ShowGrid from ClosetMode.IsFumoHHHD for wing or non-wing. It gates every fumo red
        /// dot.
        /// </summary>
        bool isRichItem = false;

        /// <summary>
        /// The wing and fashion tab dots each combine three ClosetMode flags. The fumo tip shows
        /// only for an owned, unexpired item that IsOwn confirms, and only when isRichItem and
        /// IsFumoEquip both hold.
        /// </summary>
        public void UpdateHHHD(PWardrobe data)
        {
            Fashionhhhd.SetActive(Singleton<ClosetMode>.Instance.ShowFashionRedTips || Singleton<ClosetMode>.Instance.ShowCanActiveRedTips ||
            Singleton<ClosetMode>.Instance.ShowFashionFumoRedTips);
            Winghhhd.SetActive(Singleton<ClosetMode>.Instance.ShowWingRedTips || Singleton<ClosetMode>.Instance.ShowCanActiveRedTipsWing ||
            Singleton<ClosetMode>.Instance.ShowWingFumoRedTips);
            if (data == null)
            {
                // With no item given, the tip is judged for curSelectId, which is what ModeUpdate
                // relies on when it passes null.
                data = Singleton<ClosetMode>.Instance.getMyWardrobe(curSelectId);
            }
            if (data == null || Singleton<ClosetMode>.Instance.IsOutDate(data) || !Singleton<ClosetMode>.Instance.IsOwn(data.id))
            {
                tipsFumo.SetActive(false);
            }
            else
            {
                tipsFumo.SetActive(isRichItem && Singleton<ClosetMode>.Instance.IsFumoEquip(data));
            }

        }
        #endregion

    }
}
