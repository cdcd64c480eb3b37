/*
 * Shows and drives the infusion of one wardrobe item. A caller opens the panel with
 * OpenView(uint), which stores the item id before the base open runs. HandleAfterOpenView then
 * asks the controller for cost info, loads the player's wardrobe record and fills the name, base
 * attribute, stars, enchant rows and cost toggles. Turning a toggle on stores its cost type and
 * shows its rate range, and the infuse button sends the id and that type. Results come back
 * through ClosetMode events that RegisterUpdateHandler and CancelUpdateHandler add and remove in
 * pairs.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Closet;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.test;
using com.game.Public.core;
using Com.Game.Module.Manager;
using System;
using com.game.consts;
using com.game.utils;
using com.game.Public.Rules;
using PCustomDataType;

namespace com.game.module.Closet
{
    using com.game.Public.core;
    class ClosetInfuseView : BaseView<ClosetInfuseView>
    {
        private ItemContainer fashion;
        private List<UISprite> listStar;

        private UILabel labelAttr;
        private UILabel labelFightPoint;
        private UILabel labelRate;
        private UILabel labelItemName;
        private UILabel labelMoney;
        private UILabel labelDiamBind;
        private UILabel labelDiam;
        private UILabel labelItemCount;
        private UILabel labelName;
        private UISprite itemIcon;

        /// <summary>
        /// Key for every data lookup in this view; it is set only by OpenView(uint), before the
        /// base open.
        /// </summary>
        private uint fashionId;
        private List <Property> listProperty;

        /// <summary>
        /// Wardrobe record loaded in HandleAfterOpenView; setFashionInfo and setFashionProperty
        /// read strenLvl, enchantAttr and pourList from it, so it must be loaded before they run.
        /// </summary>
        private PWardrobe data;
        /// <summary>
        /// Last cost list handed to setInfuseCostInfo, kept even when null or empty; onSelect
        /// searches it by cost type.
        /// </summary>
        private List<PWardrobePourCost> listCostCur;
        /// <summary>
        /// Cost type of the selected toggle; it stays at the default 0 until a toggle turns on.
        /// </summary>
        private byte selectType;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // Also passed to RulesView so the rule window shows this panel's rules.
                return 218;
            }
        }

        protected override void Init()
        {
            base.Init();

            fashion = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();

            listStar = new List<UISprite>();
            Transform tranStar = FindInChild<Transform>("stars");
            // Child order sets star order: child i is star i, which setFashionInfo greys against
            // the strengthen level.
            for (int i = 0; i < tranStar.childCount; i++)
            {
                UISprite star = tranStar.GetChild(i).GetComponent<UISprite>();
                listStar.Add(star);
            }

            labelAttr = FindInChild<UILabel>("attr");
            labelFightPoint = FindInChild<UILabel>("fightPoint");
            labelRate = FindInChild<UILabel>("rate");
            labelItemName = FindInChild<UILabel>("toggles/item/name");
            labelMoney = FindInChild<UILabel>("toggles/money/value");
            labelDiamBind = FindInChild<UILabel>("toggles/diamBind/value");
            labelDiam = FindInChild<UILabel>("toggles/diam/value");
            labelItemCount = FindInChild<UILabel>("toggles/item/value");
            itemIcon = FindInChild<UISprite>("toggles/item/icon");
            labelName = FindInChild<UILabel>("name");

            FindInChild<Button>("btnInfuse").onClick = onInfuse;

            listProperty = new List<Property>();
            // Each child of "property" becomes one row, and row i later shows enchant attribute i.
            foreach(Transform t in FindInChild<Transform>("property"))
            {
                Property property = new Property
                {
                    Go = t.gameObject,
                    Name = NGUITools.FindInChild<UILabel>(t.gameObject, "name"),
                    Value = NGUITools.FindInChild<UILabel>(t.gameObject, "value"),
                    Rate = NGUITools.FindInChild<UILabel>(t.gameObject, "rate")
                };
                listProperty.Add(property);
            }

            FindInChild<UIWidgetContainer>("rule").onClick = o =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Both the sender and the code must match; any other update is ignored here.
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_INFUSE)
            {
                Tuple<uint, List<ushort>> tuple = param as Tuple<uint, List<ushort>>;
                // Rates are shown only when the result is for the open item, but costs are
                // refreshed in either case.
                if (tuple.item1 == fashionId)
                    setFashionProperty(tuple.item2);
                setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_INFUSE_COST_INFO)
            {
                setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            gameObject.SetActive(false);
            // The reply comes back later as UPDATE_INFUSE_COST_INFO; until then the cost list
            // ClosetMode already holds is shown.
            Singleton<ClosetControl>.Instance.GetCostInfo();
            // The record is fetched before the two setters below because both of them read it.
            data = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
        }

        /// <summary>
        /// Refreshes from the record loaded at open without fetching it again.
        /// </summary>
        public void UpdateInfo()
        {
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(Singleton<ClosetMode>.Instance.ListInfuseCostInfo);
        }

        private void setInfuseCostInfo(List<PWardrobePourCost> list)
        {
            listCostCur = list;
            // On a null or empty list the toggles keep their old text, but onSelect will search
            // the new list.
            if (list == null || list.Count == 0)
                return;
            Transform trans = FindInChild<Transform>("toggles");
            // Toggle i shows cost entry i, so the list needs at least as many entries as there are
            // toggles. Each toggle is renamed to its cost type so that onSelect can parse the type
            // back.
            for (int i = 0; i < trans.childCount; i++)
            {
                GameObject go = trans.GetChild(i).gameObject;
                go.name = list[i].type.ToString();
                if (i < trans.childCount - 1)
                {
                    NGUITools.FindInChild<UILabel>(go, "value").text = list[i].num.ToString();
                }
                else
                {
                    // The last toggle is the item cost. It shows the goods icon and the bag count
                    // in green when it covers the need, else in red; for example, 3 in the bag
                    // against 5 needed shows a red "3" and then "/5".
                    uint goodsId = list[i].goodsId;
                    SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    icon.spriteName = goodsId.ToString();
                    int bagNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                    string countText = ColorUtils.GetColorText(bagNum >= list[i].num ? "[1aba00]" : "[ee0001]", bagNum.ToString())
                        + ColorUtils.GetColorText("[5e4641]", "/" + list[i].num);
                    NGUITools.FindInChild<UILabel>(go, "value").text = countText;
                }
                // The handler is assigned again on each refresh; assigning replaces the old one
                // rather than adding to it.
                go.GetComponent<UIToggle>().onStateChange = onSelect;
            }
        }

        void onSelect(bool state)
        {
            if (state)
            {
                // min and max are hundredths of a percent: min 500 and max 1500 show "5%~15%".
                selectType = byte.Parse(UIToggle.current.gameObject.name);
                PWardrobePourCost pour = listCostCur.Find(o => o.type == selectType);
                labelRate.text = pour.min * 0.01f + "%~" + pour.max * 0.01f + "%";
            }
        }

        void setFashionInfo()
        {
            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
            Singleton<ItemManager>.Instance.InitItem(fashion.gameObject, fashionId, ItemType.Wardrobe);
            // The first entry of att gives the attribute type for the label, and ClosetMode
            // supplies its value.
            int type = (int)vo.att[0];
            uint value = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(fashionId);
            labelAttr.text = ColorUtils.GetColorText("[ffffff]", VoUtils.GetRoleAttr(type) + "：")
                + ColorUtils.GetColorText("[5e4641]", value.ToString());

            labelName.text = vo.name;

            for (int i = 0; i < listStar.Count; i++)
            {
                // Star i is grey when i >= strenLvl: with strenLvl 2, only stars 0 and 1 are lit.
                listStar[i].IsGray = i >= data.strenLvl;
            }
        }

        /// <summary>
        /// list holds per-row rates from an infuse result; without it, every row's rate shows a red
        /// "0".
        /// </summary>
        void setFashionProperty(List<ushort> list = null)
        {
            labelFightPoint.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("ClosetInfuseView_100"))
                + ColorUtils.GetColorText("[5e4641]", Singleton<ClosetMode>.Instance.GetFightPoint(data).ToString());
            for (int i = 0; i < listProperty.Count; i++)
            {
                Property property = listProperty[i];
                if (i < data.enchantAttr.Count)
                {
                    property.Go.SetActive(true);
                    property.Name.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    // pourList values are ten-thousandths, and rows with no entry count as 0. For
                    // example, 2500 gives 0.25, so a val of 30 shows "+8" (ceil of 7.5) and
                    // "（25.00%）".
                    float pourRate = i >= data.pourList.Count ? 0 : (float)data.pourList[i] / 10000;
                    property.Value.text = ColorUtils.GetColorText("[0ea4cf]", "+" + ((int)Math.Ceiling(data.enchantAttr[i].val * pourRate)))
                        + ColorUtils.GetColorText("[1aba00]", "（" + (pourRate * 100).ToString("f2") + "%）");
                    // list is read at the same index as enchantAttr, in hundredths of a percent:
                    // 150 shows "1.50%".
                    string rateStr = list == null ? ColorUtils.GetColorText("[ee0001]", "0") : ColorUtils.GetColorText("[1aba00]", (list[i] * 0.01f).ToString("f2") + "%");
                    property.Rate.text = rateStr;
                }
                else
                {
                    property.Go.SetActive(false);
                }
            }
        }

        private void onInfuse(GameObject go)
        {
            // Sends selectType as it stands, which is 0 when no toggle has been turned on.
            Singleton<ClosetControl>.Instance.Infuse(fashionId, selectType);
        }

        public void OpenView(uint fashionId)
        {
            this.fashionId = fashionId;
            base.OpenView();
        }

        /// <summary>
        /// Does nothing, so the panel opens only through OpenView(uint), which calls the base open
        /// itself.
        /// </summary>
        public override void OpenView()
        {
        }
    }

    /// <summary>
    /// Widgets of one enchant row: Go shows or hides the row, and the labels hold its name, value
    /// and rate.
    /// </summary>
    class Property
    {
        public UILabel Name;
        public UILabel Value;
        public UILabel Rate;
        public GameObject  Go;
    }
    
}
