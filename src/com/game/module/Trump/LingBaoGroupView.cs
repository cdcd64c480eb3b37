/*
 * Builds and drives a screen for filling group slots with lingbao and trump entries. It lists the
 * player's lingbao and trumps as clickable containers and builds one slot item per entry in
 * groupVO.group. Container clicks go to the selected slot (currSelectGroupItem), and slot
 * callbacks clear the matching container marks. Init reads groupType and groupVO, so both must be
 * set before it runs. Init fills lingBaoDic before initGroupItem looks slots up in it. In rent
 * mode a second trump grid shows borrowed trumps, and currRentTrumpID lets only one of them be
 * held at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.elrinia.bases.display.character;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    public class LingBaoGroupView : SimpleView
    {
        /// <summary>
        /// Read by Init for the titles and the fight-point label, and passed to every HP lookup, so
        /// it must be set before Init.
        /// </summary>
        public TRUMP_GROUP_TYPE groupType;
        public LingBaoGroupVO groupVO;
        /// <summary>
        /// Backing field for lingBaoViewType; DataUpdated ignores updates unless this is RENT.
        /// </summary>
        private LingBaoViewType _lingBaoViewType;
        private UISprite selectBox;
        /// <summary>
        /// itemGroup[g][s] mirrors groupVO.group[g][s]; Init selects itemGroup[0][0], so the first
        /// group needs at least one slot.
        /// </summary>
        private List<List<LingBaoGroupItem>> itemGroup;
        /// <summary>
        /// Null until an open slot is selected; container clicks are ignored while it is null.
        /// </summary>
        private LingBaoGroupItem currSelectGroupItem;
        private UIWidgetContainer btnPrevView;
        private GameObject lingbaoTemplate;
        private GameObject trumpTemplate;
        private UIGrid group1Grid;
        private UIGrid group2Grid;
        private UIGrid lingBaoGrid;
        private UIGrid trumpGrid;
        private UIGrid trumpRentGrid;
        private UILabel txtTotalFightPoint;
        private List<GameObject> TrumpSuitObjs;
        private List<SysTrumpSuit> suits;
        private TrumpSuitTips suitTips;
        /// <summary>
        /// The three lookups are keyed by the pTrump.id of each container's TrumpVo; Dictionary.Add
        /// throws if two entries share an id.
        /// </summary>
        private Dictionary<uint, TrumpContainer> trumpDic;
        private Dictionary<uint, TrumpContainer> trumpRentDic;
        private Dictionary<uint, TrumpContainer> lingBaoDic;
        public Button guideButton;
        private GameObject lingbaoGroupTemp;
        private List<PTrump> rentList;
        /// <summary>
        /// The trumpVo.Id of the borrowed trump placed in a slot, or 0 when none; while nonzero,
        /// every rent container is drawn gray.
        /// </summary>
        private uint currRentTrumpID;

        public LingBaoGroupView()
        {
            List<List<LingBaoGroupItem>> lingBaoGroupItemListList = new List<List<LingBaoGroupItem>>();
            this.itemGroup = lingBaoGroupItemListList;
            List<GameObject> gameObjectList = new List<GameObject>();
            this.TrumpSuitObjs = gameObjectList;
            List<SysTrumpSuit> sysTrumpSuitList = new List<SysTrumpSuit>();
            this.suits = sysTrumpSuitList;
            Dictionary<uint, TrumpContainer> trumpMap = new Dictionary<uint, TrumpContainer>();
            this.trumpDic = trumpMap;
            Dictionary<uint, TrumpContainer> trumpRentMap = new Dictionary<uint, TrumpContainer>();
            this.trumpRentDic = trumpRentMap;
            Dictionary<uint, TrumpContainer> lingBaoMap = new Dictionary<uint, TrumpContainer>();
            this.lingBaoDic = lingBaoMap;
            List<PTrump> pTrumpList = new List<PTrump>();
            this.rentList = pTrumpList;
        }

        /// <summary>
        /// The order matters: initLingBaoList fills lingBaoDic before initGroupItem marks or
        /// unequips slot lingbao, and both lists exist before OnGroupItemSelect re-marks
        /// containers.
        /// </summary>
        protected override void Init()
        {
            // Refreshes the mode's lists before initLingBaoList and initTrumpList read
            // lingbaoVoList and trumpVoList.
            Singleton<LingBaoGroupMode>.Instance.initAllVO();
            this.selectBox = this.FindInChild<UISprite>("select");
            this.lingBaoGrid = this.FindInChild<UIGrid>("right/lingbao/ScrolView/grid");
            this.trumpGrid = this.FindInChild<UIGrid>("right/fabao/ScrolView/grid");
            this.trumpRentGrid = this.FindInChild<UIGrid>("right/fabao/ScrolView/rent");
            this.lingbaoTemplate = this.FindChild("right/lingbao/ScrolView/grid/item");
            // Templates are hidden so they never show as items; lingbao clones are activated on
            // creation, trump clones later by resetTrumpVisible.
            this.lingbaoTemplate.SetActive(false);
            this.trumpTemplate = this.FindChild("right/fabao/ScrolView/grid/item");
            this.trumpTemplate.SetActive(false);
            this.txtTotalFightPoint = this.FindInChild<UILabel>("fightPoint");
            if (null != this.txtTotalFightPoint)
            {
                NGUITools.SetActive(this.txtTotalFightPoint, true);
                this.txtTotalFightPoint.text = string.Empty;
            }
            this.group1Grid = this.FindInChild<UIGrid>("group1");
            this.group2Grid = this.FindInChild<UIGrid>("group2");
            this.lingbaoGroupTemp = this.FindChild("group1/lingbaoItemTemp");
            this.lingbaoGroupTemp.SetActive(false);
            this.suitTips = new TrumpSuitTips(this.FindChild("tipsTaozhuang"));
            this.suitTips.SetAcitve(false);
            this.TrumpSuitObjs.Add(this.FindChild("taozhuang/1"));
            this.TrumpSuitObjs.Add(this.FindChild("taozhuang/2"));
            this.TrumpSuitObjs.Add(this.FindChild("taozhuang/3"));
            // The suit buttons are named "1" to "3"; the press and click handlers parse that name
            // into an index into suits.
            for (int index = 0; index < this.TrumpSuitObjs.Count; ++index)
            {
                Button component = this.TrumpSuitObjs[index].GetComponent<Button>();
                component.onPress = new UIWidgetContainer.BoolDelegate(this.onSuitPress);
                component.onClick = new UIWidgetContainer.VoidDelegate(this.onSuitClick);
            }
            this.btnPrevView = this.FindInChild<UIWidgetContainer>("right/lab_yulan");
            this.btnPrevView.onClick = new UIWidgetContainer.VoidDelegate(this.onTotalAttrClick);
            this.btnPrevView.SetActive(false);
            // For the two ZiFu types, title3 replaces title1 and title2 and shows a type-specific
            // label, and group1 sits at y 116 instead of 150.
            bool state = this.groupType == TRUMP_GROUP_TYPE.ZiFuAttack || this.groupType == TRUMP_GROUP_TYPE.ZiFuDefense;
            this.FindChild("title1").SetActive(!state);
            this.FindChild("title2").SetActive(!state);
            this.FindChild("title3").SetActive(state);
            if (state)
            {
                this.FindInChild<UILabel>("title3/hh").text = this.groupType == TRUMP_GROUP_TYPE.ZiFuAttack ? LanguageManager.GetWord("LingBaoGroupView_100") : LanguageManager.GetWord("LingBaoGroupView_200");
                this.group1Grid.transform.localPosition = new Vector3(-180f, 116f, 0.0f);
            }
            else
                this.group1Grid.transform.localPosition = new Vector3(-180f, 150f, 0.0f);
            this.initLingBaoList();
            this.initTrumpList();
            this.initGroupItem();
            // The box stays hidden if the first slot is closed, because OnGroupItemSelect then
            // returns before showing it.
            NGUITools.SetActive(this.selectBox, false);
            this.OnGroupItemSelect(this.itemGroup[0][0]);
        }

        /// <summary>
        /// Acts only when the first group's second slot has a vo with no lingbao: it selects that
        /// slot and exposes the first unselected lingbao container, in dictionary enumeration
        /// order, as guideButton. The first group must have at least two slots.
        /// </summary>
        public void GuideAutoSelect()
        {
            if (this.itemGroup[0][1].vo == null || 0U != this.itemGroup[0][1].vo.lingbaoID)
                return;
            this.OnGroupItemSelect(this.itemGroup[0][1]);
            foreach (TrumpContainer container in this.lingBaoDic.Values)
            {
                if (null != container && !container.selected)
                {
                    this.guideButton = container;
                    break;
                }
            }
        }

        /// <summary>
        /// Subscribe and unsubscribe use fresh delegate instances; removal still matches because
        /// delegates compare equal by target and method.
        /// </summary>
        protected override void OnRegiest() => Singleton<TrumpChoiceMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);

        protected override void OnRemove() => Singleton<TrumpChoiceMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);

        /// <summary>
        /// Only code 100 from TrumpChoiceMode, and only in rent mode, replaces rentList with the
        /// mode's list and rebuilds the rent grid.
        /// </summary>
        public void DataUpdated(object sender, int code)
        {
            if (sender != Singleton<TrumpChoiceMode>.Instance || code != 100 || this._lingBaoViewType != LingBaoViewType.RENT)
                return;
            this.rentList = Singleton<TrumpChoiceMode>.Instance.rentList;
            this.resetRentTrumpList();
        }

        public LingBaoViewType lingBaoViewType
        {
            get => this._lingBaoViewType;
            // Both grids are hidden first. In RENT mode the rent grid shows only if groupVO is
            // DOU_ZHAN_FA_CHANG with a non-empty theirTrumpDic, because resetRentTrumpList is what
            // activates it.
            set
            {
                this._lingBaoViewType = value;
                this.trumpRentGrid.SetActive(false);
                this.trumpGrid.SetActive(false);
                if (this._lingBaoViewType == LingBaoViewType.RENT)
                {
                    if (this.groupVO.groupType != TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG || this.groupVO.theirTrumpDic.Count <= 0)
                        return;
                    // Copies the dictionary values into a fresh list rather than keeping a
                    // reference to the dictionary.
                    this.rentList = new List<PTrump>();
                    foreach (PTrump pTrump in this.groupVO.theirTrumpDic.Values)
                        this.rentList.Add(pTrump);
                    this.resetRentTrumpList();
                }
                else
                {
                    this.trumpGrid.SetActive(true);
                    this.resetTrumpVisible();
                }
            }
        }

        /// <summary>
        /// For each slot it uses an existing child named with 1-based indexes, for example
        /// groupIndex 0 and slotIndex 2 give "group1/lingbaoItem3". If no such child exists, it
        /// clones lingbaoGroupTemp into that group's grid.
        /// </summary>
        private void initGroupItem()
        {
            List<List<LingBaoGroupItemVO>> group = this.groupVO.group;
            for (int groupIndex = 0; groupIndex < group.Count; ++groupIndex)
            {
                this.itemGroup.Add(new List<LingBaoGroupItem>());
                for (int slotIndex = 0; slotIndex < group[groupIndex].Count; ++slotIndex)
                {
                    GameObject go = this.FindChild(string.Format("group{0}/lingbaoItem{1}", (groupIndex + 1), (slotIndex + 1)));
                    if (null == go)
                    {
                        UIGrid inChild = this.FindInChild<UIGrid>(string.Format("group{0}", (groupIndex + 1)));
                        go = NGUITools.AddChild(inChild.gameObject, this.lingbaoGroupTemp);
                        go.SetActive(true);
                        inChild.Reposition();
                    }
                    LingBaoGroupItem lingBaoGroupItem = new LingBaoGroupItem();
                    lingBaoGroupItem.buildView(go);
                    lingBaoGroupItem.OnSelectHandler = new Action<LingBaoGroupItem>(this.OnGroupItemSelect);
                    lingBaoGroupItem.OnLingBaoDownHandler = new Action<LingBaoGroupItem>(this.OnLingBaoDownHandler);
                    lingBaoGroupItem.OnTrumpDownHandler = new Action<uint>(this.OnTrumpDownHandler);
                    lingBaoGroupItem.OnFightPointChange = new Action(this.UpdateTotalFightPoint);
                    lingBaoGroupItem.setInfo(group[groupIndex][slotIndex]);
                    this.itemGroup[groupIndex].Add(lingBaoGroupItem);
                    // Only lingbao ids present in lingBaoDic are touched. Nonzero HP marks the
                    // container selected; zero HP grays it and unequips it from the slot.
                    if (0U != lingBaoGroupItem.vo.lingbaoID && this.lingBaoDic.ContainsKey(lingBaoGroupItem.vo.lingbaoID))
                    {
                        if (0U != Singleton<LingBaoGroupMode>.Instance.getPetHp(this.groupType, lingBaoGroupItem.vo.lingbaoID))
                            this.lingBaoDic[lingBaoGroupItem.vo.lingbaoID].selected = true;
                        else
                        {
                            this.lingBaoDic[lingBaoGroupItem.vo.lingbaoID].SetSpriteGray(true);
                            lingBaoGroupItem.LingBaoDown();
                        }
                    }
                }
            }
            this.UpdateTotalFightPoint();
        }

        /// <summary>
        /// Walks every slot from the last group backward, refreshes each slot's fight point, then
        /// recomputes the total.
        /// </summary>
        public void UpdateGroupFightPoint()
        {
            int groupIndex = this.itemGroup.Count;
            while (--groupIndex > -1)
            {
                List<LingBaoGroupItem> lingBaoGroupItemList = this.itemGroup[groupIndex];
                int slotIndex = lingBaoGroupItemList.Count;
                while (--slotIndex > -1)
                {
                    LingBaoGroupItem lingBaoGroupItem = lingBaoGroupItemList[slotIndex];
                    lingBaoGroupItem.UpdateFightPoint();
                }
            }
            this.UpdateTotalFightPoint();
        }

        public void UpdateTotalFightPoint()
        {
            if (null == this.txtTotalFightPoint)
                return;
            // Only the two ZiFu types show a total: the getFight values of all slots are summed as
            // a ulong, for example 1200 and 800 give 2000, formatted and wrapped in an NGUI colour
            // tag. Other types blank the label.
            if (this.groupType == TRUMP_GROUP_TYPE.ZiFuAttack || this.groupType == TRUMP_GROUP_TYPE.ZiFuDefense)
            {
                ulong totalFight = 0;
                int groupIndex = this.itemGroup.Count;
                while (--groupIndex > -1)
                {
                    List<LingBaoGroupItem> lingBaoGroupItemList = this.itemGroup[groupIndex];
                    int slotIndex = lingBaoGroupItemList.Count;
                    while (--slotIndex > -1)
                    {
                        LingBaoGroupItem lingBaoGroupItem = lingBaoGroupItemList[slotIndex];
                        totalFight += lingBaoGroupItem.vo.getFight();
                    }
                }
                this.txtTotalFightPoint.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("LingBaoGroupView_300"), totalFight));
            }
            else
                this.txtTotalFightPoint.text = string.Empty;
        }

        /// <summary>
        /// Each container's HP rate is petHp / 10000, so 5000 shows half and 10000 full. Zero HP
        /// grays the container; it stays clickable, but OnLingBaoClick refuses it. HP is looked up
        /// by trumpVo.Id, while the dictionary key is pTrump.id.
        /// </summary>
        private void initLingBaoList()
        {
            List<com.game.vo.TrumpVo> lingbaoVoList = Singleton<LingBaoGroupMode>.Instance.lingbaoVoList;
            for (int index = 0; index < lingbaoVoList.Count; ++index)
            {
                com.game.vo.TrumpVo trumpVo = lingbaoVoList[index];
                GameObject go = NGUITools.AddChild(this.lingBaoGrid.gameObject, this.lingbaoTemplate);
                go.transform.localScale = this.lingbaoTemplate.transform.localScale;
                go.SetActive(true);
                TrumpContainer trumpContainer = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
                trumpContainer.setTrumpVO(trumpVo, true);
                uint petHp = Singleton<LingBaoGroupMode>.Instance.getPetHp(this.groupType, (uint)trumpVo.Id);
                trumpContainer.setHpRate(petHp / 10000f);
                trumpContainer.SetSpriteGray(0U == petHp);
                trumpContainer.onClick = new UIWidgetContainer.VoidDelegate(this.OnLingBaoClick);
                this.lingBaoDic.Add(trumpVo.pTrump.id, trumpContainer);
            }
            this.lingBaoGrid.Reposition();
        }

        /// <summary>
        /// Trump clones are left inactive here; resetTrumpVisible activates them and repositions
        /// the grid.
        /// </summary>
        private void initTrumpList()
        {
            List<com.game.vo.TrumpVo> trumpVoList = Singleton<LingBaoGroupMode>.Instance.trumpVoList;
            for (int index = 0; index < trumpVoList.Count; ++index)
            {
                com.game.vo.TrumpVo trumpVo = trumpVoList[index];
                GameObject go = NGUITools.AddChild(this.trumpGrid.gameObject, this.trumpTemplate);
                go.transform.localScale = this.trumpTemplate.transform.localScale;
                TrumpContainer trumpContainer = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
                trumpContainer.setTrumpVO(trumpVo, true);
                trumpContainer.onClick = new UIWidgetContainer.VoidDelegate(this.OnTrumpClick);
                this.trumpDic.Add(trumpVo.pTrump.id, trumpContainer);
            }
        }

        /// <summary>
        /// Existing rent containers are deactivated and the lookup is emptied, then containers are
        /// reused by index. For example, 3 old and 5 rent entries reuse the old ones for indexes 0
        /// to 2 and add new components for 3 and 4.
        /// </summary>
        private void resetRentTrumpList()
        {
            List<TrumpContainer> list = this.trumpRentDic.Values.ToList<TrumpContainer>();
            this.trumpRentDic.Clear();
            foreach (TrumpContainer trumpContainer in list)
                trumpContainer.SetActive(false);
            this.trumpRentGrid.SetActive(true);
            List<PTrump> rentList = this.rentList;
            for (int index = 0; index < rentList.Count; ++index)
            {
                com.game.vo.TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(rentList[index]);
                GameObject go = NGUITools.AddChild(this.trumpRentGrid.gameObject, this.trumpTemplate);
                go.transform.localScale = this.trumpTemplate.transform.localScale;
                TrumpContainer trumpContainer = index < list.Count ? list[index] : NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
                trumpContainer.SetActive(true);
                trumpContainer.setTrumpVO(trumpVo, true);
                trumpContainer.onClick = new UIWidgetContainer.VoidDelegate(this.OnTrumpClick);
                this.trumpRentDic.Add(trumpVo.pTrump.id, trumpContainer);
            }
            // Re-marks containers that slots already hold and repositions the grid matching the
            // current mode.
            this.resetTrumpVisible();
        }

        /// <summary>
        /// A selected container is unequipped from whichever slot holds it. An unselected one is
        /// refused when its HP is 0; otherwise the slot's previous lingbao container is unmarked
        /// and the new lingbao goes into the current slot.
        /// </summary>
        private void OnLingBaoClick(GameObject go)
        {
            if (this.currSelectGroupItem == null)
                return;
            TrumpContainer component = go.GetComponent<TrumpContainer>();
            if (component.selected)
                this.GetItemByVO(component.trumpVo).LingBaoDown();
            else
            {
                if (0U == Singleton<LingBaoGroupMode>.Instance.getPetHp(this.groupType, (uint)component.trumpVo.Id))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_400"));
                    return;
                }
                if (0U != this.currSelectGroupItem.vo.lingbaoID)
                    this.lingBaoDic[this.currSelectGroupItem.vo.lingbaoID].selected = false;
                this.currSelectGroupItem.ResetLingBao(component.trumpVo);
            }
            // The single toggle at the end serves both branches; the zero-HP return leaves the
            // flag unchanged.
            component.selected = !component.selected;
            this.updateSuits();
        }

        private void OnTrumpClick(GameObject go)
        {
            if (this.currSelectGroupItem == null)
                return;
            TrumpContainer component = go.GetComponent<TrumpContainer>();
            if (component.selected)
            {
                // Searches every slot in every group for the first one whose trumpIDList holds
                // this pTrump.id; the trump need not be in the currently selected slot.
                this.itemGroup.SelectMany(items => items).First(item => item.vo.trumpIDList.Contains(component.trumpVo.pTrump.id)).TrumpDown(component.trumpVo);
                component.selected = false;
                if (this.currRentTrumpID == component.trumpVo.Id)
                {
                    this.currRentTrumpID = 0U;
                    this.RentTrumpStateUpdate();
                }
            }
            else
            {
                // Rent rules: only one borrowed trump at a time, and none whose trumpId the
                // current slot's CheckTrumpID reports.
                if (this.lingBaoViewType == LingBaoViewType.RENT)
                {
                    if (0U != this.currRentTrumpID)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_200"));
                        return;
                    }
                    if (this.currSelectGroupItem.CheckTrumpID(component.trumpVo.trumpId))
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_300"));
                        return;
                    }
                }
                // The container is marked, and the rent id recorded, only when the slot accepts
                // the trump.
                if (this.currSelectGroupItem.TrumpUp(component.trumpVo))
                {
                    component.selected = true;
                    if (this.lingBaoViewType == LingBaoViewType.RENT)
                    {
                        this.currRentTrumpID = (uint)component.trumpVo.Id;
                        this.RentTrumpStateUpdate();
                    }
                }
            }
            this.updateSuits();
        }

        /// <summary>
        /// All rent containers share one state: gray while a borrowed trump is held, normal
        /// otherwise.
        /// </summary>
        private void RentTrumpStateUpdate()
        {
            foreach (TrumpContainer trumpContainer in this.trumpRentDic.Values)
                trumpContainer.SetSpriteGray(0U != this.currRentTrumpID);
        }

        /// <summary>
        /// Called back by a slot. The container is unmarked using the slot's lingbaoID before the
        /// slot is asked to unequip.
        /// </summary>
        private void OnLingBaoDownHandler(LingBaoGroupItem item)
        {
            this.lingBaoDic[item.vo.lingbaoID].selected = false;
            item.LingBaoDown();
            this.updateSuits();
        }

        /// <summary>
        /// Own trumps are checked before rent trumps; a rent hit also frees the single borrowed
        /// place. An id found in neither only refreshes suits.
        /// </summary>
        private void OnTrumpDownHandler(uint trumpID)
        {
            TrumpContainer go = null;
            if (this.trumpDic.ContainsKey(trumpID))
                go = this.trumpDic[trumpID];
            else if (this.trumpRentDic.ContainsKey(trumpID))
            {
                go = this.trumpRentDic[trumpID];
                this.currRentTrumpID = 0U;
                this.RentTrumpStateUpdate();
            }
            if (null != go)
                go.selected = false;
            this.updateSuits();
        }

        /// <summary>
        /// Closed slots and the slot already selected are ignored. The select box takes the slot's
        /// world position, and containers are re-marked for the current contents.
        /// </summary>
        private void OnGroupItemSelect(LingBaoGroupItem item)
        {
            if (!item.vo.config.isOpen || this.currSelectGroupItem == item)
                return;
            if (this.currSelectGroupItem != null)
                this.currSelectGroupItem.selected = false;
            this.currSelectGroupItem = item;
            this.currSelectGroupItem.selected = true;
            NGUITools.SetActive(this.selectBox, true);
            this.selectBox.transform.position = this.currSelectGroupItem.view.transform.position;
            this.resetTrumpVisible();
            this.updateSuits();
        }

        /// <summary>
        /// Matches each slot's lingbaoID against vo.pTrump.id, scanning from the last group and
        /// last slot, and returns null when no slot holds it.
        /// </summary>
        private LingBaoGroupItem GetItemByVO(com.game.vo.TrumpVo vo)
        {
            int groupIndex = this.itemGroup.Count;
            while (--groupIndex > -1)
            {
                List<LingBaoGroupItem> lingBaoGroupItemList = this.itemGroup[groupIndex];
                int slotIndex = lingBaoGroupItemList.Count;
                while (--slotIndex > -1)
                {
                    LingBaoGroupItem lingBaoGroupItem = lingBaoGroupItemList[slotIndex];
                    if (lingBaoGroupItem.vo.lingbaoID == vo.pTrump.id)
                        return lingBaoGroupItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses the own or rent lookup and grid by mode, activates every container, and marks
        /// any container whose id appears in any slot's trumpIDList. It sets marks but never clears
        /// them; slots with a null list are skipped.
        /// </summary>
        private void resetTrumpVisible()
        {
            Dictionary<uint, TrumpContainer> containerDic = this.trumpDic;
            UIGrid uiGrid = this.trumpGrid;
            if (this.lingBaoViewType == LingBaoViewType.RENT)
            {
                containerDic = this.trumpRentDic;
                uiGrid = this.trumpRentGrid;
            }
            foreach (TrumpContainer trumpContainer in containerDic.Values)
                trumpContainer.SetActive(true);
            int groupIndex = this.itemGroup.Count;
            while (--groupIndex > -1)
            {
                List<LingBaoGroupItem> lingBaoGroupItemList = this.itemGroup[groupIndex];
                int slotIndex = lingBaoGroupItemList.Count;
                while (--slotIndex > -1)
                {
                    LingBaoGroupItem lingBaoGroupItem = lingBaoGroupItemList[slotIndex];
                    if (lingBaoGroupItem.vo.trumpIDList != null)
                    {
                        int trumpIndex = lingBaoGroupItem.vo.trumpIDList.Count;
                        while (--trumpIndex > -1)
                        {
                            uint trumpId = lingBaoGroupItem.vo.trumpIDList[trumpIndex];
                            if (containerDic.ContainsKey(trumpId))
                            {
                                TrumpContainer trumpContainer = containerDic[trumpId];
                                trumpContainer.selected = true;
                            }
                        }
                    }
                }
            }
            uiGrid.Reposition();
        }

        /// <summary>
        /// Button "2" maps to index 1, and indexes at or beyond suits.Count are ignored. The tip
        /// keeps its own x and is placed 75 units above the button's local y; releasing the button
        /// hides it.
        /// </summary>
        private void onSuitPress(GameObject go, bool boo)
        {
            if (boo)
            {
                int suitIndex = int.Parse(go.name) - 1;
                if (suitIndex >= this.suits.Count)
                    return;
                this.suitTips.show(this.suits[suitIndex]);
                Transform transform = this.suitTips.gameObect.transform;
                Vector3 tipsPosition = this.suitTips.gameObect.transform.localPosition;
                float x = tipsPosition.x;
                Vector3 buttonPosition = go.transform.localPosition;
                float y = buttonPosition.y + 75f;
                Vector2 newPosition = new Vector2(x, y);
                transform.localPosition = newPosition;
            }
            else
                this.suitTips.hide();
        }

        private void onSuitClick(GameObject go)
        {
            if (int.Parse(go.name) - 1 < this.suits.Count)
                return;
            Singleton<TrumpSuitView>.Instance.OpenView(this.suits);
        }

        /// <summary>
        /// Shows attributes for the ids returned by getTrumpAndPetIdList for the current slot.
        /// </summary>
        private void onTotalAttrClick(GameObject go)
        {
            Singleton<TrumpTotalAttrTips>.Instance.ShowView(this.getTrumpAndPetIdList());
        }

        private void updateSuits()
        {
        }

        /// <summary>
        /// Lists the slot's lingbao id first when it is nonzero, then all its trump ids. It needs a
        /// selected slot, and AddRange throws on a null trumpIDList.
        /// </summary>
        private List<uint> getTrumpAndPetIdList()
        {
            List<uint> uintList = new List<uint>();
            if (0U != this.currSelectGroupItem.vo.lingbaoID)
                uintList.Add(this.currSelectGroupItem.vo.lingbaoID);
            uintList.AddRange(this.currSelectGroupItem.vo.trumpIDList);
            return uintList;
        }

        /// <summary>
        /// Empties the own-trump and lingbao lookups and the suit object list, resets the rent id
        /// and groupVO, and destroys the tip only if it was created.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.TrumpSuitObjs.Clear();
            this.trumpDic.Clear();
            this.lingBaoDic.Clear();
            this.currRentTrumpID = 0U;
            this.groupVO = null;
            if (this.suitTips == null)
                return;
            this.suitTips.destroy();
        }
    }
}
