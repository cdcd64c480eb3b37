/*
 * Drives a panel that spends material goods or diamonds to reroll the enchant attributes of the
 * wardrobe piece selected in ClosetView, with up to four attribute slots that can each be locked.
 * OnWardrobeSelect rebuilds the view from ClosetMode and the bag: the attribute rows, a pooled
 * grid of usable goods, the slider and the buttons. Goods chosen in the grid are kept in
 * costGoodsDic, and OnClickFumo checks them against GetFumoNeedItemCount before sending request6.
 * In auto mode, Update resends once a second while no request is pending. DataUpdated clears the
 * pending flag, refreshes the view and stops auto mode once the target star is reached.
 */
namespace Com.Game.Module.Closet
{
    using Assets.Scripts.com.game.module.Role.Goods;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Role;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// Selections in costGoodsDic, the lock toggles and the auto flags are shared state that nearly
    /// every handler reads, so a change to one usually needs OnWardrobeSelect or UpdateSlider to
    /// follow.
    /// </summary>
    public class ClosetFumoNewView : SimpleView
    {
        private UILabel labTitle;
        private UILabel labNone;
        private GameObject[] m_AttrGoList;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject m_GridObj;
        private UISlider slider;
        private UILabel txtSliderCount;
        private UILabel labelCost;
        private UISprite sprCostIcon;
        /// <summary>
        /// Maps a goods id to how many of it are picked for the next reroll; the sum of the values
        /// is compared with the needed count.
        /// </summary>
        private Dictionary<uint, uint> costGoodsDic;
        private UIToggle togDiam;
        private Button btnFumo;
        private Button btnAuto;
        private Button btnStop;
        private GameObject m_AutoViewObj;
        private UIPopupList m_PopupList;
        private int[] PopList;
        private Dictionary<string, int> PopItemList;
        /// <summary>
        /// isAuto turns the repeating loop on; isAutoSend is true while a request is in flight, so
        /// Update cannot send a second one before the reply.
        /// </summary>
        private bool isAuto;
        private bool isAutoSend;
        private bool isAutoUseDiam;
        /// <summary>
        /// Star threshold chosen in the popup; auto mode stops once the last rerolled attribute's
        /// color reaches it.
        /// </summary>
        private int autoSelectStar;
        private float f_AutoTime;
        private PCustomDataType.PWardrobe data;
        /// <summary>
        /// Both ids are set by wardrobe type in OnWardrobeSelect and swap roles between types;
        /// m_ExcGoodid is left out of the grid.
        /// </summary>
        private int m_UseGoodid;
        private int m_ExcGoodid;
        private bool IsGoodsNone;
        private SysPriceVo m_PriceVo;

        public ClosetFumoNewView()
        {
            costGoodsDic = new Dictionary<uint, uint>();
            PopList = new int[] { 1, 2, 3, 4, 5, 6 };
            // Default target is star 1, which Init uses to preselect the matching popup entry.
            autoSelectStar = 1;
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.NoneLayer; }
        }

        public override com.game.module.test.ViewType viewType
        {
            get { return com.game.module.test.ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 135; }
        }

        /// <summary>
        /// Auto-mode clock: fires at most once per second, and only when no request is pending.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (isAuto && Time.time > f_AutoTime + 1f && !isAutoSend)
            {
                f_AutoTime = Time.time;
                isAutoSend = true;
                // Diamond auto mode spends no goods, so any grid selection is dropped before
                // sending.
                if (isAutoUseDiam)
                {
                    costGoodsDic.Clear();
                }
                OnClickFumo(null);
            }
        }

        /// <summary>
        /// Caches widgets and wires every handler; it must run before OnWardrobeSelect, which
        /// relies on m_AttrGoList, grid and m_GridObj.
        /// </summary>
        protected override void Init()
        {
            labTitle = this.FindInChild<UILabel>("title");
            labNone = this.FindInChild<UILabel>("labnone");
            labNone.gameObject.SetActive(false);
            m_AttrGoList = new GameObject[4];
            for (int i = 0; i < m_AttrGoList.Length; i++)
            {
                m_AttrGoList[i] = FindChild("attlist/att" + i);
                GameObject go = m_AttrGoList[i];
                // Each slot's lock toggle redraws its lock icon and recomputes cost, since the
                // needed count grows with each lock and old selections no longer match it.
                NGUITools.FindInChild<UIToggle>(go, "lock").onStateChange = (bool isLocked) =>
                {
                    // A lock is turned back off once GetLockPosList counts four locks, with a
                    // message.
                    if (isLocked && GetLockPosList().Count >= 4)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                        UIToggle.current.value = false;
                        return;
                    }
                    // Locking is also refused until the item has four enchant attributes.
                    if (isLocked && data.enchantAttr.Count < 4)
                    {
                        UIToggle.current.value = false;
                        return;
                    }
                    NGUITools.FindChild(go, "lock/lock").SetActive(isLocked);
                    NGUITools.FindChild(go, "lock/unlock").SetActive(!isLocked);
                    UpdateCost();
                    // Selections are cleared because the needed count has just changed.
                    costGoodsDic.Clear();
                    OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
                };
            }
            scrollView = this.FindInChild<UIScrollView>("ScrollView");
            grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            // The grid's first child is kept as the template that OnWardrobeSelect clones when
            // more cells are needed.
            m_GridObj = grid.transform.GetChild(0).gameObject;
            slider = this.FindInChild<UISlider>("slider");
            txtSliderCount = this.FindInChild<UILabel>("slider/label");
            togDiam = this.FindInChild<UIToggle>("chkAutoBuy");
            togDiam.value = false;
            // Switching between goods and diamond payment clears the grid selection and redraws
            // both the grid and the cost label.
            togDiam.onStateChange = (bool state) =>
            {
                costGoodsDic.Clear();
                OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
                UpdateCost();
            };
            labelCost = this.FindInChild<UILabel>("cost/label");
            // Goods payment shows a fixed 10000; UpdateCost swaps this for the diamond price when
            // the toggle is on.
            labelCost.text = 10000u.ToString();
            sprCostIcon = this.FindInChild<UISprite>("cost/icon");
            btnFumo = this.FindInChild<Button>("btn_fumo");
            btnFumo.onClick = OnClickFumo;
            btnAuto = this.FindInChild<Button>("btn_autofumo");
            btnAuto.onClick = (GameObject obj) =>
            {
                m_AutoViewObj.SetActive(true);
            };
            btnStop = this.FindInChild<Button>("btn_stop");
            btnStop.onClick = OnStopAuto;
            m_AutoViewObj = FindChild("autowin");
            m_AutoViewObj.SetActive(false);
            NGUITools.FindInChild<Button>(m_AutoViewObj, "close").onClick = (GameObject obj) =>
            {
                m_AutoViewObj.SetActive(false);
            };
            // The two auto buttons only set flags; the loop itself starts in Update on the next
            // frame that passes the one-second check.
            NGUITools.FindInChild<Button>(m_AutoViewObj, "btn_goods").onClick = (GameObject obj) =>
            {
                m_AutoViewObj.SetActive(false);
                isAuto = true;
                isAutoUseDiam = false;
            };
            NGUITools.FindInChild<Button>(m_AutoViewObj, "btn_diam").onClick = (GameObject obj) =>
            {
                m_AutoViewObj.SetActive(false);
                isAuto = true;
                isAutoUseDiam = true;
            };
            m_PopupList = NGUITools.FindInChild<UIPopupList>(m_AutoViewObj, "btn_select");
            m_PopupList.items.Clear();
            EventDelegate.Add(m_PopupList.onChange, new EventDelegate.Callback(OnPopCheck));
            // Keyed by the color-language label so OnPopCheck can turn the chosen label back into
            // a star; two stars sharing a label would leave only the later one.
            PopItemList = new Dictionary<string, int>();
            foreach (int star in PopList)
            {
                PopItemList[ColorUtils.GetColorLanguage(star)] = star;
            }
            foreach (KeyValuePair<string, int> pair in PopItemList)
            {
                m_PopupList.items.Add(pair.Key);
                if (pair.Value == autoSelectStar)
                {
                    m_PopupList.value = pair.Key;
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if the popup value is not one of the labels added in Init.
        /// </summary>
        private void OnPopCheck()
        {
            autoSelectStar = PopItemList[m_PopupList.value];
        }

        /// <summary>
        /// Clearing isAutoSend too means a reply that arrives later will not restart anything.
        /// </summary>
        public void OnStopAuto(GameObject go = null)
        {
            isAuto = isAutoSend = false;
            UpdateBtn();
        }

        /// <summary>
        /// Builds the goods list to spend and the 1-based locked positions, then sends request6
        /// with the current wardrobe id. Auto mode checks funds itself and stops on shortage;
        /// manual mode requires the grid selection to match the needed count exactly.
        /// </summary>
        private void OnClickFumo(GameObject go)
        {
            List<PCustomDataType.PKeyValue> costList = new List<PCustomDataType.PKeyValue>();
            List<byte> lockList = GetLockPosList();
            if (isAuto)
            {
                if (isAutoUseDiam)
                {
                    // Diamond auto mode sends an empty cost list; it only checks that the diamond
                    // balance covers GetConstDiam.
                    if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < GetConstDiam())
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoNewView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                        OnStopAuto(null);
                        return;
                    }
                }
                else
                {
                    int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_UseGoodid, -1);
                    if (ownCount < GetFumoNeedItemCount())
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoNewView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                        OnStopAuto(null);
                        return;
                    }
                    // Goods auto mode always pays with m_UseGoodid alone, e.g. two locks need 3 of
                    // it.
                    costList.Add(new PCustomDataType.PKeyValue { key = (uint)m_UseGoodid, val = GetFumoNeedItemCount() });
                }
            }
            else
            {
                // With the diamond toggle on, costList stays empty and no goods check is made.
                if (!togDiam.value)
                {
                    foreach (KeyValuePair<uint, uint> pair in costGoodsDic)
                    {
                        costList.Add(new PCustomDataType.PKeyValue { key = pair.Key, val = pair.Value });
                    }
                }
                uint costCount = GetCostCount();
                uint needCount = GetFumoNeedItemCount();
                if (!togDiam.value)
                {
                    // Sending is blocked unless the picked total equals the need, e.g. 2 picked
                    // with 2 locks (need 3) is refused.
                    if (costList.Count <= 0 || costCount != needCount)
                    {
                        // With nothing usable in the bag, a guide view opens for whichever goods
                        // id matches the wardrobe type instead of showing a message.
                        if (IsGoodsNone)
                        {
                            if (data.type == 2)
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100580u, true);
                            }
                            else
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100581u, true);
                            }
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                        }
                        return;
                    }
                }
            }
            // Even with funds in place, the request is refused when all four slots are locked.
            if (lockList.Count >= 4)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            Singleton<ClosetControl>.Instance.request6(data.id, lockList, costList);
            UpdateBtn();
        }

        /// <summary>
        /// All three models report to DataUpdated; RoleMode events match neither branch there.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        protected override void OnRemove()
        {
            // Removal with a new delegate instance works because C# delegates compare equal by
            // target and method.
            Singleton<ClosetMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// Responds to reroll results (UPDATE_1 or UPDATE_6) and to bag changes by refreshing the
        /// view.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 || code == Singleton<ClosetMode>.Instance.UPDATE_6)
                {
                    // Clearing the in-flight flag lets Update send the next auto request.
                    isAutoSend = false;
                    // If the bag now holds fewer of any picked goods than selected, the whole
                    // selection is dropped rather than trimmed.
                    foreach (KeyValuePair<uint, uint> pair in costGoodsDic)
                    {
                        int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(pair.Key, -1);
                        if (ownCount < pair.Value)
                        {
                            costGoodsDic.Clear();
                            break;
                        }
                    }
                    OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
                    // m_lastPos is a 1-based slot, hence the minus one; auto mode stops once that
                    // slot's color is at or above autoSelectStar, e.g. target 4 with a color-5
                    // result stops.
                    if (isAuto && data.enchantAttr.Count >= Singleton<ClosetMode>.Instance.m_lastPos && autoSelectStar <= data.enchantAttr[Singleton<ClosetMode>.Instance.m_lastPos - 1].color)
                    {
                        OnStopAuto(null);
                    }
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
            }
        }

        /// <summary>
        /// Rebuilds the whole panel for wardrobe id; selecting a different id, or the first
        /// selection, also stops auto mode, unlocks all slots and clears picks.
        /// </summary>
        public void OnWardrobeSelect(uint id)
        {
            if (data == null || data.id != id)
            {
                OnStopAuto(null);
                foreach (GameObject attrGo in m_AttrGoList)
                {
                    NGUITools.FindInChild<UIToggle>(attrGo, "lock").value = false;
                }
                costGoodsDic.Clear();
            }
            // getMyWardrobe's result is used without a null check, so id must be a wardrobe the
            // player owns.
            data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            UpdateBtn();
            // Type 2 pays with 100580 and hides 100581; every other type is the reverse.
            if (data.type == 2)
            {
                m_UseGoodid = 100580;
                m_ExcGoodid = 100581;
            }
            else
            {
                m_ExcGoodid = 100580;
                m_UseGoodid = 100581;
            }
            labTitle.text = wardrobeVo.name;
            UpdateAttr();
            List<SysItemVo> debrisList = Singleton<ClosetMode>.Instance.SysFumoDebrisList;
            int index = 0;
            IsGoodsNone = true;
            // Walks the debris list and fills the pooled grid cells in order: only goods with a
            // positive bag count get a cell, and index counts filled cells.
            for (int i = 0; i < debrisList.Count; i++)
            {
                if (m_ExcGoodid == debrisList[i].id)
                {
                    continue;
                }
                uint goodsId = (uint)debrisList[i].id;
                int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
                if (ownCount > 0)
                {
                    IsGoodsNone = false;
                    GameObject itemObj;
                    // Existing children are reused before cloning the template, so the grid never
                    // shrinks; spare cells are hidden below.
                    if (index < grid.transform.childCount)
                    {
                        itemObj = grid.transform.GetChild(index).gameObject;
                    }
                    else
                    {
                        itemObj = NGUITools.AddChild(grid.gameObject, m_GridObj);
                    }
                    itemObj.SetActive(true);
                    itemObj.name = debrisList[i].id.ToString();
                    GameObject btnReduce = NGUITools.FindChild(itemObj, "btn_d");
                    NGUITools.FindChild(itemObj, "checkmark").SetActive(false);
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemObj, "item")).initContainer();
                    container.setGoods(goodsId, 0u, true);
                    container.updateGoodsSprite(true);
                    container.GetComponent<BoxCollider>().enabled = false;
                    // A good that is already picked keeps its current click handler (the decrement
                    // set by OnClickSelectItem), and its pick is clamped to the bag count.
                    if (costGoodsDic.ContainsKey(goodsId))
                    {
                        if (costGoodsDic[goodsId] > ownCount)
                        {
                            costGoodsDic[goodsId] = (uint)ownCount;
                        }
                        btnReduce.SetActive(true);
                        container.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[goodsId], ownCount);
                    }
                    else
                    {
                        // An unpicked good gets the select handler and shows only its bag count.
                        itemObj.GetComponent<Button>().onClick = OnClickSelectItem;
                        btnReduce.SetActive(false);
                        container.labelNumber.text = ownCount.ToString();
                    }
                    index++;
                }
                else if (costGoodsDic.ContainsKey(goodsId))
                {
                    costGoodsDic.Remove(goodsId);
                }
            }
            for (; index < grid.transform.childCount; index++)
            {
                grid.transform.GetChild(index).gameObject.SetActive(false);
            }
            grid.Reposition();
            scrollView.ResetPosition();
            // The empty-grid message text depends on the wardrobe type.
            if (IsGoodsNone)
            {
                if (data.type == 2)
                {
                    labNone.text = LanguageManager.GetWord("ClosetFumoNewView_300");
                }
                else
                {
                    labNone.text = LanguageManager.GetWord("ClosetFumoNewView_400");
                }
            }
            labNone.gameObject.SetActive(IsGoodsNone);
            UpdateSlider();
        }

        private void UpdateGoods()
        {
        }

        /// <summary>
        /// Fills the four attribute rows: existing enchant attributes first, then a placeholder
        /// whose wording depends on IsFabao.
        /// </summary>
        public void UpdateAttr()
        {
            for (int i = 0; i < m_AttrGoList.Length; i++)
            {
                UILabel label = NGUITools.FindInChild<UILabel>(m_AttrGoList[i], null);
                if (i < data.enchantAttr.Count)
                {
                    label.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                }
                else if (IsFabao())
                {
                    label.text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("ClosetFumoNewView_500"));
                }
                else
                {
                    label.text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("ClosetFumoView_500"));
                }
            }
        }

        /// <summary>
        /// Picks as many of the clicked good as still fit the need, then rewires the cell so later
        /// clicks remove one at a time.
        /// </summary>
        private void OnClickSelectItem(GameObject go)
        {
            if (togDiam.value)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoNewView_600"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            // A full slider means the picks already equal the need; returning here also keeps
            // needCount minus costCount below from going negative.
            if (slider.value >= 1f)
            {
                return;
            }
            ItemContainer ic = NGUITools.FindInChild<ItemContainer>(go, "item");
            uint goodsId = uint.Parse(go.name);
            uint ownCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
            uint costCount = GetCostCount();
            uint needCount = GetFumoNeedItemCount();
            // Takes the whole stack if it fits, otherwise only the remainder, e.g. need 3, picked
            // 1, own 5 gives 2.
            uint selectCount = costCount + ownCount <= needCount ? ownCount : needCount - costCount;
            costGoodsDic[goodsId] = selectCount;
            UpdateSlider();
            ic.labelNumber.text = string.Format("{0}/{1}", selectCount, ownCount);
            GameObject btn_d = NGUITools.FindChild(go, "btn_d");
            btn_d.SetActive(true);
            // Each later click lowers the pick by one; clicking at 1 removes it and restores
            // OnClickSelectItem.
            go.GetComponent<Button>().onClick = (GameObject obj) =>
            {
                if (costGoodsDic.ContainsKey(goodsId) && costGoodsDic[goodsId] > 1u)
                {
                    costGoodsDic[goodsId]--;
                    ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[goodsId], ownCount);
                }
                else
                {
                    costGoodsDic.Remove(goodsId);
                    ic.labelNumber.text = ownCount.ToString();
                    btn_d.SetActive(false);
                    go.GetComponent<Button>().onClick = OnClickSelectItem;
                }
                UpdateSlider();
            };
        }

        /// <summary>
        /// Returns the locked slots as 1-based positions, e.g. slots 0 and 2 locked gives [1, 3].
        /// </summary>
        private List<byte> GetLockPosList()
        {
            List<byte> lockList = new List<byte>();
            for (byte i = 0; i < m_AttrGoList.Length; i++)
            {
                if (NGUITools.FindInChild<UIToggle>(m_AttrGoList[i], "lock").value)
                {
                    lockList.Add((byte)(i + 1));
                }
            }
            return lockList;
        }

        /// <summary>
        /// The price record is loaded once and cached; the diamond cost is need times its first
        /// diam entry, e.g. need 3 gives 3 × diam[0].
        /// </summary>
        private uint GetConstDiam()
        {
            if (m_PriceVo == null)
            {
                m_PriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
            }
            return GetFumoNeedItemCount() * m_PriceVo.diam[0];
        }

        /// <summary>
        /// Sprite size changes with the icon, 22×28 for diamonds and 22×24 otherwise.
        /// </summary>
        private void UpdateCost()
        {
            labelCost.text = togDiam.value ? GetConstDiam().ToString() : 10000u.ToString();
            sprCostIcon.spriteName = togDiam.value ? "icon_ls_1" : "icon_yb_1";
            if (togDiam.value)
            {
                sprCostIcon.SetDimensions(22, 28);
            }
            else
            {
                sprCostIcon.SetDimensions(22, 24);
            }
        }

        /// <summary>
        /// Swaps the manual and auto buttons for the stop button while auto runs, and relabels all
        /// buttons and the auto window by IsFabao.
        /// </summary>
        private void UpdateBtn()
        {
            btnFumo.gameObject.SetActive(!isAuto);
            btnAuto.gameObject.SetActive(!isAuto);
            btnStop.gameObject.SetActive(isAuto);
            if (IsFabao())
            {
                btnFumo.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_700");
                btnAuto.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_800");
                togDiam.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_900");
                btnStop.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_1000");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "bg/title").text = LanguageManager.GetWord("ClosetFumoNewView_1100");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "btn_goods/label").text = LanguageManager.GetWord("ClosetFumoNewView_1200");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "btn_diam/label").text = LanguageManager.GetWord("ClosetFumoNewView_1300");
                this.FindInChild<UILabel>("slider/desc").text = LanguageManager.GetWord("ClosetFumoNewView_1400");
            }
            else
            {
                btnFumo.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_1500");
                btnAuto.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_1600");
                togDiam.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_1700");
                btnStop.FindInChild<UILabel>("label").text = LanguageManager.GetWord("ClosetFumoNewView_1800");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "bg/title").text = LanguageManager.GetWord("ClosetFumoNewView_1900");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "btn_goods/label").text = LanguageManager.GetWord("ClosetFumoNewView_2000");
                NGUITools.FindInChild<UILabel>(m_AutoViewObj, "btn_diam/label").text = LanguageManager.GetWord("ClosetFumoNewView_2100");
                this.FindInChild<UILabel>("slider/desc").text = LanguageManager.GetWord("ClosetFumoNewView_2200");
            }
        }

        private uint GetCostCount()
        {
            uint total = 0u;
            foreach (uint count in costGoodsDic.Values)
            {
                total += count;
            }
            return total;
        }

        /// <summary>
        /// Needed goods grow with each lock: 0 to 3 locks need 1 to 4; four or more fall to the
        /// default of 1, a case OnClickFumo refuses anyway.
        /// </summary>
        private uint GetFumoNeedItemCount()
        {
            switch (GetLockPosList().Count)
            {
                case 0:
                    return 1u;
                case 1:
                    return 2u;
                case 2:
                    return 3u;
                case 3:
                    return 4u;
                default:
                    return 1u;
            }
        }

        /// <summary>
        /// In diamond mode the slider always shows full, since goods picks do not count there.
        /// </summary>
        private void UpdateSlider()
        {
            uint costCount = GetCostCount();
            uint needCount = GetFumoNeedItemCount();
            if (togDiam.value)
            {
                costCount = needCount;
            }
            // e.g. 2 picked of 3 needed gives 0.667 and the text "2/3".
            slider.value = costCount / (float)needCount;
            txtSliderCount.text = string.Format("{0}/{1}", costCount, needCount);
        }

        /// <summary>
        /// Type 3 switches every label to its alternate wording; it is false before any wardrobe is
        /// selected.
        /// </summary>
        private bool IsFabao()
        {
            return data != null && data.type == 3;
        }

        private void restItems()
        {
        }
    }
}
