/*
 * Runs the guild depot auction panel: a 50-slot item grid on the left and details and bid controls
 * for the selected item on the right. Opening the view shows GuildMode's depot items, or requests
 * them and shows the waiting view when they aren't loaded yet. ItemAsynCreater builds the slots,
 * and each slot that carries data registers itself in itemDic by server item id. Clicking a cell
 * sets selectId and SetSelectItem fills the right side. The bid button sends an auction request,
 * and GuildMode dataUpdated codes drive refreshes for load, auction, devotion and deletion.
 * itemDic is the shared link between created cells, selection and event handling.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.module.Tips;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Tips;
    using Com.Game.Module.Waiting;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GuildDepotView : BaseView<GuildDepotView>
    {
        /// <summary>
        /// Total slots shown, empty ones included.
        /// </summary>
        private const int GUILD_DEPOT_SIZE = 50;
        /// <summary>
        /// Slots below this index are created synchronously and the rest asynchronously.
        /// </summary>
        private const int GUILD_DEPOT_FACADE = 15;
        public Button btnClose;
        private UILabel labName;
        private UILabel labTip;
        private UILabel labNum;
        private UILabel labBaseValue;
        private UIInput inpBidValue;
        private UILabel labHave;
        private Button btnBid;
        private Button btnBatchDel;
        private UIWidgetContainer btnHelp;
        public ItemAsynCreater itemCreater;
        /// <summary>
        /// Holds only cells that carry an item, so empty slots can't be looked up or selected.
        /// </summary>
        public Dictionary<uint, GuildDepotItem> itemDic = new Dictionary<uint, GuildDepotItem>();
        public GameObject itemTemplete;
        private UIScrollView scrollView;
        /// <summary>
        /// Zero means nothing is selected. It is kept across ShowDepotItem calls, so a refresh
        /// keeps the selection while that id is still in itemDic.
        /// </summary>
        private uint selectId;
        private GameObject noneObj;

        /// <summary>
        /// Reset on every open and toggled by the batch button. Every cell's delete tag is
        /// refreshed after each toggle.
        /// </summary>
        public bool IsBatchMode = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Guild/GuildDepotView.assetbundle"; }
        }

        public override int panelID
        {
            get {
                return (int)PanelType.GuildDepotView;
            }
        }


        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {

            // Replaces the dictionary from the field initializer, so each Init starts with an
            // empty map.
            this.itemDic = new Dictionary<uint, GuildDepotItem>();
            labName = FindInChild<UILabel>("right/name");
            labTip = FindInChild<UILabel>("right/tip");
            labNum = FindInChild<UILabel>("right/bidnum");
            labBaseValue = FindInChild<UILabel>("right/baseprice/value");
            inpBidValue = FindInChild<UIInput>("right/bidprice");
            labHave = FindInChild<UILabel>("right/havemoney/value");
            FindInChild<UISprite>("right/baseprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/baseprice/icon").spriteName = 900013u.ToString();
            FindInChild<UISprite>("right/bidprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/bidprice/icon").spriteName = 900013u.ToString();
            FindInChild<UISprite>("right/havemoney/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            FindInChild<UISprite>("right/havemoney/icon").spriteName = 900013u.ToString();
            btnBid = FindInChild<Button>("right/btn_bid");
            btnBid.onClick = BidOnClick;
            // The edit marker stays hidden until SetSelectItem enables it for an item that has no
            // bid yet.
            inpBidValue.gameObject.FindChild("edit").SetActive(false);
            btnBatchDel = FindInChild<Button>("right/btn_batch_del");
            btnBatchDel.onClick = BatchDelOnClick;
            btnHelp = FindInChild<UIWidgetContainer>("right/help");
            // The help text opens at the help button's world position with the left-up popup rule.
            btnHelp.onClick = (go) =>
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildDepotView_BidHelp"), PopupRule.LEFTUP, btnHelp.transform.position.x, btnHelp.transform.position.y);
            };

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;

            this.itemTemplete = this.FindChild("left/content/grid/item");
            this.itemTemplete.SetActive(false);
            GameObject grid = FindChild("left/content/grid");
            // AddMissingComponent reuses a creator already on the grid instead of adding a second
            // one.
            itemCreater = grid.AddMissingComponent<ItemAsynCreater>();
            itemCreater.parent = grid;
            itemCreater.itemTemplete = itemTemplete;
            this.scrollView = FindInChild<UIScrollView>("left/content");
            // Each reposition, including those after async cell creation, resets the scroll view.
            grid.GetComponent<UIGrid>().onReposition = this.scrollView.ResetPosition;

            this.noneObj = FindChild("none");
            this.noneObj.SetActive(false);
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void BidValueChange()
        {
            uint basePrice = uint.Parse(labBaseValue.text);
            uint heldPoints = uint.Parse(labHave.text);
            uint bid;
            if(!uint.TryParse(inpBidValue.value,out bid))
            {
                inpBidValue.value = labBaseValue.text;
                return;
            }

            if (bid > heldPoints)
            {
                inpBidValue.value = labHave.text;
            }


        }

        private void BidOnClick(GameObject go)
        {
            // Does nothing when no cell is registered under selectId.
            if (this.itemDic.ContainsKey(this.selectId))
            {
                PGuildItem pItem = this.itemDic[this.selectId].pItem;
                // Items with goodsId 100066 get a localized error and no request is sent.
                if (pItem.goodsId == 100066)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("GuildDepotView_700"));
                    return;
                }
                // The bid is read straight from the input. Empty or non-numeric text sends nothing.
                uint bidValue;
                if (!uint.TryParse(inpBidValue.value, out bidValue))
                {
                    return;
                }
                // The waiting view opens tied to the bid button. The panel updates when GuildMode
                // raises UPDATE_DEPOT_AUCTION.
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnBid });
                Singleton<GuildMode>.Instance.DepotAuctionItem(pItem.id, bidValue);
            }
        }

        private void BatchDelOnClick(GameObject go)
        {
            // The mode is inferred from the button's current label. A label equal to word
            // GuildDepotView_100 turns batch mode on, and any other label turns it off.
            if (btnBatchDel.label.text == LanguageManager.GetWord("GuildDepotView_100"))
            {
                IsBatchMode = true;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_200");
            }
            else
            {
                IsBatchMode = false;
                btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_300");
            }
            // Every registered cell re-evaluates its delete tag against the new mode.
            foreach(GuildDepotItem depotItem in itemDic.Values)
            {
                depotItem.ShowDelTag();
            }
        }

       
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateDepotInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateDepotInfoHander;
        }

        private void UpdateDepotInfoHander(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM)
            {
                ShowDepotItem();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_AUCTION)
            {
                // Records the bid locally. The price comes from the input text and the bid count
                // goes up by one. SetSelectItem then reloads the right side, and because
                // auctionPrice is now above zero it disables the bid button.
                GuildDepotItem cell = itemDic[Singleton<GuildMode>.Instance.DepotAuctionId];
                cell.SetMark();
                cell.pItem.auctionPrice = uint.Parse(this.inpBidValue.value);
                cell.pItem.auctionNum++;
                this.SetSelectItem();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
            {
                uint devotion = Singleton<GuildMode>.Instance.Devotion;
                // Devotion is the amount shown as held points on the panel.
                this.labHave.text = devotion.ToString();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
            {
                // Blanks the cell as an empty slot and drops its id, so it can no longer be
                // selected or targeted by events.
                GuildDepotItem cell = itemDic[Singleton<GuildMode>.Instance.DelDepotItemId];
                if (cell != null)
                {
                    cell.SetInfo(null);
                }
                itemDic.Remove(Singleton<GuildMode>.Instance.DelDepotItemId);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.IsBatchMode = false;

            // The batch delete button is visible only when CheckPresident returns true.
            btnBatchDel.SetActive(Singleton<GuildMode>.Instance.CheckPresident());

            ShowDepotItem();
        }

        /// <summary>
        /// Resets the right side to blanks and zeros before any data is shown. If no depot items
        /// are loaded, it requests them and returns, and the later UPDATE_DEPOT_ITEM event calls
        /// this method again.
        /// </summary>
        private void ShowDepotItem()
        {
            labName.text = string.Empty;
            labTip.text = string.Empty;
            labNum.text = string.Empty;
            labBaseValue.text = "0";
            inpBidValue.value = "0";
            labHave.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            List<PGuildItem> depotItems = Singleton<GuildMode>.Instance.DepotItems;
            
            if (depotItems == null)
            {
                Singleton<GuildMode>.Instance.GetDepotInfo();
                Singleton<WaitingView>.Instance.OpenView();
                return;
            }

            itemDic.Clear();
            // Removes every spawned cell but keeps the template. Unity's Destroy takes effect only
            // at the end of the frame, so cells are deactivated first to keep them hidden and out
            // of the grid layout until then.
            foreach (Transform child in itemCreater.parent.transform)
            {
                if (child.gameObject != itemTemplete)
                {
                    child.gameObject.SetActive(false);
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }

            // With 12 items, slots 0 to 11 get data and slots 12 to 49 get null, and slots 0 to 14
            // are built synchronously.
            for (int i = 0; i < GUILD_DEPOT_SIZE; i++)
            {
                PGuildItem go = null;
                if (i < depotItems.Count)
                {
                    go = depotItems[i];
                }
                if (i < GUILD_DEPOT_FACADE)
                {
                    itemCreater.Add<GuildDepotItem>(OnItemCreateComplete, go);
                }
                else
                {
                    itemCreater.AddAsyn<GuildDepotItem>(OnItemCreateComplete, go);
                }
            }

            // Defaults the selection to the first item only when nothing is selected yet.
            if (selectId == 0 && depotItems.Count > 0)
            {
                selectId = depotItems[0].id;
            }
            SetSelectItem();
        }

        private void OnItemCreateComplete(GuildDepotItem item, object data)
        {
            // A null payload leaves an empty slot that is not registered and has no click handler.
            PGuildItem pItem = data as PGuildItem;
            item.SetInfo(pItem);
            if (pItem != null)
            {
                // Item ids must be unique in DepotItems because Dictionary.Add throws on a
                // repeated key.
                itemDic.Add(pItem.id, item);
                item.OnClickHandler = ShowSelectItem;
            }
            // Repositioning after each creation lays out asynchronously created cells as they
            // arrive.
            itemCreater.Reposition();
        }

        private void ShowSelectItem(GuildDepotItem cell)
        {
            selectId = cell.pItem.id;
            SetSelectItem();
        }

        /// <summary>
        /// Fills the right side from the selected item's config row. If the selection is empty or
        /// not yet registered, nothing changes.
        /// </summary>
        private void SetSelectItem()
        {
            if (selectId == 0 || !itemDic.ContainsKey(selectId))
            {
                return;
            }
            PGuildItem pItem = itemDic[selectId].pItem;
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(pItem.goodsId);
            Debug.LogWarning("haha:" + item.color);
            // The item colour is a 1-based index into ColorStrings, so colour 3 uses
            // ColorStrings[2]. The name is wrapped in that NGUI colour tag and closed with [-].
            string nameFormat = ColorUtils.ColorStrings[item.color - 1] + "{0}[-]";
            labName.text = string.Format(nameFormat, item.name);
            labTip.text = item.desc;
            // The localized template receives auctionNum as {0}.
            labNum.text = string.Format("[9c8775]" + LanguageManager.GetWord("GuildDepotView_400") + "[-][5e4641]", pItem.auctionNum);
            labBaseValue.text = item.min_price.ToString();
            inpBidValue.value = pItem.auctionPrice.ToString();
            // An item with a recorded bid locks bidding: the button is disabled and the edit
            // marker hidden. Otherwise both are enabled.
            if (pItem.auctionPrice > 0)
            {
                btnBid.label.text = LanguageManager.GetWord("GuildDepotView_500");
                btnBid.isEnabled = false;
                inpBidValue.gameObject.FindChild("edit").SetActive(false);
            }
            else
            {
                btnBid.label.text = LanguageManager.GetWord("GuildDepotView_600");
                btnBid.isEnabled = true;
                inpBidValue.gameObject.FindChild("edit").SetActive(true);
            }
        }
    }
}
