/*
 * Drives a reborn panel where the player places a main equipment piece in m_item1 and up to five
 * feed pieces in m_items, picking them from a SimpleBagView opened beside it. BagSelectCallBack
 * and SetItem fill the slots, RemoveItem1 and RemoveItem2 empty them, and each change ends in
 * UpdateAttrTxt, which rebuilds one attribute row per placed piece, selects the row with the
 * highest fight and calls SetExp. SetExp sums transExp through RebornMode.ReturnGrade and the
 * SysEquipTrans table to get the gold cost, the exp bar and the LevelEnouh flag. OnReborn checks
 * those values before calling RebornControl.Reborn. When RebornMode raises code 111, the slots are
 * cleared and the same main piece is placed again if showArrowRule still accepts it; UpdateHHHD
 * sets the bag's per-tab SetHHHD flags with that same rule.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Constellation;
using Com.Game.Module.Role;
using com.game.utils;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using System;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.Rules;
using Com.Game.Module.Tips;
using PCustomDataType;


namespace game.module.Alchemy.Reborn
{
    /// <summary>
    /// Singleton view through BaseView&lt;RebornView&gt;. Slot contents live in the ItemContainer
    /// components, and the fields below are widget lookups cached by Init, which also wires every
    /// click handler.
    /// </summary>
    class RebornView : BaseView<RebornView>
    {


        /// <summary>
        /// Main slot. The class reads a GoodsId or Id of zero, or a null GoodsInfo, as empty, and
        /// whether this slot is filled decides whether a bag pick becomes the main piece or a feed
        /// piece.
        /// </summary>
        ItemContainer m_item1;

        /// <summary>
        /// Five feed slots; slot i pairs with remove button m_rms[i] and with attribute row i + 1.
        /// </summary>
        List<ItemContainer> m_items;
        /// <summary>
        /// Per-slot remove buttons, shown by UpdateAttrTxt only while the matching feed slot holds
        /// a piece.
        /// </summary>
        List<Button> m_rms;

        /// <summary>
        /// Six attribute rows: row 0 is the main piece and rows 1 to 5 mirror m_items by index.
        /// </summary>
        List<RebornItemAttrObj> m_ItemButtons;

        /// <summary>
        /// One attribute row. Its child widgets are looked up when gameobject is assigned, and
        /// m_PGoods decides whether the row can be chosen.
        /// </summary>
        class RebornItemAttrObj
        {
            public UISprite m_Tips;

            public UISprite m_select;

            /// <summary>
            /// Goods shown in this row. While it is null, the click handler set in Init ignores
            /// clicks, so an empty row cannot become the selected one.
            /// </summary>
            public PGoods m_PGoods;

            public Button m_Button;

            public UILabel lab_attr;

            public UILabel lab_fight;

            public GameObject m_SelectObj;

            private GameObject _gameobject;

            /// <summary>
            /// Assigning the root looks up all child widgets at once, so it must be set before any
            /// other member is used; the getter only returns the stored object.
            /// </summary>
            public GameObject gameobject
            {
                set
                {
                    _gameobject = value;

                    m_Button = _gameobject.FindInChild<Button>();

                    lab_attr = _gameobject.FindInChild<UILabel>("label");

                    lab_fight = _gameobject.FindInChild<UILabel>("fight");

                    m_SelectObj = _gameobject.FindChild("select");

                    m_Tips = _gameobject.FindInChild<UISprite>("tips");

                    m_select = _gameobject.FindInChild<UISprite>(null);
                }

                get
                {
                    return _gameobject;
                }
            }

            /// <summary>
            /// Write-only. Toggles the select child and switches the background between two sprite
            /// names.
            /// </summary>
            public bool Select 
            { 
                set 
                {
                    m_SelectObj.SetActive(value);                    
                    if (value)
                    {
                        m_select.spriteName = "diban07";
                    }
                    else
                    {
                        m_select.spriteName = "diban06";
                    }
                }
            }
        }

        /// <summary>
        /// Gold label, the two grade labels and the exp text; gold text is written by updateGold
        /// and parsed back by OnReborn.
        /// </summary>
        UILabel lab_ExpLvl1, lab_ExpLvl2, lab_Exp, lab_gold;

        UISlider m_Exp;
        Button btn_Up;

        /// <summary>
        /// Text and arrow shown only while a main piece is placed.
        /// </summary>
        GameObject lab_txt, spr_jt;

        /// <summary>
        /// Same label as row 0's lab_attr, so ResetAttrLabel and UpdateAttrTxt overwrite whatever
        /// SetItem writes here.
        /// </summary>
        UILabel lab_attr0;

        /// <summary>
        /// Remove button for the main slot, shown only while m_item1 holds a piece.
        /// </summary>
        Button rm1;

        /// <summary>
        /// Replaced by GetEquipRebornAttr with the result of GoodsConst.GetEquipProperty.
        /// </summary>
        Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();

        UILabel labGold;

        UILabel labRebornPlan;

        UILabel right_desc;

        UILabel lbl_desc;

        UISprite left_gou;

        UISprite right_gou;

        /// <summary>
        /// Set by SetExp on every refresh; OnReborn refuses with a message while it is false.
        /// </summary>
        bool LevelEnouh = false;

        /// <summary>
        /// Id of the goods in the chosen attribute row; zero means no row is chosen, and OnReborn
        /// stops on zero.
        /// </summary>
        uint m_SelectEquipId;

        #region Base
        override public ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Passed to RulesView by the rule button to choose which rules text to show.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 126;
            }
        }


        /// <summary>
        /// Caches widgets and wires handlers. The loops rely on children named items/item0 to
        /// item4, items/rm0 to rm4 and attrs/attr0 to attr5.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };


            lab_gold = FindInChild<UILabel>("gold/num");

            lab_ExpLvl1 = FindInChild<UILabel>("expinfo/lab_lvlc");
            lab_ExpLvl2 = FindInChild<UILabel>("expinfo/lab_lvln");
            m_Exp = FindInChild<UISlider>("expinfo/exp");
            lab_Exp = FindInChild<UILabel>("expinfo/exp/label");
            lab_txt = FindChild("expinfo/lab_txt");
            spr_jt = FindChild("expinfo/sprite");

            btn_Up = FindInChild<Button>("btn_up");
            btn_Up.onClick = OnReborn;
            // The main slot's placeholder label is hidden and shown again as pieces are placed and
            // removed.
            m_item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item1")).initContainer();

            m_item1.Clear();

            m_items = new List<ItemContainer>();
            m_rms = new List<Button>();
            // Each pass declares its own ic, so the tip and remove closures of every feed slot act
            // on that slot.
            for (int i = 0; i < 5; i++)
            {
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/item" + i)).initContainer();                
                ic.Clear();              
                ic.setTipsActive(false);
                ic.onClick = (o) =>
                {
                    OnItemTips(o, ic);
                };
                m_items.Add(ic);

                Button rm = FindInChild<Button>("items/rm" + i);
                rm.onClick = (o) =>
                {
                    RemoveItem2(ic);
                };
                rm.gameObject.SetActive(false);
                m_rms.Add(rm);
            }

            m_ItemButtons = new List<RebornItemAttrObj>();
            for (int i = 0; i < 6; i++)
            {
                // The for variable is shared across passes, so index is copied here; without it
                // every row's click would select row 6.
                int index = i;
                RebornItemAttrObj attrObj = new RebornItemAttrObj();

                attrObj.gameobject = FindChild("attrs/attr" + i);

                attrObj.m_Button.onClick = (o) =>
                {
                    if (attrObj.m_PGoods != null)
                    {
                        SelectAttr(index);
                    }
                };

                m_ItemButtons.Add(attrObj);
            }
            // Rows are cleared before lab_attr0 is taken from row 0's label.
            ResetAttrLabel();
            lab_attr0 = m_ItemButtons[0].gameobject.FindInChild<UILabel>("label");

            m_item1.setTipsActive(false);

            m_item1.onClick = (o) =>
            {
                OnItemTips(o, m_item1);
            };

            // Hidden until UpdateAttrTxt sees a main piece.
            rm1 = FindInChild<Button>("rm1");
            rm1.gameObject.SetActive(false);
            rm1.onClick = (go) =>
            {
                RemoveItem1();
            };
        }
        #endregion

        #region ViewBag

        /// <summary>
        /// Opens the bag inside this panel, passing BagSelectCallBack, ShowRule and showArrowRule
        /// as delegates and a lambda that reruns UpdateHHHD, then SetExp shows the empty state.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SimpleBagView.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_STAR_BODY, new Vector3(-488, 8, 0), new SimpleBagView.SelectItemDelegate(BagSelectCallBack), new SimpleBagView.ShowRule(ShowRule), false,
                () =>
                {
                    UpdateHHHD();
                }, new SimpleBagView.ShowRule(showArrowRule), null, null);

            SetExp();
        }

        /// <summary>
        /// Handles a bag pick. With the main slot empty, the pick becomes the main piece and feed
        /// pieces are taken one by one from the front of BagEquipList while the running transExp
        /// stays below REBORN_MAXLVL. With a main piece placed, the pick is checked and goes to the
        /// next free feed slot. Both paths end with UpdateAttrTxt.
        /// </summary>
        void BagSelectCallBack(PGoods pGoods)
        {
            if (m_item1.GoodsInfo == null)
            {
                // Filled directly rather than through SetItem, so SetItem's lab_attr0 text, SetExp
                // call and bag toggle switch are skipped here; UpdateAttrTxt at the end rewrites
                // the rows and the exp bar.
                m_item1.setGoods(pGoods.goodsId, pGoods.id, true);

                m_item1.updateGoodsSprite(true);

                m_item1.gameObject.FindChild("label").SetActive(false);

                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                // The main piece's pos, color and job go to the bag before the auto-fill loop
                // below reads BagEquipList.
                SimpleBagView.Instance.ChangeFromPosColorJob(vo.pos, vo.color, vo.job);
                SimpleBagView.Instance.UpdateCurItem(m_item1.GoodsInfo);

                PCustomDataType.PEquip equip1 = m_item1.GoodsInfo.equip[0];

                uint trans1 = equip1.transExp;

                // Each pass reads index 0 of BagEquipList, so progress depends on UpdateCurItem
                // changing that list. The loop also stops when the next piece would reach
                // REBORN_MAXLVL or when SetItem finds no free feed slot.
                while (SimpleBagView.Instance.BagEquipList.Count > 0)
                {
                    PGoods g = SimpleBagView.Instance.BagEquipList[0];
                    PCustomDataType.PEquip eq = g.equip[0];
                    // The total accumulates: with a main transExp of 100 and bag pieces of 50 and
                    // 30, the grades for 150 and then 180 are checked, and the first total whose
                    // grade reaches the cap stops the loop without placing that piece.
                    trans1 += eq.transExp;
                    int grade = RebornMode.Instance.ReturnGrade(trans1);

                    SysEquipTrans trans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)grade);
                    if (trans.unikey >= RebornMode.Instance.REBORN_MAXLVL)
                    {
                        break;
                    }

                    var i = SetItem(g.goodsId, g.id);
                    if (i == null)
                    {
                        break;
                    }

                    SimpleBagView.Instance.UpdateCurItem(i.GoodsInfo);
                }
            }
            else
            {
                PCustomDataType.PEquip equip = m_item1.GoodsInfo.equip[0];

                // Pieces worn on the role, pieces in ConstellationEquipList and the main piece
                // itself are refused with a message.
                if (RoleMode.Instance.equipList.Contains(pGoods))
                {
                    MessageManager.Show(LanguageManager.GetWord("Reborn_Eat_Error_100"));
                    return;
                }

                if (SimpleBagView.Instance.ConstellationEquipList.Contains(pGoods))
                {
                    MessageManager.Show(LanguageManager.GetWord("Reborn_Eat_Error_200"));
                    return;
                }

                if (pGoods.id == m_item1.Id)
                {
                    MessageManager.Show(LanguageManager.GetWord("Reborn_Eat_Error_300"));
                    return;
                }

                // Adds up the transExp of the main item, the new pick and the items already placed,
                // so the cap is checked against the grade the pick would lead to.
                uint trans = equip.transExp + pGoods.equip[0].transExp;

                foreach (ItemContainer item in m_items)
                {
                    if (item.goodsInfo != null)
                    {
                        PCustomDataType.PEquip eq = item.goodsInfo.equip[0];
                        trans += eq.transExp;
                    }                    
                }

                int grade = RebornMode.Instance.ReturnGrade(trans);
                SysEquipTrans eqTrans = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)grade);
                // The pick is dropped without any message when adding it would reach
                // REBORN_MAXLVL. It is also dropped when all five slots are full.
                if (eqTrans.unikey < RebornMode.Instance.REBORN_MAXLVL)
                {
                    var i = SetItem(pGoods.goodsId, pGoods.id);
                    if (i != null)
                    {
                        SimpleBagView.Instance.UpdateCurItem(i.GoodsInfo);
                    }
                }
            }

            UpdateAttrTxt();
        }

        /// <summary>
        /// Places goods in the main slot if it is empty, otherwise in the first empty feed slot.
        /// Returns that container, or null when all five feed slots are full. Only the main-slot
        /// path refreshes lab_attr0, the exp bar and the bag filter.
        /// </summary>
        ItemContainer SetItem(uint goodsId, uint id)
        {
            ItemContainer ic = null;

            if (m_item1.GoodsId == 0)
            {
                ic = m_item1;
                m_item1.setGoods(goodsId, id, true);
                PGoods pGoods = GoodsConst.GetEquipPGoodsInfoById(id);
                lab_attr0.text = GoodsConst.getEquipAttrStr(pGoods, false);

                SetExp();

                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(m_item1.GoodsId);
                SimpleBagView.Instance.ChangeFromPosColorJob(vo.pos, vo.color, vo.job);

                SimpleBagView.Instance.SwitchToggle(SimpleBagView.ShowType.Body);
                showNextBornTips();
                showMaxBornTips();
            }
            else
            {
                for (int i = 0; i < m_items.Count; i++)
                {
                    if (m_items[i].GoodsId == 0)
                    {
                        ic = m_items[i];                        
                        m_items[i].setGoods(goodsId, id, true);                        
                        break;
                    }
                }
            }
            // Unity's bool conversion on the component is false for null, so this also covers the
            // case where no free slot was found.
            if (ic)
            {
                ic.updateGoodsSprite(true);
                ic.gameObject.FindChild("label").SetActive(false);
                return ic;
            }

            return null;
        }

        /// <summary>
        /// Marks row index as chosen and every other row as not. m_SelectEquipId takes that row's
        /// goods id, or stays zero when the row is empty or index is outside 0 to 5; for example,
        /// index 6 unselects every row.
        /// </summary>
        public void SelectAttr(int index)
        {
            m_SelectEquipId = 0;
            for (int i = 0; i < m_ItemButtons.Count; i++)
            {
                if (i == index && m_ItemButtons[i].m_PGoods != null)
                {
                    m_SelectEquipId = m_ItemButtons[i].m_PGoods.id;
                }
                m_ItemButtons[i].Select = i == index;
            }
        }

        /// <summary>
        /// Clearing the main slot also clears all feed slots through ResetEquips, then refreshes
        /// the rows, the bag list and the bag's SetHHHD flags. It returns at once unless the view
        /// is open.
        /// </summary>
        void RemoveItem1()
        {
            if (!IsOpened)
                return;

            m_item1.Clear();

            m_item1.gameObject.FindChild("label").SetActive(true);

            ResetEquips();

            UpdateAttrTxt();

            SimpleBagView.Instance.ReLoad(false);

            UpdateHHHD();
        }

        /// <summary>
        /// Empties one feed slot and reloads the bag. While a main piece is placed, it passes the
        /// main piece's pos, color and job to the bag again and calls UpdateCurItem for the main
        /// piece and for every feed piece still placed.
        /// </summary>
        void RemoveItem2(ItemContainer ic)
        {
            ic.Clear();

            ic.gameObject.FindChild("label").SetActive(true);

            SimpleBagView.Instance.ReLoad(true);

            if (m_item1.Id > 0)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(m_item1.GoodsId);
                SimpleBagView.Instance.ChangeFromPosColorJob(vo.pos, vo.color, vo.job);
                SimpleBagView.Instance.UpdateCurItem(m_item1.GoodsInfo);
                foreach(ItemContainer item in m_items)
                {
                    if (item.Id > 0)
                    {
                        SimpleBagView.Instance.UpdateCurItem(item.GoodsInfo);
                    }
                }
            }

            UpdateAttrTxt();
        }

        // item tips
        void OnItemTips(GameObject o, ItemContainer item)
        {
            if (item.GoodsInfo == null) return;
            EquiptTipsView.Instance.AddFuncBtns(
                LanguageManager.GetWord("RebornView_100"),
                        (ojj) =>
                        {
                            EquiptTipsView.Instance.CloseView();
                            // A reference comparison decides whether removal clears everything or
                            // only this feed slot.
                            if (item == m_item1)
                            {
                                RemoveItem1();
                            }
                            else
                            {
                                RemoveItem2(item);
                            }
                        }
            );

            EquiptTipsView.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns,
                PopupRule.A_AutoRule, o, 0, false
            );
        }

        /// <summary>
        /// Empties all six rows: texts, goods, tips sprite and selection. Rows left with null
        /// m_PGoods ignore clicks until UpdateAttrTxt fills them.
        /// </summary>
        void ResetAttrLabel()
        {
            foreach(RebornItemAttrObj attrObj in m_ItemButtons)
            {
                UILabel ul = attrObj.lab_attr;
                string value = string.Empty;
                attrObj.lab_fight.text = value;
                ul.text = value;
                attrObj.m_PGoods = null;
                NGUITools.SetActive(attrObj.m_Tips, false);
                attrObj.Select = false;
            }
        }

        /// <summary>
        /// Clears only the five feed slots and shows their placeholder labels; the main slot is
        /// left as is.
        /// </summary>
        void ResetEquips()
        {
            foreach (ItemContainer item in m_items)
            {
                item.Clear();
                item.gameObject.FindChild("label").SetActive(true);
              
            }
        }

        /// <summary>
        /// Rebuilds the rows from the slots: row 0 from the main piece and row i + 1 from feed slot
        /// i, each with a CalcFight value. index tracks the row with the strictly highest fight,
        /// starting at row 0, so ties keep the earlier row. For example, main 300 with feed fights
        /// 250, 400 and 400 gives index 2. That row gets its tips sprite and is selected, then
        /// SetExp refreshes the bar and the gold.
        /// </summary>
        void UpdateAttrTxt()
        {
            uint maxF = 0;
            int index = 0;
            ResetAttrLabel();

            if (m_item1.GoodsId != 0)
            {
                PGoods c = GoodsConst.GetEquipPGoodsInfoById(m_item1.Id);
                if (c != null)
                {
                    m_ItemButtons[0].m_PGoods = c;
                    maxF = CalcFight(c.equip[0].appraiseAttr);

                    string fightText = LanguageManager.GetWord("RebornView_700") + maxF.ToString();

                    m_ItemButtons[0].lab_fight.text = fightText;
                    m_ItemButtons[0].lab_attr.text = GoodsConst.getEquipAttrStr(c, true);
                }
            }

            for (int i = 0; i < m_items.Count; i++)
            {
                if (m_items[i].Id > 0)
                {
                    // A feed slot holding the main piece's id is skipped, which leaves its row
                    // empty and its remove button as it was.
                    if (m_item1.Id == m_items[i].Id)
                    {
                        continue;
                    }

                    PGoods c = GoodsConst.GetEquipPGoodsInfoById(m_items[i].Id);
                    string attr = GoodsConst.getEquipAttrStr(c, true);
                    m_ItemButtons[i + 1].m_PGoods = c;

                    uint f = CalcFight(c.equip[0].appraiseAttr);
                    string fightText = LanguageManager.GetWord("RebornView_800") + f.ToString();
                    m_ItemButtons[i + 1].lab_fight.text = fightText;
                    m_ItemButtons[i + 1].lab_attr.text = attr;

                    if (maxF < f)
                    {
                        maxF = f;
                        index = i + 1;
                    }
                    m_rms[i].gameObject.SetActive(true);
                }
                else
                {
                    m_rms[i].gameObject.SetActive(false);
                }
            }

            // With nothing placed, index stays 0, so row 0's tips are turned on here and turned
            // off again below by the GoodsId check.
            NGUITools.SetActive(m_ItemButtons[index].m_Tips, true);

            // Invoking the stored click handler runs the same check as a real click, so SelectAttr
            // is called only when the row has goods.
            m_ItemButtons[index].m_Button.onClick.Invoke(null);

            // Row 0's tips sprite name depends on whether the main piece itself has the highest
            // fight.
            if (index == 0)
            {
                m_ItemButtons[0].m_Tips.spriteName = "jian";
            }
            else
            {
                m_ItemButtons[0].m_Tips.spriteName = "xian";
            }

            NGUITools.SetActive(m_ItemButtons[0].m_Tips, m_item1.GoodsId != 0);

            rm1.SetActive(m_item1.GoodsId != 0);

            SetExp();
        }

        /// <summary>
        /// 计算战力
        /// </summary>
        /// <param name="appraiseAttr"></param>
        /// <returns></returns>
        static uint CalcFight(List<PCustomDataType.PEquipAppraise> appraiseAttr)
        {
            // Starts from the player's three current ratio attributes, adds each appraised
            // attribute after conversion by VoUtils.GetPropValue, and scores the map for the
            // player's job and level. Null or empty attributes give 0 without reading the player.
            if (appraiseAttr == null || appraiseAttr.Count <= 0)
            {
                return 0;
            }

            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();

            dic[PropertyConst.ratio_fire_wall] = (int)MeVo.instance.GetAttrValueById(PropertyConst.ratio_fire_wall);
            dic[PropertyConst.ratio_thunder] = (int)MeVo.instance.GetAttrValueById(PropertyConst.ratio_thunder);
            dic[PropertyConst.ratio_ice_frost] = (int)MeVo.instance.GetAttrValueById(PropertyConst.ratio_ice_frost);

            foreach (PCustomDataType.PEquipAppraise app in appraiseAttr)
            {
                int value = VoUtils.GetPropValue(app.isPerc, (PropertyConst)app.type, (int)app.val);
                GoodsConst.AddProperyDic(dic, (PropertyConst)app.type, value);
            }

            AttType job = VoUtils.getAttType(MeVo.instance.job);
            return GoodsConst.CalcFightPoint(dic, job, MeVo.instance.Level);
        }

        /// <summary>
        /// Works from the main piece and the feed pieces in slot order to get the exp total for the
        /// bar, the gold cost as the sum of each feed piece's silver, the grade the total reaches,
        /// and LevelEnouh. With no main piece it shows 0/0, hides the arrow and sets the gold to 0.
        /// </summary>
        void SetExp()
        {
            if (m_item1.GoodsInfo == null)
            {
                lab_Exp.text = "0/0";
                m_Exp.value = 0;
                lab_ExpLvl1.text = string.Empty;
                lab_ExpLvl2.text = string.Empty;
                lab_txt.SetActive(false);
                spr_jt.SetActive(false);
                updateGold(0);
                return;
            }

            lab_txt.SetActive(true);
            spr_jt.SetActive(true);

            int gold = 0;

            PCustomDataType.PEquip equip1 = m_item1.GoodsInfo.equip[0];

            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(m_item1.GoodsId);

            uint trans = equip1.transExp;

            int grade = RebornMode.Instance.ReturnGrade(trans);

            foreach (ItemContainer item in m_items)
            {
                if (item.GoodsInfo != null)
                {
                    PCustomDataType.PEquip equip = item.GoodsInfo.equip[0];

                    // Each feed piece's cost row uses the grade reached before that piece's exp is
                    // added, capped by the piece's own transLvl. For example, if the main piece
                    // alone gives grade 3, a feed piece with transLvl 2 reads silver from row 2,
                    // and the next piece uses the grade of the main piece plus that first piece.
                    grade = RebornMode.Instance.ReturnGrade(trans);                    

                    SysEquipTrans eqTrans = BaseDataMgr.instance.GetDataById<SysEquipTrans>(
                        (uint)(grade < equip.transLvl ? grade : equip.transLvl));

                    gold += eqTrans.silver;

                    trans += equip.transExp;
                }
            }

            grade = RebornMode.Instance.ReturnGrade(trans);

            // The bar's maximum is the exp of the row for the next grade; at the top grade, which
            // has no next row, it is the top row's own exp. If that row has no exp, the bar
            // division has no meaningful result.
            SysEquipTrans trans2 = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)(grade + 1));
            if (trans2 == null)
            {
                trans2 = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)grade);
            }
            // Looks up the equipment the main piece would become, GetEquipID stepping grade minus
            // transLvl from its id. If getEquipIsWhere reports the piece on the role or in the
            // constellation list, LevelEnouh requires that target's level to be at most the
            // player's; pieces reported as 0 always pass.
            SysEquipVo vos = BaseDataMgr.instance.GetDataById<SysEquipVo>(RebornMode.Instance.GetEquipID(m_item1.GoodsId, grade - equip1.transLvl));
            if (getEquipIsWhere(m_item1.GoodsInfo) != 0)
            {
                if (vos.lvl > MeVo.instance.Level)
                {
                    LevelEnouh = false;
                }
                else
                {
                    LevelEnouh = true;
                }
            }
            else
            {
                LevelEnouh = true;
            }

            // The bar shows the total exp against the bar maximum, so 150 of 200 gives 0.75.
            // lab_ExpLvl1 shows the main piece's table grade and lab_ExpLvl2 the grade reached.
            lab_Exp.text = string.Format("{0}/{1}", trans, trans2.exp);
            m_Exp.value = trans / (float)trans2.exp;
            lab_ExpLvl1.text = vo.grade.ToString();
            lab_ExpLvl2.text = grade.ToString();

            updateGold(gold);
        }

        /// <summary>
        /// Shown in red when the cost exceeds the player's gold. The text is parsed back into the
        /// cost by OnReborn.
        /// </summary>
        void updateGold(int gold)
        {
            if (gold <= MeVo.instance.gold)
            {
                lab_gold.color = ColorConst.Color1_color;
            }
            else
            {
                lab_gold.color = ColorConst.RED_COLOR;
            }
            lab_gold.text = gold.ToString();
        }

        /// <summary>
        /// 重生
        /// </summary>
        /// <param name="obj"></param>
        void OnReborn(GameObject obj)
        {
            // Checks run in order: a main piece is placed, at least one feed piece is placed, an
            // attribute row is chosen, gold is enough, level is enough. Each failed check returns,
            // some of them with a message.
            if (m_item1.GoodsId == 0)
            {
                return;
            }

            List<uint> ids = new List<uint>();

            foreach (ItemContainer item in m_items)
            {
                if (item.GoodsId != 0)
                {
                    ids.Add(item.Id);
                }
            }

            if (ids.Count <= 0)
            {
                return;
            }

            if (m_SelectEquipId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("RebornView_600"));
                return;
            }

            // The cost is read back from the label written by updateGold, so SetExp must have run
            // after the last slot change.
            if (!GoodsConst.isGoldEnough(int.Parse(lab_gold.text), null))
            {
                return;
            }

            if (!LevelEnouh)
            {
                MessageManager.Show(LanguageManager.GetWord("RebornView_1000"));
                return;
            }

            // ConstellationMode flags are set before the request. After it, the bag is refreshed
            // on whichever tab is on and a waiting view opens.
            ConstellationMode.Instance.isUpdateShowTips = true;
            ConstellationMode.Instance.IsShowArrow = true;

            RebornControl.Instance.Reborn(m_item1.Id, ids, m_SelectEquipId);

            if (SimpleBagView.Instance.onbody.value)
            {
                SimpleBagView.Instance.OnBody(true);
            }
            else if (SimpleBagView.Instance.onbag.value)
            {
                SimpleBagView.Instance.OnBag(true);
            }
            else if (SimpleBagView.Instance.ConstellationBtn.value)
            {
                SimpleBagView.Instance.onConstellationChange(true);
            }

            WaitingView.Instance.OpenView();
        }

        #endregion

        #region UpdateData
        /// <summary>
        /// Kept symmetric with CancelUpdateHandler, so each subscription made here is removed
        /// there.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            RebornMode.Instance.dataUpdated += UpdateRebornInfo;
            RebornMode.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            RebornMode.Instance.dataUpdated -= UpdateRebornInfo;
            RebornMode.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
        }

        void UpdateRebornInfo(object sender, int code)
        {

        }

        /// <summary>
        /// On code 111 with a main piece placed: keeps its id, clears every slot, reloads the bag
        /// and the flags, then looks the piece up again. If showArrowRule still accepts it, it is
        /// placed again through BagSelectCallBack, which also auto-fills the feed slots; otherwise
        /// RemoveItem1 refreshes the empty panel. Other codes are ignored.
        /// </summary>
        void Instance_dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 111)
            {
                if (m_item1.Id > 0)
                {
                    uint p = m_item1.Id;
                    ResetEquips();
                    m_item1.Clear();
                    SimpleBagView.Instance.ReLoad(true);
                    UpdateHHHD();

                    // The lookup uses the id saved before m_item1.Clear.
                    PGoods goods = GoodsConst.GetEquipPGoodsInfoById(p);
                    if (goods != null)
                    {
                        if (showArrowRule(goods))
                        {
                            BagSelectCallBack(goods);
                        }
                        else
                        {
                            RemoveItem1();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Clears the three tab flags, then sets a tab's flag if any piece in that tab's list
        /// passes showArrowRule. Does nothing if any of the three lists is null.
        /// </summary>
        public void UpdateHHHD()
        {
            if (SimpleBagView.Instance.EquipList == null || SimpleBagView.Instance.BagEquipList == null
                || SimpleBagView.Instance.ConstellationEquipList == null)
            {
                return;
            }

            ResetHHHD();

            foreach (PGoods goods in SimpleBagView.Instance.EquipList)
            {
                if (showArrowRule(goods))
                {
                    SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Body, true);
                    break;
                }
            }

            foreach (PGoods goods in SimpleBagView.Instance.BagEquipList)
            {
                if (showArrowRule(goods))
                {
                    SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Bag, true);
                    break;
                }
            }

            foreach (PGoods goods in SimpleBagView.Instance.ConstellationEquipList)
            {
                if (showArrowRule(goods))
                {
                    SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Constellation, true);
                    break;
                }
            }
        }

        public void ResetHHHD()
        {
            SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Bag, false);
            SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Body, false);
            SimpleBagView.Instance.SetHHHD(SimpleBagView.ShowType.Constellation, false);
        }

        /// <summary>
        /// True when GetEquipListCanRebornInBag has at least one other piece that is neither in
        /// RoleMode's nor ConstellationMode's equipList, matches this piece's pos, job and color,
        /// is identified and passes ShowRule, and when feeding the lowest-transExp such piece leads
        /// to a target equipment whose level the player meets.
        /// </summary>
        private bool showArrowRule(PGoods goods)
        {
            byte from = getEquipIsWhere(goods);
            List<PGoods> list = new List<PGoods>();
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (from == 1)
            {
                foreach (PGoods g in GoodsMode.Instance.GetEquipListCanRebornInBag())
                {
                    SysEquipVo v = BaseDataMgr.instance.GetDataById<SysEquipVo>(g.goodsId);
                    if (v == null)
                    {
                        continue;
                    }

                    if (goods.id == g.id)
                    {
                        continue;
                    }

                    if (RoleMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (ConstellationMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (v.pos == vo.pos && v.job == vo.job
                        && v.color == vo.color && IdentifyPGoods.IsIdentify(g) && ShowRule(g))
                    {
                        list.Add(g);
                    }
                }
            }
            if (from == 2)
            {
                foreach (PGoods g in GoodsMode.Instance.GetEquipListCanRebornInBag())
                {
                    SysEquipVo v = BaseDataMgr.instance.GetDataById<SysEquipVo>(g.goodsId);
                    if (v == null)
                    {
                        continue;
                    }

                    if (goods.id == g.id)
                    {
                        continue;
                    }

                    if (RoleMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (ConstellationMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (v.pos == vo.pos && v.job == vo.job
                        && v.color == vo.color && IdentifyPGoods.IsIdentify(g) && from != 1 && ShowRule(g))
                    {
                        list.Add(g);
                    }
                }
            }
            else
            {
                foreach (PGoods g in GoodsMode.Instance.GetEquipListCanRebornInBag())
                {
                    SysEquipVo v = BaseDataMgr.instance.GetDataById<SysEquipVo>(g.goodsId);
                    if (v == null)
                    {
                        continue;
                    }

                    if (goods.id == g.id)
                    {
                        continue;
                    }

                    if (RoleMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (ConstellationMode.Instance.equipList.Contains(g))
                    {
                        continue;
                    }

                    if (v.pos == vo.pos && v.job == vo.job
                        && v.color == vo.color && IdentifyPGoods.IsIdentify(g) && from != 1 && ShowRule(g))
                    {
                        list.Add(g);
                    }
                }
            }
            if (list.Count >= 1)
            {
                // Sorted by ascending transExp, so list[0] is the smallest feed and the check
                // below asks whether even the smallest step is allowed.
                list.Sort((PGoods a, PGoods b) =>
                {
                    return a.equip[0].transExp.CompareTo(b.equip[0].transExp);
                });
            }

            if (list.Count >= 1)
            {
                // For example, a piece with transExp 100 plus a smallest feed of 40 gives 140;
                // ReturnGrade(140) minus the piece's transLvl is the step count passed to
                // GetEquipID.
                uint trans = goods.equip[0].transExp + list[0].equip[0].transExp;
                int grade = RebornMode.Instance.ReturnGrade(trans);
                SysEquipVo targeVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(
                    RebornMode.Instance.GetEquipID(goods.goodsId, grade - goods.equip[0].transLvl));
                if (targeVo.lvl <= MeVo.instance.Level)
                {
                    return true;
                }                
            }

            return false;
        }

        /// <summary>
        /// Matches by id: returns 0 for goods found in GoodsMode.AllDic or found nowhere, 1 for the
        /// role's equipment and 2 for the constellation list. AllDic is checked first, so a piece
        /// in both it and another list reads as 0.
        /// </summary>
        private byte getEquipIsWhere(PGoods goods)
        {
            foreach (PGoods g in GoodsMode.Instance.AllDic.Values)
            {
                if (g.id == goods.id)
                {
                    return 0;
                }
            }
            foreach (PGoods g in RoleMode.Instance.equipList)
            {
                if (g.id == goods.id)
                {
                    return 1;
                }
            }
            foreach (PGoods g in ConstellationMode.Instance.equipList)
            {
                if (g.id == goods.id)
                {
                    return 2;
                }
            }

            return 0;
        }

        /// <summary>
        /// Accepts only equipment whose table row has type 1, color 4 or higher and a grade other
        /// than 20, and that is identified if it can be identified.
        /// </summary>
        private bool ShowRule(PGoods good)
        {
            if (!GoodsConst.IsEquip(good.goodsId)) return false;
            SysEquipVo svo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if (svo.grade == 20) return false;
            if (svo.type != 1 || svo.color < 4) return false;
            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good)) return false;
            return true;
        }

        /// <summary>
        /// 退出界面
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Slots are cleared and the bag refreshed before the red tips are updated, the bag is
            // closed and its flags are cleared.
            RemoveItem1();
            RebornMode.Instance.SetRedTips();
            SimpleBagView.Instance.CloseView();
            ResetHHHD();
        }
        #endregion

        private void SetChoseValue()
        {
        }

        #region 重生
        /// <summary>
        /// 初始化其它信息
        /// </summary>
        void InitRebornOther()
        {
            SetExp();
        }

        void OnRebornCallBack()
        {
            if (m_item1.GoodsId > 0)
            {
                showNextBornTips();
            }
        }

        #endregion
        #region 显示装备属性

        /// <summary>
        /// 显示重生后属性
        /// </summary>
        /// <param name="goods"></param>
        public string GetEquipRebornAttr(PGoods goods)
        {
            // Replaces attrDic with the piece's properties. Each nonzero entry overwrites
            // attrText, so the returned text names only the last nonzero entry in the dictionary's
            // enumeration.
            string attrText = string.Empty;
            attrDic = GoodsConst.GetEquipProperty(goods);
            foreach (KeyValuePair<PropertyConst, int> kv in attrDic)
            {
                if (kv.Value != 0)
                {
                    attrText = PlayerConst.getPropertyNameById(kv.Key, true) + ": +" + kv.Value;
                }
            }
            return attrText;
        }

        public PGoods SetTheSameEquipInReboen(uint goodsId, ItemContainer item2)
        {
            // Returns the first piece in BagEquipList with a matching goodsId, or null when none
            // matches.
            List<PGoods> list = SimpleBagView.Instance.BagEquipList;
            foreach(PGoods g in list)
            {
                if (g.goodsId == goodsId)
                {
                    return g;
                }
            }

            return null;
        }

        /// <summary>
        /// 恢复当前详细属性
        /// </summary>
        /// <param name="removeId"></param>
        private void resetAttr(uint removeId)
        {
            // Id 1 clears the selection through clearSelectPro, id 2 clears right_desc and hides
            // lbl_desc, and any other id first copies right_desc into lab_attr0 and then clears it
            // the same way.
            if (removeId == 1)
            {
                clearSelectPro();
            }
            else if (removeId == 2)
            {
                right_desc.text = string.Empty;
                NGUITools.SetActive(lbl_desc, false);
            }
            else
            {
                lab_attr0.text = right_desc.text;

                right_desc.text = string.Empty;
                NGUITools.SetActive(lbl_desc, false);
            }
        }
        #endregion
        #region 其它

        /// <summary>
        /// 装备TIPS 
        /// </summary>
        /// <param name="o"></param>
        /// <param name="item"></param>
        void OnItem3Tips(GameObject o, ItemContainer item)
        {
            // Same tips view as OnItemTips but without adding the remove button.
            if (item.GoodsInfo == null) return;
            EquiptTipsView.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns,
                PopupRule.A_AutoRule, o, 0, false);

        }

        /// <summary>
        /// Follows nextid links from the successor of equipId's row and returns the id of the first
        /// row whose grade equals grade, or 0 when the chain reaches an id with no row. For
        /// example, with A to B to C and C at grade 5, asking for grade 5 from A returns C's id.
        /// </summary>
        public uint GetNextEquipIdByGrade(int grade, uint equipId)
        {
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipId);

            bool isFind = false;
            uint result = 0;

            uint id = (uint)vo.nextid;
            while (!isFind)
            {
                SysEquipVo next = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                if (next == null)
                {
                    isFind = true;
                    return 0;
                }

                if (next.grade == grade)
                {
                    isFind = true;
                    result = (uint)next.id;
                    break;
                }
                id = (uint)next.nextid;               
            }

            return result;
        }

        void showNextBornTips(int grade = 0,uint equipID = 0)
        {
            
        }

        void showMaxBornTips()
        {
        }

        #endregion

        void clearSelectPro()
        {

        }
    }
}
