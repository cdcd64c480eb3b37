/*
 * Drives a tempering panel for one equipment piece. Picking an equip from the shared equip list
 * calls selectEquip, which runs UpdateAttr (slot rows and attribute label), UpdateSelect
 * (highlight and click handlers) and UpdateItem (material and gold cost). m_CurEquip,
 * m_CurSelectSlot and m_CurSelectGrade are shared by these methods and by OnClickBtnSend. The send
 * handler checks quality, slot level, slot progress, gold and material before passing the request
 * to TemperControl. Sending expects an equip to have been selected first, because OnClickBtnSend
 * reads m_CurEquip without a null check.
 */
using UnityEngine;
using System;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;
using PCustomDataType;
using com.game.Public.Rules;
using com.elrinia.bases.controller_model;

namespace Assets.Scripts.com.game.module.Alchemy.Temper
{
    class TemperView : BaseView<TemperView>
    {
        private ItemContainer m_CurEquipIC;
        private ItemContainer m_ItemIC;
        private ItemContainer m_GoldIC;

        private List<TemperItem> m_AttrList;
        private UIGrid m_AttrGrid;

        private Button btn_Send;
        private UILabel lab_attrTxt;
        private UILabel lab_fightTxt;
        private UILabel lab_ItemNum;
        private UILabel lab_GoldNum;
        private UILabel lab_text;
        private UIToggle tog_AutoBuy;

        /// <summary>
        /// Set only by selectEquip; each refresh method reads it, and UpdateAttr returns early
        /// while it is null.
        /// </summary>
        private PGoods m_CurEquip = null;
        private PEquipPos m_CurEquipPos;
        private PTemper m_CurSelectTemper = null;
        private SysEquipVo m_CurEquipVo;
        private TemperItem m_CurSelectItem = null;
        /// <summary>
        /// Slot numbers start at 1 and match SysTemper ids and the TemperItem at index slot - 1.
        /// </summary>
        private uint m_CurSelectSlot = 0;
        /// <summary>
        /// Highest slot level the equip may temper: the equip grade for color 4 and above,
        /// otherwise 0.
        /// </summary>
        private int m_CurSelectGrade = 0;

        private PropertyConst m_CurBaseAttr;

        private int m_LastAttr;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID { get { return (int)GUIEnums.PANELID.TemperView; } }

        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            m_CurEquipIC = FindChild("right/equipInfo").AddMissingComponent<ItemContainer>().initContainer();
            m_ItemIC = FindChild("right/item/item").AddMissingComponent<ItemContainer>().initContainer();
            m_GoldIC = FindChild("right/item/gold").AddMissingComponent<ItemContainer>().initContainer();

            tog_AutoBuy = this.FindInChild<UIToggle>("right/item/autoBuy");
            tog_AutoBuy.value = false;

            lab_ItemNum = this.FindInChild<UILabel>("right/item/item/num");
            lab_GoldNum = this.FindInChild<UILabel>("right/item/gold/num");
            lab_attrTxt = this.FindInChild<UILabel>("attrtxt");
            lab_fightTxt = this.FindInChild<UILabel>("fight");
            lab_text = this.FindInChild<UILabel>("labtxt");
            lab_text.text = string.Empty;

            m_AttrList = new List<TemperItem>();
            m_AttrGrid = this.FindInChild<UIGrid>("right/attrlist/grid");
            // The grid's existing child "0" is the template row that the loop below clones.
            var item0 = NGUITools.FindChild(m_AttrGrid.gameObject, "0");
            var item0Info = new TemperItem();
            item0Info.gameobject = item0;
            m_AttrList.Add(item0Info);
            // Builds TemperMaxLvl() rows in total. For a max of 3, the template becomes index 0
            // and two clones become indexes 1 and 2, shown as slots 1 to 3.
            for(int i = 1; i < TemperMode.TemperMaxLvl(); i++)
            {
                var item = new TemperItem();
                item.gameobject = m_AttrGrid.gameObject.AddChild(item0);
                m_AttrList.Add(item);
            }
            m_AttrGrid.Reposition();

            btn_Send = this.FindInChild<Button>("right/btn");
            btn_Send.onClick = OnClickBtnSend;
        }

        protected override void HandleAfterOpenView()
        {
            TemperMode.Instance.IsOpenTemper = true;
            base.HandleAfterOpenView();
        }

        private void OnClickBtnSend(GameObject o)
        {
            {
                var tempvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(m_CurEquip.goodsId);
                // Equips below color 4 are refused here; UpdateAttr uses the same threshold to
                // lock every slot.
                if (tempvo.color < 4)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TemperView_100")));
                    return;
                }
            }

            {
                var tempvo = BaseDataMgr.instance.GetDataById<SysTemper>(m_CurSelectSlot);
                // The slot's required level must not exceed m_CurSelectGrade. With color under 4
                // that grade is 0, so any slot with lvl above 0 is refused.
                if (tempvo.lvl > m_CurSelectGrade)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TemperView_200"), tempvo.lvl));
                    return;
                }
                // A slider at 1 means the slot's value has reached percent_max, so no further
                // attempt is allowed.
                if (m_CurSelectItem == null || m_CurSelectItem.m_Slider.value >= 1)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TemperView_300")));
                    return;
                }
                // Stops without sending when the gold check for cost_2 fails.
                if (!GoodsConst.isGoldEnough(tempvo.cost_2)) return;
                // With auto-buy on, a missing material does not block the request; the flag goes
                // to the server in Send_14_50 instead.
                if (!tog_AutoBuy.value && GoodsMode.Instance.getGoodsCountInBag((uint)tempvo.cost_1) < 1)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)tempvo.cost_1);
                    return;
                }
            }
            // Records the equip id, the slot and the slot's value before this attempt (0 for an
            // untempered slot) on TemperMode, just before the request is sent.
            TemperMode.Instance.m_lastID = m_CurEquip.id;
            TemperMode.Instance.m_lastPos = m_CurSelectSlot;
            TemperMode.Instance.m_lastVal = m_CurSelectTemper != null ? m_CurSelectTemper.val : 0;
            TemperControl.Instance.Send_14_50(GoodsMode.Instance.EQUIP_REPOS, m_CurEquip.id, tog_AutoBuy.value, m_CurSelectSlot);
        }

        protected override void HandleBeforeCloseView()
        {
            // The equip list is shared between panels, so it is closed only when this panel is its
            // parent.
            if(SimpleEquipList.Instance.IsOpened && SimpleEquipList.Instance.GetParentPanel().transform == gameObject.transform)
            {
                SimpleEquipList.Instance.CloseView();
            }
            TemperMode.Instance.IsOpenTemper = true;
        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler.
            SimpleEquipList.Instance.EquipSelectHandler += selectEquip;
            GoodsMode.Instance.dataUpdated += DataUpdated;
            TemperMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            SimpleEquipList.Instance.EquipSelectHandler -= selectEquip;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            TemperMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only the goods update code from GoodsMode refreshes the cost display. TemperMode
            // notifications also arrive here but match neither condition.
            if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS)
            {
                UpdateItem();
            }
        }

        void selectEquip(PEquipPos equipPos, PGoods pGoods)
        {
            // A null selection is ignored and leaves the current equip shown.
            if (pGoods != null)
            {
                // Choosing a different equip resets the selection to slot 1. Reselecting the same
                // equip id keeps the slot the player picked.
                if (m_CurEquip == null || m_CurEquip.id != pGoods.id)
                {
                    m_CurSelectSlot = 1;
                }
                m_CurEquip = pGoods;
                m_CurEquipPos = equipPos;

                m_CurEquipIC.GoodsInfo = m_CurEquip;
                m_CurEquipIC.updateGoodsSprite(true);
                UpdateAttr();
                UpdateItem();
            }
        }

        void UpdateAttr()
        {
            // Needs at least one entry in equip, because only equip[0].temper is read for slot
            // values.
            if (m_CurEquip == null || m_CurEquip.equip.Count <= 0) return;
            uint totalValue = 0;
            m_CurEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(m_CurEquip.goodsId);
            // This value is replaced by the out parameter of GetEquipTemperValue further down.
            m_CurBaseAttr = GetEquipBase();
            if (m_CurEquipVo.color >= 4)
            {
                m_CurSelectGrade = m_CurEquipVo.grade;
            }
            else
            {
                m_CurSelectGrade = 0;
            }
            for (uint i = 0; i < m_AttrList.Count; i++)
            {
                // Row index i shows slot i + 1, so the SysTemper lookup and the TemperMode lookup
                // use the same slot number.
                uint slot = i + 1;
                var item = m_AttrList[(int)i];
                var temper = TemperMode.GetTemper(m_CurEquip.equip[0].temper, slot);
                var tempvo = BaseDataMgr.instance.GetDataById<SysTemper>(slot);

                item.m_Slot = slot;

                // Locked rows hide their progress. Unlocked rows without a temper entry show +0.
                if (tempvo.lvl > m_CurSelectGrade)
                {
                    item.m_LockObj.SetActive(true);
                    item.m_Slider.value = 0;
                    item.lab_value.text = string.Empty;
                } else
                {
                    item.m_LockObj.SetActive(false);
                    if (temper == null)
                    {
                        item.m_Slider.value = 0;
                        item.lab_value.text = string.Format("+{0}", 0);
                    }
                    else
                    {
                        // Fill is val / percent_max and the label shows val / 100 as a percentage.
                        // With val 250 and percent_max 1000, the slider is 0.25 and the label
                        // reads +2.5%.
                        item.m_Slider.value = (float)temper.val / tempvo.percent_max;
                        item.lab_value.text = string.Format("+{0}%", temper.val / 100f);
                        totalValue += temper.val;
                    }
                }
            }

            int val = 0;
            // Sets both the attribute shown and its bonus value. NGUI color tags in the format
            // string color the name and the "+value" part differently.
            TemperMode.GetEquipTemperValue(m_CurEquip, out m_CurBaseAttr, out val);
            lab_attrTxt.text = string.Format("[4958c5]{0}[5e4641]+{1}", 
                PlayerConst.getPropertyNameById(m_CurBaseAttr, false), val);
            lab_fightTxt.text = string.Empty;

            UpdateSelect();
        }

        /// <summary>
        /// Reads costs from the SysTemper row of m_CurSelectSlot, so it must run after the slot
        /// changes. UpdateSelect's click handler and selectEquip both call it.
        /// </summary>
        void UpdateItem()
        {
            var tempvo = BaseDataMgr.instance.GetDataById<SysTemper>(m_CurSelectSlot);
            // cost_1 is the material goods id and cost_2 is the gold amount.
            m_ItemIC.setGoods((uint)tempvo.cost_1);
            m_ItemIC.updateGoodsSprite(true);
            m_GoldIC.setGoods(900003u);
            m_GoldIC.setItemCount((uint)tempvo.cost_2);
            m_GoldIC.updateGoodsSprite(true);
            var count = GoodsMode.Instance.getGoodsCountInBag((uint)tempvo.cost_1);
            // Each attempt needs one unit of material, the same as the < 1 check in
            // OnClickBtnSend. The count turns red below that, e.g. "0/1".
            if (count >= 1)
            {
                lab_ItemNum.color = ColorConst.WHITE_COLOR;
                lab_ItemNum.text = count + "/1";
            } else
            {
                lab_ItemNum.color = ColorConst.RED_COLOR;
                lab_ItemNum.text = count + "/1";
            }

            // Gold turns red when MeVo.instance.gold is below cost_2. Gold is checked only for
            // color here, and isGoldEnough decides at send time.
            if (MeVo.instance.gold >= tempvo.cost_2)
            {
                lab_GoldNum.color = ColorConst.WHITE_COLOR;
            } else
            {
                lab_GoldNum.color = ColorConst.RED_COLOR;
            }
        }

        /// <summary>
        /// Recomputes the selected slot's temper and m_LastAttr, highlights the selected row, and
        /// rebinds every row's click handler on each call. Assigning onClick replaces the previous
        /// handler, so handlers do not pile up.
        /// </summary>
        void UpdateSelect()
        {
            m_CurSelectTemper = GetCurTemper();
            m_LastAttr = (int)(m_CurSelectTemper != null ? m_CurSelectTemper.val : 0);
            for (uint i = 0; i < m_AttrList.Count; i++)
            {
                // slot is declared inside the loop, so each click closure captures its own slot
                // number rather than the final loop value.
                uint slot = i + 1;
                var tem = m_AttrList[(int)i];
                tem.SetSelect(m_CurSelectSlot == slot);
                if(m_CurSelectSlot == slot)
                {
                    m_CurSelectItem = tem;
                    var tempvo = BaseDataMgr.instance.GetDataById<SysTemper>(slot);
                    lab_text.text = string.Empty;
                    // Compares against the equip's raw grade, not m_CurSelectGrade, so equips
                    // below color 4 show no warning here for slots within their grade.
                    if (tempvo.lvl > m_CurEquipVo.grade)
                    {
                        lab_text.text = string.Format(LanguageManager.GetWord("TemperView_500"), tempvo.lvl);
                        lab_text.color = ColorConst.RED_COLOR;
                    }
                }
                tem.btn.onClick = (o) =>
                {
                    {
                        var tempvo = BaseDataMgr.instance.GetDataById<SysTemper>(slot);
                        lab_text.text = string.Empty;
                        if (tempvo.lvl > m_CurEquipVo.grade)
                        {
                            lab_text.text = string.Format(LanguageManager.GetWord("TemperView_600"), tempvo.lvl);
                            lab_text.color = ColorConst.RED_COLOR;
                        } else if(tem.m_Slider.value >= 1)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TemperView_800")));
                        }
                    }
                    // A click selects the slot even when it is locked or full. The messages above
                    // only inform, and the send checks still block the request.
                    m_CurSelectSlot = slot;
                    UpdateSelect();
                    UpdateItem();
                };
            }
        }

        PTemper GetCurTemper()
        {
            // Uses only the first equip entry, with the same precondition as UpdateAttr.
            return TemperMode.GetTemper(m_CurEquip.equip[0].temper, m_CurSelectSlot);
        }

        /// <summary>
        /// Starts from hp. In the loop, the last key in enumeration order with a non-zero value
        /// wins, ignoring attack bounds. Physical attack then overrides it, otherwise magic attack
        /// does. For {def:50, att_p_max:120, att_p_min:80}, the loop picks def and the check then
        /// returns att_p_max.
        /// </summary>
        PropertyConst GetEquipBase(PGoods good = null)
        {
            if (good == null) good = m_CurEquip;
            PropertyConst property = PropertyConst.hp;
            SysEquipVo tempEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            // The dictionary always comes from m_CurEquip, whatever equip was passed in.
            propertyDic = GoodsConst.GetEquipProperty(m_CurEquip);
            foreach (PropertyConst key in propertyDic.Keys)
            {
                if (propertyDic[key] == 0 ||
                    key == PropertyConst.att_p_max ||
                    key == PropertyConst.att_p_min ||
                    key == PropertyConst.att_m_max ||
                    key == PropertyConst.att_m_min ||
                    key == PropertyConst.att_max ||
                    key == PropertyConst.att_min)
                {
                    continue;
                }
                property = key;
            }
            // Assumes these attack keys exist in the dictionary, since the indexer is used
            // directly.
            if (propertyDic[PropertyConst.att_p_max] != 0 || propertyDic[PropertyConst.att_p_min] != 0)
            {
                property = PropertyConst.att_p_max;
            }
            else if (propertyDic[PropertyConst.att_m_max] != 0 || propertyDic[PropertyConst.att_m_min] != 0)
            {
                property = PropertyConst.att_m_max;
            }
            return property;
        }

        /// <summary>
        /// Wraps one grid row. Assigning gameobject caches the row's child widgets, so it must
        /// happen before any other member is used.
        /// </summary>
        class TemperItem
        {
            public uint m_Slot;
            public GameObject m_LockObj;
            public UISlider m_Slider;
            public UILabel lab_value;
            public UISprite m_bg;
            public UIWidgetContainer btn;

            GameObject m_GameObject;
            public GameObject gameobject
            {
                set {
                    m_GameObject = value;
                    m_LockObj = m_GameObject.FindChild("lock");
                    m_Slider = m_GameObject.FindInChild<UISlider>("slider");
                    lab_value = m_GameObject.FindInChild<UILabel>("lab_value");
                    m_bg = m_GameObject.FindInChild<UISprite>("bg");
                    // btn and m_bg come from the same "bg" child, so the clickable area is the
                    // highlighted background.
                    btn = m_GameObject.FindInChild<UIWidgetContainer>("bg");
                }
                get { return m_GameObject; }
            }

            public void SetSelect(bool v)
            {
                // Swaps the background sprite between the selected and unselected names.
                if (v)
                    m_bg.spriteName = "cl_xuanzhong";
                else
                    m_bg.spriteName = "cl_weixuanzhong";
            }
        }
    }
}
