/*
 * Drives the gem inlay panel for one equipment part at a time. Init binds the labels, the five gem
 * slots, the bag gem list and the buttons. Opening the view selects a part, and SelectPart redraws
 * everything for it: title, total rune level and bonus, the next level, the attribute lines, the
 * slot icons, the filtered bag gem list and the tip markers. RuneMode data events either redraw
 * the part or refresh only the tips, and equip-list selections switch the part. Clicking a slot or
 * a bag gem opens GemTipsView for the selected equipment. The one-key buttons send action codes
 * through RuneControl.OnOneKey.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Alchemy.Gem;
using com.game.module.Contract;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Equip;
using UnityEngine;
using PCustomDataType;
using com.game.manager;

namespace com.game.module.Alchemy.Gem
{
    public class GemView : BaseView<GemView>
    {
        /// <summary>
        /// These public widget fields are reassigned by lookup in Init.
        /// </summary>
        public UILabel lab_currLv;
        public UILabel lab_currValue;
        public UILabel lab_nextLv;
        public UILabel lab_nextValue;
        public UILabel lab_partName;
        public UILabel lab_partTitle;

        public UILabel lab_attr;

        public ItemContainer equiptItem;

        /// <summary>
        /// Pooled list: ResetGemList reuses its existing containers and only adds new ones when
        /// more gems must be shown.
        /// </summary>
        public ItemAsynCreater gemList;
        /// <summary>
        /// Filled once by Init with five entries, so index i is slot i + 1 in the prefab.
        /// </summary>
        public List<GemSlotItem> slotList = new List<GemSlotItem>();

        /// <summary>
        /// Tip markers under the one-key buttons, hidden at Init and toggled by UpdateHHHD.
        /// </summary>
        private GameObject ComHHHD;
        private GameObject InsetHHHD;

        public Button btn_onekey_compostion;
        public Button btn_onekey_inset;
        public Button btn_onekey_Unsnatch;

        private Button btnGemCutting;

        public GameObject m_NextDescObj;
        public GameObject m_MaxLvlObj;

        // 当前选中的栏目索引值
        /// <summary>
        /// 当前选中的栏目索引值
        /// </summary>
        private PEquipPos curEquipPos;
        // 当前选择的装备
        /// <summary>
        /// 当前选择的装备
        /// </summary>
        private PGoods currSelectEquip;
        // 背包里面，符合规则的宝石列表
        /// <summary>
        /// 背包里面，符合规则的宝石列表
        /// </summary>
        private List<PGoods> PGoodsList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            // Also passed to RulesView so the rule button shows this panel's rules.
            get { return 52; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject e) =>
            {
                RulesView.instance.ShowWindow(this.panelID);
            };
            lab_currLv = FindInChild<UILabel>("info/lab_currLv");
            lab_attr = FindInChild<UILabel>("lab_attr");
            lab_partTitle = FindInChild<UILabel>("lab_partTitle");
            // AddMissingComponent reuses an existing ItemContainer if the child already has one.
            equiptItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("equiptItem")).initContainer();
            lab_nextValue = FindInChild<UILabel>("info/next/lab_nextValue");
            gemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
            gemList.itemTemplete = FindChild("panel/grid/item");
            lab_partName = FindInChild<UILabel>("info/lab_partName");
            lab_currValue = FindInChild<UILabel>("info/lab_currValue");
            lab_nextLv = FindInChild<UILabel>("info/next/lab_nextLv");
            m_NextDescObj = FindChild("info/next");
            // Start with the next-level block shown and the max-level label hidden; SelectPart
            // swaps them per part.
            m_NextDescObj.SetActive(true);
            m_MaxLvlObj = FindChild("info/lab_maxlvl");
            m_MaxLvlObj.SetActive(false);
            btn_onekey_compostion = FindInChild<Button>("btn_onekey_compostion");
            ComHHHD = FindChild("btn_onekey_compostion/hhhd");
            ComHHHD.SetActive(false);
            btn_onekey_Unsnatch = FindInChild<Button>("btn_onekey_Unsnatch");
            btn_onekey_inset = FindInChild<Button>("btn_onekey_inset");
            InsetHHHD = FindChild("btn_onekey_inset/hhhd");
            InsetHHHD.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                GemSlotItem item = FindChild("slot/item" + (i + 1)).AddComponent<GemSlotItem>();
                item.Init(i);
                slotList.Add(item);

                // Lock state is read once here, so a locked slot never gets a click handler even
                // if it later unlocks.
                if (!item.isLock)
                {
                    item.item.onClick = OnSlotClick;
                }
            }
            btn_onekey_compostion.onClick = OnOneKeyCompostionClick;
            btn_onekey_Unsnatch.onClick = OnOneKeyUnsnatch;
            btn_onekey_inset.onClick = OnOneKeyInsertClick;

            btnGemCutting = FindInChild<Button>("btnCut");
            btnGemCutting.onClick = delegate(GameObject o)
            {
                // Stops here if open state 225 is not met; otherwise the alchemy view closes
                // before the cutting view opens.
                if (OpenLevelLimitManager.CheckOpenState(225, true)==false)
                {
                    return;
                }
                Singleton<AlchemyView>.Instance.CloseView();
                Singleton<GemCuttingView>.Instance.OpenView();
            };
        }



        protected override void HandleAfterOpenView()
        {
            // Opens on the equip position RoleMode returns for 1, then draws it and refreshes the
            // equip list tips.
            curEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(1);
            SelectPart(curEquipPos);
            SimpleEquipList.Instance.UpdateUpTip();
        }



        //背包数据更新回调  强化数据更新
        public override void RegisterUpdateHandler()
        {
            RuneMode.Instance.dataUpdated += DataUpdated;
            // Removing with a new delegate instance works because C# delegate removal matches on
            // target and method, so the handler added here is the one removed.
            SimpleEquipList.Instance.EquipSelectHandler += new SimpleEquipList.EquipNotification(OnSelectEquip);
        }

        public override void CancelUpdateHandler()
        {
            RuneMode.Instance.dataUpdated -= DataUpdated;
            SimpleEquipList.Instance.EquipSelectHandler -= new SimpleEquipList.EquipNotification(OnSelectEquip);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == RuneMode.Instance)
            {
                // UPDATE_RED_TIPS only refreshes the tip markers; any other RuneMode code redraws
                // the whole current part.
                if (code == RuneMode.Instance.UPDATE_RED_TIPS)
                {
                    SimpleEquipList.Instance.UpdateUpTip();
                    UpdateHHHD();
                }
                else
                {
                    SelectPart(curEquipPos);
                }
            }
        }

        private void UpdateHHHD()
        {
            // The compose marker follows ContractMode.IsGemUpgradeList and the inset marker
            // follows RuneMode.CheckEquiptGemShowTip, both for the current part.
            ComHHHD.SetActive(ContractMode.IsGemUpgradeList(curEquipPos, false));
            InsetHHHD.SetActive(RuneMode.Instance.CheckEquiptGemShowTip(curEquipPos));
        }

        private void OnSelectEquip(PEquipPos equipPos, PGoods pGoods)
        {
            // Selecting the part already shown is ignored, so no redraw happens.
            if (curEquipPos == equipPos) { return; }
            SelectPart(equipPos);
        }



        // 背包部位点击事件回调
        /// <summary>
        /// 背包部位点击事件回调
        /// </summary>
        /// <param name="equipPos">那个部位</param>
        /// 
        private void SelectPart(PEquipPos equipPos)
        {
            // 获得该部位装备
            this.curEquipPos = equipPos;
            // Looks up the worn item at equipPos.pos in the player's current equipment set.
            PGoods equipInfo = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);
            currSelectEquip = equipInfo;
            string equipName = GoodsConst.GetEquipPosName(equipPos.pos);
            // With nothing equipped the title is the part's name, the item shows the empty icon and
            // no bag gem fits; levels and slots are still the part's own. currSelectEquip becomes
            // null, which the slot and bag click handlers check for.
            if (equipInfo == null)
            {
                lab_partTitle.text = equipName;
            }
            else if (equipInfo != null)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipInfo.goodsId);
                // With equipment, the title is the equipment's display name in the color of its
                // quality.
                lab_partTitle.text = ColorUtils.GetEquipColor(vo.color, VoUtils.GetEquipNameShow(equipInfo));
            }

            // The bonus ratio comes from the part's total rune level and is shown multiplied by
            // 100 with a percent sign, so a ratio of 0.25 shows as 25%.
            int totalCurLv = RuneMode.Instance.getEquipTotalRuneLv(equipPos);
            float curRatio = RuneMode.Instance.getRuneAttrAddRatio(totalCurLv);
            lab_currLv.text = totalCurLv.ToString();
            lab_currValue.text = curRatio * 100f + "%";
            equiptItem.setGoods(equipInfo == null ? ItemManager.Instance.EMPTY_ICON : equipInfo.goodsId, equipInfo == null ? 0 : equipInfo.id, true);
            equiptItem.updateGoodsSprite(true);

            int totalNextLv = RuneMode.Instance.getRuneNextLvl(totalCurLv);
            float nextRatio = RuneMode.Instance.getRuneAttrAddRatio(totalNextLv);
            // A next level of 0 is treated as the maximum: the next block hides and the max label
            // shows, though the next labels are still filled.
            if (totalNextLv == 0)
            {
                m_NextDescObj.SetActive(false);
                m_MaxLvlObj.SetActive(true);
            }
            else
            {
                m_NextDescObj.SetActive(true);
                m_MaxLvlObj.SetActive(false);
            }
            lab_nextLv.text = totalNextLv.ToString();
            lab_nextValue.text = nextRatio * 100f + "%";

            //部分属性
            Dictionary<PropertyConst, int> DicProper = RuneMode.Instance.getEquiptGemProperDic(equipPos);
            // Builds one line per property, joined by newlines; strValue starts null so the first
            // line gets no leading newline, and with no properties the label is set to null.
            int attrValue = 0;
            string nampStr = null;
            string strValue = null;
            foreach (PropertyConst item in DicProper.Keys)
            {
                nampStr = PlayerConst.getPropertyNameById(item);
                attrValue = DicProper[item];
                if (strValue == null)
                {
                    strValue = string.Empty;
                }
                else
                {
                    strValue += "\n";
                }
                strValue += ColorConst.Color8Text(nampStr) + "  " + ColorConst.Color1Text(attrValue.ToString());
            }
            lab_attr.text = strValue;

            //宝石格子
            for (int i = 0; i < 5; i++)
            {
                ItemContainer slot = slotList[i].item;
                // A gem id of 0, or an index past the part's gemList, means an empty slot and
                // shows the empty icon. Filled slots show the gem with its effect and bind flag 1.
                if (equipPos != null && equipPos.gemList.Count > i && equipPos.gemList[i] != 0)
                {
                    uint id = equipPos.gemList[i];
                    slot.setGoods(id, 0, true);
                    slot.setGemEffect(id);
                    slot.SetBind(1);
                }
                else
                {
                    slot.setGoods(ItemManager.Instance.EMPTY_ICON, 0, true);
                }
                slot.updateGoodsSprite(true);
            }
            // The bag list is filtered by the gem types of the equipment just loaded into
            // equiptItem, so setGoods must run first; an empty part has no gem types.
            ResetGemList(equipInfo == null ? new int[0] : equiptItem.EquipVo.gem_type);
            UpdateHHHD();
        }

        // 刷新宝石列表
        /// <summary>
        /// 刷新宝石列表
        /// </summary>
        /// 
        private void ResetGemList(int[] gempTypes)
        {
            // Containers past the new count are hidden rather than destroyed, so the pool only
            // grows.
            PGoodsList = RuneMode.Instance.GetGemListByPart(gempTypes);
            // 多出来的 禁用显示
            for (int i = PGoodsList.Count; i < gemList.itemList.Count; i++)
            {
                gemList.itemList[i].SetActive(false);
            }
            // 显示循环
            for (int i = 0; i < PGoodsList.Count; i++)
            {
                PGoods info = PGoodsList[i];
                ItemContainer container = null;
                if (i < gemList.itemList.Count)
                {
                    container = gemList.itemList[i].GetComponent<ItemContainer>();
                }
                else
                {
                    // The click handler is attached only when a container is created; reused
                    // containers keep the one they already have.
                    container = gemList.Add<ItemContainer>().initContainer();
                    container.onClick = OnBagGemClick;
                }
                container.SetActive(true);
                container.setGoods(info.goodsId, info.id, true);
                container.setItemCount(info.count);
                container.SetBind(info.bind);
                container.setGemEffect(info);
                container.updateGoodsSprite(true);
            }
            // Reposition lays out the active items after some were shown or hidden.
            gemList.Reposition();
        }

        //点击镶嵌的宝石事件,卸下
        /// <summary>
        /// 点击镶嵌的宝石事件,卸下
        /// </summary>
        /// <param name="go"></param>
        private void OnSlotClick(GameObject go)
        {
            GemSlotItem slot = go.GetComponent<GemSlotItem>();
            // Without equipment no tip opens; an empty slot is ignored silently.
            if (currSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_300"));
                return;
            }
            if (slot.item == null || slot.item.isEmpty() == true) { return; }
            // The true flag and id 0 mark an inlaid gem, where the bag click passes false and the
            // bag item's id.
            GemTipsView.Instance.ShowTips(currSelectEquip, slot.item.GoodsId, slot.item.isBind == 1, true, go.transform.position.x, go.transform.position.y, 0);
        }


        //点击列表的宝石事件
        /// <summary>
        /// 点击列表的宝石事件
        /// </summary>
        /// <param name="go"></param>
        private void OnBagGemClick(GameObject go)
        {
            ItemContainer temp = go.GetComponent<ItemContainer>();
            if (temp == null)
            {
                return;
            }
            if (currSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_400"));
                return;
            }
            GemTipsView.Instance.ShowTips(currSelectEquip, temp.GoodsId, temp.isBind == 1, false, go.transform.position.x, go.transform.position.y, temp.Id);
        }


        private void OnOneKeyInsertClick(GameObject go)
        {
            // One-key action codes as used here: 1 sets gems, 2 removes them, 3 merges them. Only
            // code 3 sends an upgrade list. Nothing is sent while no equipment is selected.
            if (currSelectEquip == null) { return; }
            RuneControl.Instance.OnOneKey(currSelectEquip.id, 1, new List<POneKeyGemUpgrade>());
        }

        private void OnOneKeyCompostionClick(GameObject go)
        {
            int totalGold = 0;
            // Needs both selected equipment and a loaded bag gem list before building the upgrade
            // list.
            if (currSelectEquip == null || PGoodsList == null)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_500"));
                return;
            }
            // GetGemUpgradeList fills totalGold through the ref argument with the cost of the
            // upgrades it returns.
            List<POneKeyGemUpgrade> Dic = ContractMode.GetGemUpgradeList(PGoodsList, 15, ref totalGold, true);
            // An empty upgrade list or a selected equipment count of 0 shows the same message and
            // sends nothing.
            if (Dic.Count == 0 || currSelectEquip.count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GemView_500"));
            }
            else
            {
                // The cost is colored by one code when the player's gold covers it and by the
                // other when it does not.
                string colorCode = MeVo.instance.gold >= totalGold ? "[1aba00]":"[ee0001]";
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GemView_600") + ColorUtils.GetColorText(colorCode, totalGold.ToString()) + LanguageManager.GetWord("GemView_700"), "OK_CANCEL", delegate ()
                {
                    // currSelectEquip is read when OK is pressed, while Dic is the list built at
                    // click time.
                    RuneControl.Instance.OnOneKey(currSelectEquip.id, 3, Dic);
                });
            }
        }

        private void OnOneKeyUnsnatch(GameObject go)
        {
            if (currSelectEquip == null) { return; }
            RuneControl.Instance.OnOneKey(currSelectEquip.id, 2, new List<POneKeyGemUpgrade>());
        }

        public override void Clear()
        {
            // Closes the shared equip list along with this view.
            SimpleEquipList.Instance.CloseView();
            // Init adds the new root's five slots again; the destroyed root's go with it.
            slotList.Clear();
            base.Clear();
        }
    }
}
