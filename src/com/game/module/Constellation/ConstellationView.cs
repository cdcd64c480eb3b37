/*
 * Drives the constellation equipment panel. It has a grid of slots filled from
 * ConstellationMode.equipList by position, and a side bag (SimpleBagView) that this view's
 * callbacks filter and sort. It also has extra slots bought with diamonds, and a star soul bonus
 * that counts only once twelve pieces are equipped. Init caches widgets and builds the slots;
 * HandleAfterOpenView opens the bag and refreshes; later refreshes arrive as
 * ConstellationMode.dataUpdated codes in DataUpdate. ResetList is the central refresh: it fills
 * slots, sums equipment power into power1, lets showConstellation and GetAttr set power2, writes
 * the total and reselects a slot.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using static com.game.AppNet;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Role;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.Public.core;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Proto;
using UnityEngine;

namespace com.game.module.Constellation
{
    class ConstellationView : BaseView<ConstellationView>
    {
        override public string url
        {
            get { return "UI/Constellation/ConstellationView.assetbundle"; }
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
                return false;
            }
        }

        /// <summary>
        /// The same id is passed to RulesView.ShowWindow when the rule button is clicked.
        /// </summary>
        public override int panelID
        {
            get { return 142; }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        /// <summary>
        /// Fixed constellation slots, built lazily in ResetList from the children of svGrid/grid/0,
        /// and set to null on close so the next ResetList rebuilds them.
        /// </summary>
        ItemContainer[] itemList;
        /// <summary>
        /// Slot that bag picks are equipped into; BagSelectCallBack turns its object name into the
        /// slot byte, and ShowArrowRule compares bag items with the piece it holds.
        /// </summary>
        ItemContainer curSelectItem;
        /// <summary>
        /// Overview property labels; ResetPropertys reuses them by index and clones attrs[0] when
        /// more are needed.
        /// </summary>
        List<UILabel> attrs;
        /// <summary>
        /// Star soul property labels, filled the same way by GetAttr.
        /// </summary>
        List<UILabel> xinghunattrs;
        /// <summary>
        /// Extra diamond slots; grid index i maps to equip position i + 13 and to price diam[i].
        /// </summary>
        List<ExtraGrid> extraGrids;
        const byte EXTRA_GRID_NUM = 12;

        UICenterOnChild centerOnChild;
        /// <summary>
        /// Name of the centered grid page, parsed as a byte in onCenterFinish and read by setPage.
        /// </summary>
        byte pageCur;

        GameObject pageSelect;

        GameObject sousouBg;

        GameObject sousouScrollView;
        GameObject fightpowertxt;
        GameObject starhunItem;
        GameObject xinghunScrollView;
        private UILabel _xinghunlabel;
        UILabel xingzuoLabel;
        /// <summary>
        /// Fight power of the equipped pieces, reset and summed on each ResetList pass.
        /// </summary>
        int power1;
        /// <summary>
        /// Star soul fight power, set by GetAttr and zeroed there unless exactly twelve pieces are
        /// equipped.
        /// </summary>
        int power2;
        /// <summary>
        /// Goods ids of equipped slots, appended during each ResetList pass.
        /// </summary>
        public List<uint> exitGoodsIdList;
        /// <summary>
        /// Last highlighted slot, unhighlighted when another slot is selected.
        /// </summary>
        ItemContainer oldItem;
        PCustomDataType.PEquipPos equipPos1;
        int pow1;
        PCustomDataType.PEquipPos equipPos2;
        int pow2;

        public ConstellationView()
        {
            exitGoodsIdList = new List<uint>();
            equipPos1 = new PCustomDataType.PEquipPos();
            equipPos2 = new PCustomDataType.PEquipPos();
        }

        public UILabel Xinghunlabel
        {
            get { return this._xinghunlabel; }
            set { this._xinghunlabel = value; }
        }
        public ItemContainer CurSelectItem
        {
            get { return this.curSelectItem; }
            set { this.curSelectItem = value; }
        }

        protected override void Init()
        {
            FindInChild<Button>("sousouBg/btn_close").onClick = (go =>
            {
                CloseSousouBgView();
            });
            FindInChild<Button>("btn_close").onClick = (go =>
            {
                CloseView();
            });
            //规则
            FindInChild<UIWidgetContainer>("rule").onClick = (go => {
                RulesView.instance.ShowWindow(this.panelID, null);
            });

            //搜搜
            FindInChild<UIWidgetContainer>("sousou").onClick = (go =>
            {
                sousou();
            });
            FindInChild<Button>("starhun").onClick = (go =>
            {
                starhun();
            });


            starhunItem = FindChild("starhun");
            sousouBg = FindChild("sousouBg");
            sousouScrollView = FindChild("scrollView");
            // The empty-list hint sits inside the overlay scroll view and is toggled by sousou.
            xingzuoLabel = NGUITools.FindChild(sousouScrollView, "xingzuoLabel").GetComponent<UILabel>();
            xinghunScrollView = FindChild("xinghunscrollview");
            fightpowertxt = FindChild("fightpower/fightTitle/fightpowertxt");
            Xinghunlabel = FindChild("xinghunscrollview/xinghunlabel").GetComponent<UILabel>();



            // The overlay and both scroll views start hidden; sousou shows them and
            // CloseSousouBgView hides them again.
            sousouBg.SetActive(false);
            sousouScrollView.SetActive(false);
            xinghunScrollView.SetActive(false);

            power1 = 0;
            power2 = 0;

            GameObject at = FindChild("scrollView/attrs");
            attrs = new List<UILabel>();
            for (int i = 0; i < at.transform.childCount; i++)
            {
                // Children are looked up by their index as a name, so the attrs node must have
                // children named 0 to childCount-1; a missing name fails here.
                attrs.Add(at.transform.Find(i.ToString()).GetComponent<UILabel>());
                NGUITools.SetActive(attrs[i], false);
            }

            GameObject xinghunattr = FindChild("xinghunscrollview/attrs");
            xinghunattrs = new List<UILabel>();
            for (int i = 0; i < xinghunattr.transform.childCount; i++)
            {
                // Star soul labels follow the same naming rule as the attrs labels above.
                xinghunattrs.Add(xinghunattr.transform.Find(i.ToString()).GetComponent<UILabel>());
                NGUITools.SetActive(xinghunattrs[i], false);
            }

            extraGrids = new List<ExtraGrid>();

            centerOnChild = FindInChild<UICenterOnChild>("svGrid/grid");
            // Each swipe of the grid ends in onCenterFinish, which moves the page highlight.
            centerOnChild.onCenterFinish = onCenterFinish;

            // The first ResetList call builds itemList; setPage(0) then highlights the tab for
            // pageCur, which is still 0.
            ResetList();
            setPage(0);
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        private void setPage(byte page)
        {
            //页面切换标签
            if (pageSelect != null)
                NGUITools.FindChild(pageSelect, "highlight").SetActive(false);
            // The tab comes from pageCur rather than the argument, so callers set pageCur first,
            // as onCenterFinish does.
            pageSelect = FindChild("page/" + pageCur);
            NGUITools.FindChild(pageSelect, "highlight").SetActive(true);
        }

        //查看星座列表
        void sousou()
        {
            // Star soul values are refreshed before the overlay shows. The soul hint stays visible
            // until all twelve pieces are equipped, and the empty hint shows only when nothing is
            // equipped.
            showConstellation();
            //格子背景显示
            sousouBg.SetActive(true);
            sousouScrollView.SetActive(true);
            xinghunScrollView.SetActive(true);
            if (Singleton<ConstellationMode>.Instance.equipList.Count == 12)
            {
                NGUITools.SetActive(Xinghunlabel, false);
            }
            else
            {
                NGUITools.SetActive(Xinghunlabel, true);
            }
            NGUITools.SetActive(xingzuoLabel, Singleton<ConstellationMode>.Instance.equipList.Count > 0 ? false : true);
        }

        void starhun()
        {
            Singleton<StarhunView>.Instance.OpenView();
        }

        void checkStarhunOpen()
        {
            // Always reveals the star soul button; ResetList calls this after every refresh.
            starhunItem.SetActive(true);
        }


        //关闭查看环
        void CloseSousouBgView()
        {
            //格子背景隐藏
            sousouBg.SetActive(false);
            sousouScrollView.SetActive(false);
            xinghunScrollView.SetActive(false);
        }

        void onCenterFinish()
        {
            // The centered child's name must be a byte number such as "1"; any other name makes
            // byte.Parse throw.
            pageCur = byte.Parse(centerOnChild.centeredObject.name);
            setPage(pageCur);
        }

        protected override void HandleAfterOpenView()
        {
            // The bag opens beside this panel with this view's callbacks: BagSelectCallBack on a
            // pick, ShowRule to filter, ShowArrowRule for per-item arrows and Comparison for
            // order.
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG, new Vector3(90, 0, 0), BagSelectCallBack, ShowRule, true, null, ShowArrowRule, null, Comparison);
            Singleton<ConstellationMode>.Instance.isShowCanChange = false;
            Singleton<ConstellationMode>.Instance.IsShowView = true;
            updateExtraList();
            // ResetList runs last, so an unlocked empty main slot it finds replaces a selection
            // that updateExtraList moved to an extra grid.
            ResetList();
        }

        //刷新额外位置
        void updateExtraList()
        {
            // Extra-slot diamond prices come from the diam array of price row 4776; its length
            // caps how many extra grids can be used.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776u);

            for (int i = 0; i < extraGrids.Count; i++)
            {
                ExtraGrid o = extraGrids[i];
                //钻石价格表内没有，不启用
                if (priceVo.diam.Length <= i)
                {
                    o.Available = false;
                    continue;
                }
                //现有开启状态
                bool lockState = i >= Singleton<ConstellationMode>.Instance.ExtraCount;
                o.Available = true;
                o.LabelPrice.text = priceVo.diam[i].ToString();
                o.IsLock = lockState;
                // Assigning onClick replaces the earlier handler, so repeated refreshes do not
                // stack clicks.
                o.Item.onClick = (go => { OnClickItem(go, true); });

                // Extra grid i holds the piece at equip position i + 13, so grid 0 is position 13.
                PCustomDataType.PGoods pgoods = Singleton<ConstellationMode>.Instance.equipList.Find(pg => pg.pos == (i + 13));

                if (pgoods != null)
                {
                    o.Item.setGoods(pgoods.goodsId, pgoods.id);
                    NGUITools.SetActive(o.LabelName, false);
                }
                else
                {
                    o.Item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON);
                    NGUITools.SetActive(o.LabelName, true);
                }
                o.Item.updateGoodsSprite(true);
                // When the selected slot holds a piece, the selection moves to an open empty extra
                // grid. The first such grid wins, because the selection is empty after the move
                // and the test then fails.
                if (CurSelectItem != null && CurSelectItem.GoodsId != Singleton<ItemManager>.Instance.EMPTY_ICON && o.Item.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON && !o.IsLock)
                {
                    CurSelectItem = o.Item;
                }
            }

            if (CurSelectItem != null)
            {
                // Reapplies the highlight and bag button text for the selection without opening
                // tips.
                OnClickItem(CurSelectItem.gameObject, false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Refreshes red-dot tips and closes the bag together with this view; clearing itemList
            // makes the next ResetList rebuild the slot containers.
            Singleton<ConstellationMode>.Instance.SetRedTips();
            Singleton<SimpleBagView>.Instance.CloseView();
            Singleton<GoodsMode>.Instance.CheckCanChangeEquipRedTips();
            itemList = null;
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler from the mode's
            // event.
            Singleton<ConstellationMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object sender, int code)
        {
            //格子列表刷新
            if (code == 1)
            {
                Singleton<SimpleBagView>.Instance.ReLoad(false);
                ResetList();
            }
            else if (code == 2)
            {
                updateExtraList();
            }
            else if (code == 3&&this.gameObject!=null)//消息回来后 界面关闭了 但是没有释放 就会报错
            {
                if (gameObject.activeSelf) {
                    Singleton<SimpleBagView>.Instance.ReLoad(false);
                }
                    
            }
        }

        void ResetList()
        {
            // The first pass builds the containers and per-slot lock visuals; later passes only
            // refresh the slot contents.
            if (itemList == null)
            {
                GameObject itemsGo = FindChild("svGrid/grid/0");
                // The grid's last 12 children stay out of itemList, so slot i is the child named i
                // for every i below childCount - 12.
                itemList = new ItemContainer[itemsGo.transform.childCount-12];
                for (int i = 0; i < itemList.Length; i++)
                {
                    itemList[i] = NGUITools.AddMissingComponent<ItemContainer>(itemsGo.transform.Find(i.ToString()).gameObject).initContainer();
                    ItemContainer itemBase = itemList[i];
                    // Slot i unlocks at the level in star level row i + 1; a missing row keeps the
                    // slot locked and leaves its unlock text empty.
                    SysStarLvlVo bzvo = BaseDataMgr.instance.GetDataById<SysStarLvlVo>((uint)(i + 1));
                    UILabel stateLabel = NGUITools.FindInChild<UILabel>(itemBase.gameObject, "open");
                    stateLabel.transform.localPosition = new Vector3(0, -21, 0);
                    UILabel nameLabel = NGUITools.FindInChild<UILabel>(itemBase.gameObject, "name");
                    UISprite icon = NGUITools.FindInChild<UISprite>(itemBase.gameObject, "icon");
                    icon.SetDimensions(22, 24);
                    nameLabel.text = Singleton<ConstellationMode>.Instance.GetConstellationName(i);//获取星座名
                    stateLabel.text = bzvo != null ? Singleton<RoleRebornMode>.Instance.GetRebornAndLv(bzvo.lvl) + LanguageManager.GetWord("ConstellationView_600") : string.Empty;//获取锁状态
                    // Locked slots show the unlock text and a bind mark, with the icon raised and
                    // the name hidden; unlocked slots hide the tips mark instead.
                    var isLock = bzvo == null || MeVo.instance.Level < bzvo.lvl;               
                    if (isLock)
                    {
                        itemList[i].FindChild("bind").gameObject.SetActive(true);
                    }
                    else {
                        itemList[i].FindChild("bind").gameObject.SetActive(false);

                    }
                    NGUITools.SetActive(stateLabel, isLock);
                    if (isLock)
                    {
                        itemBase.spriteIcon.transform.localPosition = new Vector3(0, 8, 0);
                        NGUITools.SetActive(nameLabel, false);
                    }
                    else
                    {
                        itemBase.setTipsActive(false);
                    }
                }
                // Default selection; the fill loop below may move it.
                CurSelectItem = itemList[0];
            }

            // isNotLv records that the first unlocked empty slot has been chosen. Example: slots 0
            // and 1 are filled and slot 2 is unlocked but empty, so slot 2 becomes selected. If
            // every unlocked slot is filled, the earlier selection stays.
            bool isNotLv = false;
            power1 = 0;
            for (int i = 0; i < itemList.Length; i++)
            {
                var lvlVo = BaseDataMgr.instance.GetDataById<SysStarLvlVo>((uint)(i + 1));
                ItemContainer con = itemList[i];
                // Clicks from the grid pass showTipe true, so filled slots open equipment tips.
                con.onClick = (o) => OnClickItem(o, true);

                // Slot i shows the piece at equip position i + 1.
                PCustomDataType.PGoods pgoods = Singleton<ConstellationMode>.Instance.equipList.Find(pg => pg.pos == (i + 1));

                if (pgoods != null)
                {
                    con.setGoods(pgoods.goodsId, pgoods.id);
                    UISprite icon = NGUITools.FindInChild<UISprite>(con.gameObject, "icon");
                    icon.SetDimensions(60, 60);
                    NGUITools.FindChild(con.gameObject, "name").SetActive(false);
                }
                else if (lvlVo != null && MeVo.instance.Level >= lvlVo.lvl)
                {
                    if (!isNotLv)
                    {
                        CurSelectItem = itemList[i];
                        isNotLv = true;
                    }
                    con.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON);
                    NGUITools.FindChild(con.gameObject, "name").SetActive(true);
                }
                // Locked empty slots get no setGoods call here and keep whatever goods they
                // already show.
                con.updateGoodsSprite(true);

                if (con.GoodsInfo != null || con.equipPos != null)
                {
                    Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
                    // Only pieces found in equipList add power: each one's fight point, from its
                    // properties and equip row, is added to power1.
                    if (pgoods != null)
                    {
                        SysEquipVo equipVo = VoUtils.GetEquiptVo(pgoods);
                        dic = GoodsConst.GetEquipProperty(pgoods);
                        power1 += (int)GoodsConst.CalcEquipFightPoint(dic, equipVo);
                        exitGoodsIdList.Add(con.GoodsInfo.goodsId);
                    }

                }
            }
            // showArrow does work only when ConstellationMode.IsShowArrow is set.
            // showConstellation must run before the total is written, because it sets power2.
            showArrow();
            //战力
            showConstellation();
            UILabel label = fightpowertxt.GetComponent<UILabel>();
            // Example: power1 of 1200 and power2 of 300 shows 1500.
            int allFightPoint = power1 + power2;
            label.text = allFightPoint.ToString();

            // Reselecting with showTipe false refreshes the highlight and bag button text without
            // popping tips.
            OnClickItem(CurSelectItem.gameObject, false);
            checkStarhunOpen();
            ResetPropertys();
        }


        public uint GetAllFightPoint()
        {
            // Same sum as the fight power label in ResetList, cast to uint.
            return (uint)(power1 + power2);
        }

        //右边的属性
        void ResetPropertys()
        {
            // Each entry pairs a flat value (item1) with a percent value (item2). Flat values are
            // listed first, then percents, both in enum order and sharing one running label index.
            Dictionary<PropertyConst, com.game.Public.core.Tuple<int, uint>> dict = Singleton<ConstellationMode>.Instance.GetPropertys();
            int index = 0;

            #region showOld
            foreach (var item in Enum.GetValues(typeof(PropertyConst)))
            {
                PropertyConst field = (PropertyConst)item;
                if (dict.ContainsKey(field))
                {
                    string attrName = null;
                    string attrValue = null;
                    int val = dict[field].item1;
                    if (val != 0)
                    {
                        switch (field)
                        {
                            case PropertyConst.att_p_min:
                            case PropertyConst.att_m_min:
                                attrName = PlayerConst.getPropertyNameById(field, true);
                                // Relies on the max member coming right after the min member in
                                // the enum; min 50 and max 80 show "50-80".
                                if (dict.ContainsKey(field + 1))
                                {
                                    attrValue = val + "-" + dict[field + 1].item1;
                                }
                                else
                                {
                                    attrValue = val + "";
                                }
                                break;
                            case PropertyConst.att_p_max:
                            case PropertyConst.att_m_max:
                                // Max values already appear next to their min; continue moves to
                                // the next enum value without using a label.
                                continue;
                            case PropertyConst.cd_reduce_1:
                            case PropertyConst.cd_reduce_2:
                            case PropertyConst.cd_reduce_3:
                            case PropertyConst.cd_reduce_4:
                                // The skill slot runs from 1 to 4 counted from cd_reduce_1, so
                                // cd_reduce_3 gives skill 3. The value is in thousandths, so 1500
                                // shows 1.5 followed by the unit word.
                                attrName = string.Format(PlayerConst.getPropertyNameById(field), Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte)(field - PropertyConst.cd_reduce_1 + 1)));//获取技能名
                                float typeValue = val / 1000.0f;
                                attrValue = typeValue.ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
                                break;
                            case PropertyConst.hit:
                            case PropertyConst.dodge:
                            case PropertyConst.crit:
                            case PropertyConst.flex:
                            case PropertyConst.hurt_re_p:
                            case PropertyConst.hurt_re_m:
                            case PropertyConst.def_ignore:
                                attrName = PlayerConst.getPropertyNameById(field);
                                // Integer division drops the fraction: 1250 shows 12%.
                                attrValue = val / 100 + "%";
                                break;
                            default:
                                attrName = PlayerConst.getPropertyNameById(field);
                                attrValue = "" + val;
                                break;
                        }

                        if (index < attrs.Count)
                        {
                            attrs[index].text = setAttrTextColor(attrName, attrValue);
                            NGUITools.SetActive(attrs[index], true);
                        }
                        else
                        {
                            // More labels are cloned from attrs[0] under the same parent, so at
                            // least one label child must exist.
                            UILabel attr = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                            attrs.Add(attr);
                            attr.text = setAttrTextColor(attrName, attrValue);
                        }
                        index++;
                    }
                }
            }
            #endregion
            #region showNew
            foreach (var item in Enum.GetValues(typeof(PropertyConst)))
            {
                PropertyConst field = (PropertyConst)item;
                if (dict.ContainsKey(field))
                {
                    string attrName = null;
                    string attrValue = null;
                    uint val = dict[field].item2;
                    if (val != 0)
                    {
                        attrName = PlayerConst.getPropertyNameById(field);
                        // Every percent entry uses the same integer division; 350 gives 3%.
                        attrValue = val / 100 + "%";

                        if (index < attrs.Count)
                        {
                            attrs[index].text = setAttrTextColor(attrName, attrValue);
                            NGUITools.SetActive(attrs[index], true);
                        }
                        else
                        {
                            UILabel attr = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                            attrs.Add(attr);
                            attr.text = setAttrTextColor(attrName, attrValue);
                        }
                        index++;
                    }
                }
            }
            #endregion

            // Hides labels left over from a longer earlier list.
            for (; index < attrs.Count; index++)
            {
                NGUITools.SetActive(attrs[index], false);
            }
        }

        public string setAttrTextColor(string attrName, string attrValue)
        {
            // Joins the name and value with a full-width colon and lets ColorUtils color them.
            return ColorUtils.SetTextColor(attrName + "：", attrValue);
        }

        //格子点击
        void OnClickItem(GameObject go, bool showTipe)
        {
            // Serves both main and extra slots; if go has no ItemContainer, nothing happens.
            ItemContainer con = go.GetComponent<ItemContainer>();
            if (con != null)
            {
                //额外格子中锁定的格子
                ExtraGrid extraGrid = extraGrids.Find(o => o.Go == go);
                // Extra grids without a price ignore clicks.
                if (extraGrid != null && !extraGrid.Available)
                {
                    return;
                }
                if (extraGrid != null && extraGrid.IsLock)
                {
                    //提示花费钻石开启格子
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776u);
                    // The price is for the next grid to open, diam[ExtraCount], whichever locked
                    // grid was clicked; ExtraCount 2 charges diam[2]. A missing price shows 0.
                    byte lockIndex = Singleton<ConstellationMode>.Instance.ExtraCount;
                    uint needDiamM = priceVo.diam.Length > lockIndex ? priceVo.diam[lockIndex] : 0;
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("ConstellationView_700"), needDiamM), "OK_CANCEL", () =>
                    {
                        // Only the OK path of the alert sends the unlock request.
                        var ms = Module_5.write_5_16(9, 1);
                        gameNet.send(ms);
                    });
                    return;
                }
                // Slots showing the lock icon cannot be selected.
                if (con.GoodsId != Singleton<ItemManager>.Instance.LOCK_ICON)
                {
                    if (null != oldItem)
                    {
                        oldItem.SetHighLightState(false);
                    }
                    con.SetHighLightState(true);
                    oldItem = con;
                    CurSelectItem = con;
                    // Setting IsShowArrow lets the next showArrow pass recompute the slot arrows.
                    Singleton<ConstellationMode>.Instance.IsShowArrow = true;
                    Singleton<SimpleBagView>.Instance.UpdateShowArrowRule();
                    // The bag button text depends on whether the selected slot is empty.
                    if (con.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON)
                    {

                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_300");
                    }
                    else
                    {
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_400");
                        if (showTipe)
                        {
                            OnItemTips(con);
                        }
                    }
                }
            }
        }

        public bool ShowRule(PCustomDataType.PGoods good)
        {
            // Bag filter: a piece is listed only if it is equipment, and the player meets its
            // level. Its price must be at least 10, and it must be identified when it can be. Its
            // job must match the player's and its type must be 1.
            if (!GoodsConst.IsEquip(good.goodsId))
                return false;

            var predicate = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);

            if (MeVo.instance.Level < predicate.lvl)
                return false;

            if (predicate.goods_price < 10)
                return false;

            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
                return false;

            if ((predicate.job != MeVo.instance.job) || (predicate.type != 1))
            {
                return false;
            }
            return true;
        }


        void showArrow()
        {
            if (itemList == null)
            {
                return;
            }
            if (!Singleton<ConstellationMode>.Instance.IsShowArrow)
                return;
            // Clears the flag, so arrows are recomputed only after something sets IsShowArrow
            // again.
            Singleton<ConstellationMode>.Instance.IsShowArrow = false;
            // Candidates are the bag's equipment that passes ShowRule.
            List<PCustomDataType.PGoods> bagItemList = Singleton<GoodsMode>.Instance.GetEquipListInBag().FindAll(o => Singleton<ConstellationView>.Instance.ShowRule(o));
            for (int i = 0; i < itemList.Length; i++)
            {
                UISprite arrow = itemList[i].FindInChild<UISprite>("arrow");
                if (arrow != null)
                {
                    //已装备的
                    if (itemList[i].GoodsInfo != null)
                    {
                        // Empty slots never show an arrow; filled slots start hidden and are
                        // switched on below.
                        NGUITools.SetActive(arrow, false);
                        if (bagItemList == null)
                        {
                            continue;
                        }
                        // The arrow shows when getCanEquipt accepts a bag piece with the same pos
                        // and color as this slot's piece.
                        PCustomDataType.PGoods change = bagItemList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(itemList[i].GoodsInfo).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(itemList[i].GoodsInfo).color);
                        if (change != null && Singleton<ConstellationMode>.Instance.getCanEquipt(change, itemList[i].GoodsInfo))
                        {
                            NGUITools.SetActive(arrow, true);
                        }
                        else
                        {
                            // Otherwise each candidate is checked. If an equipped piece shares its
                            // pos and color, the arrow shows only when that matches this slot and
                            // getCanEquipt accepts. If no equipped piece matches, the first
                            // candidate getCanEquipt accepts shows the arrow.
                            foreach (var temp in bagItemList)
                            {
                                PCustomDataType.PGoods goods = Singleton<ConstellationMode>.Instance.equipList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(temp).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(temp).color);
                                if (goods != null)
                                {
                                    if (VoUtils.GetEquiptVo(itemList[i].GoodsInfo).pos == VoUtils.GetEquiptVo(goods).pos && VoUtils.GetEquiptVo(itemList[i].GoodsInfo).color == VoUtils.GetEquiptVo(goods).color && Singleton<ConstellationMode>.Instance.getCanEquipt(temp, itemList[i].GoodsInfo))
                                    {
                                        NGUITools.SetActive(arrow, true);
                                    }
                                }
                                else if (Singleton<ConstellationMode>.Instance.getCanEquipt(temp, itemList[i].GoodsInfo))
                                {
                                    NGUITools.SetActive(arrow, true);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(arrow, false);
                    }
                }
            }
        }

        bool ShowArrowRule(PCustomDataType.PGoods good)
        {
            // Called by the bag for each item; it first refreshes the slot arrows, then decides
            // whether good gets an arrow relative to the selected slot.
            showArrow();
            // Whether or not equipList has reached getConstellationOpenCount, the result follows
            // one rule. If an equipped piece shares good's pos and color, good gets an arrow only
            // when the selected slot holds that kind and getCanEquipt accepts. Otherwise the
            // selected slot's piece, if any, goes to getCanEquipt, and with none the answer is
            // true.
            if (Singleton<ConstellationMode>.Instance.equipList.Count < Singleton<ConstellationMode>.Instance.getConstellationOpenCount())
            {
                //已经装备的
                PCustomDataType.PGoods equipidPGood = Singleton<ConstellationMode>.Instance.equipList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(good).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(good).color);
                if (equipidPGood != null)
                {
                    //这一位置上有装备
                    if (curSelectItem != null)
                    {
                        if (curSelectItem.GoodsInfo != null)
                        {
                            if (VoUtils.GetEquiptVo(curSelectItem.GoodsInfo).pos == VoUtils.GetEquiptVo(good).pos && VoUtils.GetEquiptVo(curSelectItem.GoodsInfo).color == VoUtils.GetEquiptVo(good).color)
                            {
                                //可以装备
                                if (Singleton<ConstellationMode>.Instance.getCanEquipt(good, curSelectItem.GoodsInfo))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }

                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //这一位置上没有装备
                    if (curSelectItem != null)
                    {
                        if (curSelectItem.GoodsInfo != null)
                        {
                            return Singleton<ConstellationMode>.Instance.getCanEquipt(good, curSelectItem.GoodsInfo);
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                PCustomDataType.PGoods equipidPGood = Singleton<ConstellationMode>.Instance.equipList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(good).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(good).color);
                if (equipidPGood != null)
                {
                    //这一位置上有装备
                    if (curSelectItem != null)
                    {
                        if (curSelectItem.GoodsInfo != null)
                        {
                            if (VoUtils.GetEquiptVo(curSelectItem.GoodsInfo).pos == VoUtils.GetEquiptVo(good).pos && VoUtils.GetEquiptVo(curSelectItem.GoodsInfo).color == VoUtils.GetEquiptVo(good).color)
                            {
                                //可以装备
                                if (Singleton<ConstellationMode>.Instance.getCanEquipt(good, curSelectItem.GoodsInfo))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    //这一位置上没有装备
                    if (curSelectItem != null)
                    {
                        if (curSelectItem.GoodsInfo != null)
                        {
                            return Singleton<ConstellationMode>.Instance.getCanEquipt(good, curSelectItem.GoodsInfo);
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        int Comparison(PCustomDataType.PGoods x, PCustomDataType.PGoods y)
        {
            // Orders bag items by fight point, highest first, because y is compared with x. With x
            // at 100 and y at 200 the result is positive, so y comes first.
            uint leftPower = GoodsConst.CalcEquipFightPoint(y, null);
            uint rightPower = GoodsConst.CalcEquipFightPoint(x, null);
            return leftPower.CompareTo(rightPower);
        }

        //装备
        void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            // Without a selected slot the pick is ignored.
            if (curSelectItem != null)
            {
                PCustomDataType.PGoods shuju = Singleton<ConstellationMode>.Instance.equipList.Find(o => VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(pGoods).color && VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(pGoods).pos);
                // If a piece of the same color and pos is already equipped, a confirm appears
                // first; only OK sends equip code 1, and Cancel closes the equipment tips.
                if (shuju != null)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ConstellationView_800"), "constellview", () =>
                    {
                        Singleton<ConstellationMode>.Instance.IsShowArrow = true;
                        // The slot byte is the slot name plus 1. For example, slot "3" gives 4.
                        Singleton<ConstellationControl>.Instance.SetGoods(1, pGoods.id, (byte)(byte.Parse(CurSelectItem.name) + 1));
                    }, LanguageManager.GetWord("ConfirmView.Ok"), () =>
                    {
                        Singleton<EquiptTipsView>.Instance.CloseView();
                    }, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    Singleton<ConstellationMode>.Instance.IsShowArrow = true;
                    Singleton<ConstellationControl>.Instance.SetGoods(1, pGoods.id, (byte)(byte.Parse(CurSelectItem.name) + 1));
                }
            }
        }

        void OnItemTips(ItemContainer item)
        {
            // Empty slots have no tips.
            if (item.GoodsInfo == null)
            {
                return;
            }
            //通过位置获取数据
            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("ConstellationView_500"), (ojj) =>
            {
                // The tips button unequips with code 2 at the clicked slot, whose byte is again
                // its name plus 1.
                Singleton<ConstellationMode>.Instance.IsShowArrow = true;
                Singleton<EquiptTipsView>.Instance.CloseView();
                Singleton<ConstellationControl>.Instance.SetGoods(2, item.GoodsInfo.id, (byte)(byte.Parse(item.name) + 1));
            });
            PCustomDataType.PGoods equiptInfo = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(item.GoodsInfo).pos, MeVo.instance.EquipSet);
            // The tips come from a deep copy of the character's equipped piece at the same pos,
            // with this slot piece's attributes copied onto it.
            PCustomDataType.PGoods copy = equiptInfo.DeepCopy();
            GoodsConst.CopyEquipAttr(copy, item.GoodsInfo);
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(copy, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, item.gameObject);
        }
        //星魂属性
        void GetAttr(uint lv, int num = -1)
        {
            // Star soul row for lv; each attr entry is read as type at [0] and value at [2], and
            // zero values are skipped.
            var constStarDavidsVo = BaseDataMgr.instance.GetDataById<SysStarDavidsVo>(lv);
            Dictionary<PropertyConst, uint> rangeDic = new Dictionary<PropertyConst, uint>();
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            rangeDic[PropertyConst.att_p_min] = 0;
            rangeDic[PropertyConst.att_p_max] = 0;
            rangeDic[PropertyConst.att_m_min] = 0;
            rangeDic[PropertyConst.att_m_max] = 0;
            rangeDic[PropertyConst.att_min] = 0;
            rangeDic[PropertyConst.att_max] = 0;
            // A missing row returns before power2 is touched, so power2 keeps its previous value.
            if (constStarDavidsVo == null)
            {
                return;
            }
            // Without exactly twelve equipped pieces, star soul gives no power and all its labels
            // are hidden.
            if (Singleton<ConstellationMode>.Instance.equipList.Count != 12)
            {
                power2 = 0;
                for (int i = 0; i < xinghunattrs.Count; i++)
                {
                    NGUITools.SetActive(xinghunattrs[i], false);
                }
                return;
            }
            int labelIndex = 0;
            foreach (var attr in constStarDavidsVo.attr)
            {
                var type = (PropertyConst)attr[0];
                if (attr[2] == 0)
                    continue;
                // Attack range values go into rangeDic for text only; every other type goes into
                // attrDic, whose Add throws if a type repeats in the row.
                if (type == PropertyConst.att_p_max || type == PropertyConst.att_p_min || type == PropertyConst.att_m_max || type == PropertyConst.att_m_min || type == PropertyConst.att_max || type == PropertyConst.att_min)
                {
                    rangeDic[type] = attr[2];
                }
                else
                {
                    attrDic.Add(type, (int)attr[2]);
                }
            }
            string rangeText = "";
            string attrMax = "";
            string attrNone = "";
            // Only one range line is built: physical first, then magic, then the generic pair,
            // which borrows the physical attack name.
            if (rangeDic[PropertyConst.att_p_max] != 0 || rangeDic[PropertyConst.att_p_min] != 0)
            {
                rangeText += PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" +
                    string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_p_min]) + string.Format("[5e4641]{0}[-]", "-") + string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_p_max]);
            }
            else if (rangeDic[PropertyConst.att_m_max] != 0 || rangeDic[PropertyConst.att_m_min] != 0)
            {
                rangeText += PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" +
                    string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_m_min]) + string.Format("[5e4641]{0}[-]", "-") + string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_m_max]);
            }
            else if (rangeDic[PropertyConst.att_max] != 0 || rangeDic[PropertyConst.att_min] != 0)
            {
                rangeText += PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" +
                    string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_min]) + string.Format("[5e4641]{0}[-]", "-") + string.Format("[5e4641]{0}[-]", rangeDic[PropertyConst.att_max]);
            }

            //计算战力
            power2 = (int)GoodsConst.CalcFightPoint(attrDic, MeVo.instance.AttType, MeVo.instance.Level);
            // power2 above counts only attrDic, so range values add no fight power. Labels are
            // then filled in row order, and the entry whose name equals word ConstellationView_900
            // shows the range line instead.
            foreach (var attr in constStarDavidsVo.attr)
            {
                var type = (PropertyConst)attr[0];
                if (attr[2] == 0)
                    continue;
                if (labelIndex < xinghunattrs.Count)
                {
                    NGUITools.SetActive(xinghunattrs[labelIndex], true);
                    attrNone = string.Format("[8b7560]{0}[-]", VoUtils.GetRoleAttr((int)type));
                    attrMax = VoUtils.RoleAttrFormat(type, attr[2]);
                    if (VoUtils.GetRoleAttr((int)type) == LanguageManager.GetWord("ConstellationView_900"))
                    {
                        xinghunattrs[labelIndex].text = string.Format("[8b7560]{0}[-]", rangeText);
                    }
                    else
                    {

                        xinghunattrs[labelIndex].text = string.Format("[8b7560]{0}[-]", attrNone + ":") + string.Format("[5e4641]{0}[-]", attrMax);
                    }

                }
                else
                {
                    // Labels beyond the pool are cloned from xinghunattrs[0], and their text puts
                    // the range line between the name and the value.
                    var attrname = NGUITools.AddChild(xinghunattrs[0].transform.parent.gameObject, xinghunattrs[0].gameObject).GetComponent<UILabel>();
                    xinghunattrs.Add(attrname);
                    attrname.text = string.Format("[8b7560]{0}[-]", VoUtils.GetRoleAttr((int)type) + ":") + rangeText + VoUtils.RoleAttrFormat(type, attr[2]);
                }
                labelIndex++;
            }
            // Hides labels left over from a longer earlier row.
            for (; labelIndex < xinghunattrs.Count; labelIndex++)
            {
                NGUITools.SetActive(xinghunattrs[labelIndex], false);
            }
        }

        void showConstellation()
        {
            // The star soul level is the smallest entry of getRebornAllLIst, used only when the
            // list has one entry per equipped piece; [5, 3, 7] with three pieces gives 3.
            // Otherwise lv stays 0.
            List<uint> dataList = Singleton<ConstellationMode>.Instance.getRebornAllLIst();
            // With nothing equipped it returns early, so GetAttr does not run and power2 keeps its
            // previous value.
            if (Singleton<ConstellationMode>.Instance.equipList.Count == 0)
            {
                return;
            }
            uint lv = 0;
            if (dataList.Count == Singleton<ConstellationMode>.Instance.equipList.Count)
            {
                // Sorts the list returned by the mode in place before taking its first entry.
                dataList.Sort();
                lv = dataList[0];
            }
            GetAttr(lv, -1);
        }
    }
}
