/*
 * Runs the shop where imprint fragments are exchanged for items. It shows one grid row per
 * SysImprintingExchange table entry, plus the player's current fragment count taken from
 * ImpressMode. Init caches the widgets, and opening the view fills both the rows and the count.
 * While registered, the view listens to ImpressMode's dataUpdated event, and a chip update
 * rewrites only the count. Each row is wrapped by ExchangeItem, which reads the item and
 * imprinting tables, colors the cost against ChipNum and sends the exchange request through
 * ImpressControl when its button is clicked.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Proto;
using System.Collections.Generic;
using UnityEngine;


namespace com.game.module.FightAwake
{
    public class ImpressExchangeView : BaseView<ImpressExchangeView>
    {
        private UIScrollView exchangeScrollView;
        private UIGrid exchangeGrid;
        /// <summary>
        /// Template row; it sits under Grid, so it is also the first child, reused as row 0 and
        /// cloned for any extra rows.
        /// </summary>
        private GameObject exchangeItemGo;
        private UILabel currentFragmentNum;
        private UISprite currentFragmentIcon;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
                exchangeScrollView = FindInChild<UIScrollView>("exchangeScrollView");
                exchangeGrid = FindInChild<UIGrid>("exchangeScrollView/Grid");
                exchangeItemGo = FindChild("exchangeScrollView/Grid/exchangeItem");
                currentFragmentNum = FindInChild<UILabel>("currentFragment/FragmentNum");
                currentFragmentIcon = FindInChild<UISprite>("currentFragment/icon");
        }

        protected override void HandleAfterOpenView() {
            UpdateRight();
            UpdateFragmentNum();
        }

        /// <summary>
        /// The icon comes from the item row with id 900030; if its sprite is missing from the
        /// atlas, the sprite named "100000" is shown instead.
        /// </summary>
        private void UpdateFragmentNum() {
            currentFragmentNum.text = Singleton<ImpressMode>.Instance.ChipNum.ToString();
            var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(900030u);
            currentFragmentIcon.atlas = GetAtlasFromeIconId((uint)sysItem.id);
            currentFragmentIcon.spriteName = sysItem.icon.ToString();
            if (currentFragmentIcon.atlas.GetSprite(sysItem.icon.ToString()) == null)
            {
                currentFragmentIcon.spriteName = "100000";
            }
        }

        public void UpdateRight()
        {
            List<SysImprintingExchange> exchangeList = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();
            int len = exchangeList.Count;
            // Runs to the larger of child count and entry count: with 3 children and 5 entries,
            // rows 0–2 are reused and 3–4 cloned; with 6 children and 4 entries, rows 4–5 are
            // hidden. Each clone raises childCount by one, so the reuse check stays in step with
            // i.
            for (int i = 0; i < exchangeGrid.transform.childCount || i < len; i++)
            {
                GameObject go = null;
                if (i < exchangeGrid.transform.childCount)
                {
                    go = exchangeGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(exchangeItemGo);
                    go.transform.parent = exchangeGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < len)
                {
                    // A new wrapper is built on every refresh. Its constructor adds an
                    // ItemContainer to the "item" child only when the row has none yet.
                    ExchangeItem exchangeItem = new ExchangeItem(go);
                    exchangeItem.SetDate(exchangeList[i]);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            // The grid layout must be redone after rows are shown, hidden or added, and the scroll
            // view is reset afterwards so it fits the new grid.
            exchangeGrid.Reposition();
            exchangeScrollView.ResetPosition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only UPDATE_CHIP is handled; the red/green cost colors in the rows are recomputed
            // only by UpdateRight, not here.
            switch (code)
            {
                case ImpressMode.UPDATE_CHIP:
                    UpdateFragmentNum();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both branches return the "CommonIcon" atlas, so iconId affects only the check, not the
        /// result.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas iconAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (iconAtlas == null || iconAtlas.GetSprite(iconId.ToString()) == null) 
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            else return iconAtlas;
        }
    }

    /// <summary>
    /// Binds one exchange row's widgets and fills them from a table entry; UpdateRight makes a new
    /// instance for each row on every refresh.
    /// </summary>
    public class ExchangeItem
    {
        private Button btn_exchange;

        private ItemContainer item;
        private UILabel itemName;
        private UILabel impressExp;
        private UISprite icon;
        private UILabel num;
        private GameObject obj;

        public ExchangeItem(GameObject go) {
            obj = go;
            btn_exchange = NGUITools.FindInChild<Button>(obj, "btn_exchange");
            GameObject itemGo = NGUITools.FindChild(obj, "item").gameObject;
            if (itemGo.GetComponent<ItemContainer>() == null)
            {
                itemGo.AddComponent<ItemContainer>().initContainer();
            }
            item = NGUITools.FindInChild<ItemContainer>(obj, "item");
            itemName = NGUITools.FindInChild<UILabel>(obj, "itemName");
            impressExp = NGUITools.FindInChild<UILabel>(obj, "impressExp");
            num = NGUITools.FindInChild<UILabel>(obj, "num");
            icon = NGUITools.FindInChild<UISprite>(obj, "icon");
        }

        /// <summary>
        /// The exchange entry's id is the key into both SysItemVo and SysImprinting, so both tables
        /// need a row for it.
        /// </summary>
        public void SetDate(SysImprintingExchange vo) {
            var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.id);
            itemName.text = itemVo.name;
            itemName.color= GoodsConst.GetColor(vo.id);
            item.GetComponent<ItemContainer>().setGoods(vo.id, 0, true);
            item.GetComponent<ItemContainer>().updateGoodsSprite(true);
            num.text = vo.material.ToString();
            // The cost is red only when it exceeds ChipNum: a cost of 10 with 10 chips is green,
            // and with 9 chips it is red.
            num.color = vo.material > Singleton<ImpressMode>.Instance.ChipNum ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;
            var sysImprinting = BaseDataMgr.instance.GetDataById<SysImprinting>(vo.id);
            // Only the first grow pair is shown, as NGUI color-tagged text: for grow[0] = {3, 50}
            // the name comes from word key "Role.Attr3" and the value reads " +50".
            impressExp.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("Role.Attr" + sysImprinting.grow[0][0])) + string.Format("[1aba00]{0}[-]", (" +" + sysImprinting.grow[0][1]));
            // Assigning onClick replaces any handler from an earlier refresh, so a click sends
            // only this row's current item id.
            btn_exchange.onClick = (GameObject o) => {
                Singleton<ImpressControl>.Instance.GetImprintExchange((uint)itemVo.id);
            };
            var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(900030u);
            icon.atlas = GetAtlasFromeIconId((uint)sysItem.id);
            icon.spriteName = sysItem.icon.ToString();
            if (icon.atlas.GetSprite(sysItem.icon.ToString()) == null)
            {
                icon.spriteName = "100000";
            }
        }

        /// <summary>
        /// Works like the view's helper: the returned atlas is "CommonIcon" on both branches.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas iconAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (iconAtlas == null || iconAtlas.GetSprite(iconId.ToString()) == null)
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            else return iconAtlas;
        }
    }
}
