/*
 * Drives the auction buy screen: a column of type rows with an expandable subtype panel, a filter
 * popup, a price-sort header and a three-page vertical carousel of item cells. Outside search
 * mode, type, subtype, filter, sort and page changes rewrite the cur* query fields and call
 * AuctionControl.GetAuctionInfo through getAuctionInfo. Results come back as AuctionMode
 * dataUpdated codes, and updateInfo writes them into the cells of whichever carousel page is
 * centered. A search result arrives through updateSearch, sets opr to Search and is paged locally,
 * eight items a page. dicList and listTfs are filled in Init and emptied by Clear, so page and
 * cell lookups need Init to have run.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.module.Auction
{
    class SubBuyView : BaseView<SubBuyView>
    {
        #region Fields
        #region UI

        UILabel labelMoney;
        UILabel labelPage;
        UILabel labelScreening;
        UILabel labelBuyLimit;

        UILabel labelScreening1;
        UILabel labelScreening2;

        GameObject goScreeningTips;
        GameObject goScreeningItem;

        GameObject goPrice;
        GameObject goScreening;
        GameObject goNoItem;
        GameObject goBtnBuy;
        GameObject goNotBuy;

        UIGrid gridScreening;
        UIGrid gridSubType;

        /// <summary>
        /// Name of the subtype panel among tfTypes' children, so loops over type rows can skip it.
        /// </summary>
        const string SUBTYPE_NAME = "subType";

        public byte curType;
        byte curTag;
        byte curScreening;
        /// <summary>
        /// Sort order sent to the server; onChangeOrder flips it between 1 and 2.
        /// </summary>
        byte curOrder = 1;
        byte curPage = 1;
        /// <summary>
        /// Highest page, set by setPage; onBtnRight only advances while curPage is below it.
        /// </summary>
        byte sumPage;
        sbyte curSubType = -2;
        
        /// <summary>
        /// Maps each carousel page container to the item cells built under it in Init; the centered
        /// page's list is the one updateInfo, updateAttention and the timer work on.
        /// </summary>
        Dictionary<Transform, List<AuctionItemView>> dicList = new Dictionary<Transform, List<AuctionItemView>>();

        Button btnAttention;
        Button btnBuy;
        AuctionItemView curSelectAuction;
        UISprite arrow;
        /// <summary>
        /// Full search result from updateSearch; updateSearchInfo cuts pages of eight from it while
        /// opr is Search.
        /// </summary>
        List<PAuctionHouse> listSearch;
        Transform tfTypes;
        Transform tfSubTypes;
        /// <summary>
        /// Subtype value sent when no subtype toggle is on; onTypeClick and onSubType reset
        /// curSubType to it.
        /// </summary>
        const sbyte NO_SUBTYPE = 0;
        byte NO_FILTER;
        byte NO_TYPE;
        /// <summary>
        /// True until the first HandleAfterOpenView builds the type and filter rows; Clear sets it
        /// back so the next open rebuilds them.
        /// </summary>
        bool isFirst = true;
        /// <summary>
        /// Set by updateInfo when the shown list is AuctionMode.listAttention; attention and
        /// refresh events then re-request the attention list instead of the normal query.
        /// </summary>
        bool isAttentionGoods;
        /// <summary>
        /// Filters for curType plus a leading "whole" entry, rebuilt by updateScreening; screening
        /// popup items are looked up here by filter id.
        /// </summary>
        List<PAuctionHouseFilter> curListFilter = new List<PAuctionHouseFilter>();
        UICenterOnChild centerChild;
        /// <summary>
        /// The three carousel page containers, found by index in Init; their GameObject names ("0",
        /// "1", "2") are swapped as the carousel scrolls, so code finds pages by name, not list
        /// position.
        /// </summary>
        List<Transform> listTfs = new List<Transform>();
        UIGrid gridItem;

        UISprite itemNameSprite;
        UISprite priceSprite;
        UISprite btnAttentionSprite;

        UILabel itemNameLabel;
        UILabel priceLabel;
        UILabel btnAttentionLabel;
        UILabel itemNameLabel1;
        UILabel itemNameLabel2;
        #endregion

        /// <summary>
        /// Search means the cells show a local slice of listSearch; Normal means they show the last
        /// server query.
        /// </summary>
        public enum Opr
        {
            Search,
            Normal,
        }

        public Opr opr;
        #endregion


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get
            {
                return 182;
            }
        }


        /// <summary>
        /// Looks up widgets, wires the buttons and builds the carousel cells. Each child of the
        /// three page containers becomes an AuctionItemView whose sprites are resized and
        /// repositioned, whose attention icon calls attentionGoods and whose toggle reports to
        /// onAuctionItem.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("search").onClick = delegate (GameObject o)
            {
                Singleton<AuctionSearchView>.Instance.OpenView();
            };

            labelMoney = FindInChild<UILabel>("money");
            labelPage = FindInChild<UILabel>("page/page");
            goScreeningTips = FindChild("screeningTips");
            tfTypes = FindInChild<Transform>("itemKindView");
            tfSubTypes = FindInChild<Transform>("itemKindView/subType");
            tfSubTypes.gameObject.SetActive(false);
            gridSubType = tfSubTypes.GetComponent<UIGrid>();
            gridScreening = FindInChild<UIGrid>("screeningTips/items");

            goPrice = FindChild("price");
            priceSprite = NGUITools.FindChild(goPrice, "sprite1").GetComponent<UISprite>();
            goNoItem = FindChild("noItem");

            arrow = FindInChild<UISprite>("price/Sprite");
            goPrice.GetComponent<UIWidgetContainer>().onClick = onChangeOrder;


            goScreening = FindChild("itemName");
            itemNameSprite = NGUITools.FindChild(goScreening, "sprite").GetComponent<UISprite>();
            itemNameLabel1 = NGUITools.FindChild(goScreening, "sprite/Label").GetComponent<UILabel>();
            itemNameLabel2 = NGUITools.FindChild(goScreening, "bg/Label").GetComponent<UILabel>();

            goScreeningItem = FindChild("screeningTips/items/0");
            labelScreening1 = FindInChild<UILabel>("itemName/sprite/Label");
            labelScreening2 = FindInChild<UILabel>("itemName/bg/Label");

            btnAttention = FindInChild<Button>("btnAttention");
            btnAttentionSprite = btnAttention.FindChild("hightlight").GetComponent<UISprite>();


            goBtnBuy = FindChild("btnBuy");
            goNotBuy = FindChild("notBuy");
            btnAttention.onClick = onAttention;

            btnBuy = FindInChild<Button>("btnBuy");
            btnBuy.onClick = onBuy;

            FindInChild<UIWidgetContainer>("screeningTips/mask").onClick = delegate (GameObject o)
            {
                goScreeningTips.SetActive(false);
            };

            FindInChild<Button>("btnRecharge").onClick = delegate (GameObject o)
            {
                ViewManager.CloseAllView();
                Singleton<MallMainView>.Instance.OpenView();
            };

            labelBuyLimit = FindInChild<UILabel>("buyLimit");
            NGUITools.SetActive(labelBuyLimit, true);

            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(182);
            };

            // The guide entry is read once here and captured by the click handler below, which
            // shows its name.
            SysGuideLimitVo tempVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(285);
            FindInChild<UIWidgetContainer>("btn_Limit").onClick = delegate (GameObject o)
                {
                    RulesView.instance.ShowWindow(tempVo.name, 285);
                };

            gridItem = FindInChild<UIGrid>("itemView/items");
            FindInChild<Button>("page/btnLeft").onClick = onBtnLeft;
            FindInChild<Button>("page/btnRight").onClick = onBtnRight;
            FindInChild<UIWidgetContainer>("itemName").onClick = delegate (GameObject o)
            {
                goScreeningTips.SetActive(true);
                updateScreening();
            };

            centerChild = FindInChild<UICenterOnChild>("itemView/items");
            centerChild.onCenterFinish = onCenterFinish;
            // Three page containers: the middle one shows the current page and the other two sit
            // above and below it for swiping.
            for (int i = 0; i < 3; i++)
            {
                Transform tran = FindChild("itemView/items/" + i).transform;
                listTfs.Add(tran);
                dicList[tran] = new List<AuctionItemView>();
                foreach (Transform _tran in tran)
                {
                    AuctionItemView view = _tran.gameObject.AddMissingComponent<AuctionItemView>();
                    view.initItem();
                    view.toggle = _tran.gameObject.FindInChild<UIToggle>("item");
                    // Lets every cell toggle be off, so updateInfo can clear the selection.
                    view.toggle.optionCanBeNone = true;
                    NGUITools.FindChild(view.gameObject, "item/select").GetComponent<UISprite>().spriteName = "diban07";
                    NGUITools.FindChild(view.gameObject, "item/select").GetComponent<UISprite>().SetDimensions(246, 88);
                    view.gameObject.GetComponent<UISprite>().SetDimensions(246, 88);
                    view.gameObject.GetComponent<UISprite>().spriteName = "diban06";
                    NGUITools.FindChild(view.gameObject, "item/iconMoney").GetComponent<UISprite>().SetDimensions(16, 22);
                    NGUITools.FindChild(view.gameObject, "item/iconMoney").GetComponent<UISprite>().depth = 11;
                    NGUITools.FindChild(view.gameObject, "item/iconMoney").gameObject.transform.localPosition = new Vector3(-34f, -25f, 0);
                    NGUITools.FindChild(view.gameObject, "item/money").gameObject.transform.localPosition = new Vector3(-20f, -27f, 0);
                    NGUITools.FindChild(view.gameObject, "item/iconAttention").gameObject.transform.localPosition = new Vector3(63f, -25f, 0);
                    NGUITools.FindChild(view.gameObject, "item/attentionNum").gameObject.transform.localPosition = new Vector3(90f, -27f, 0);
                    _tran.gameObject.FindInChild<Button>("item/iconAttention").onClick = attentionGoods;
                    EventDelegate.Add(view.toggle.onChange, onAuctionItem);
                    dicList[tran].Add(view);
                }
            }
        }

        /// <summary>
        /// Runs when the carousel settles on a page. Settling on "0" (above) or "2" (below) renames
        /// it to "1", moves the page back or forward and re-lays the neighbours; settling on "1"
        /// only re-lays them.
        /// </summary>
        void onCenterFinish()
        {
            GameObject go = centerChild.centeredObject;
            if (go == null)
            {
                return;
            }
            if (go.name == "0")
            {
                changeName("0");
                onBtnLeft();
            }
            else if (go.name == "2")
            {
                changeName("2");
                onBtnRight();
            }
            // Runs after the rename so the new middle page gets fresh neighbours above and below
            // it.
            resetPos();
        }

        /// <summary>
        /// Finds pages by their current names and places "0" one gridItem.cellHeight above the
        /// middle page and "2" one cellHeight below it, at the same x. For example, a middle at y =
        /// 0 with cellHeight 300 puts top at 300 and bottom at -300.
        /// </summary>
        void resetPos()
        {
            Transform tfMiddle = null;
            Transform tfTop = null;
            Transform tfBottom = null;
            foreach (Transform tf in listTfs)
            {
                if (tf.name == "0")
                {
                    tfTop = tf;
                }
                else if (tf.name == "2")
                {
                    tfBottom = tf;
                }
                else if (tf.name == "1")
                {
                    tfMiddle = tf;
                }
            }
            float x = tfMiddle.localPosition.x;
            float y = tfMiddle.localPosition.y;
            tfTop.localPosition = new Vector3(x, y + gridItem.cellHeight);
            tfBottom.localPosition = new Vector3(x, y - gridItem.cellHeight);
        }

        /// <summary>
        /// Swaps names between the page now named "1" and the centered page. The old middle takes
        /// the centered page's name and the centered page becomes "1", so exactly one page is named
        /// "1" again.
        /// </summary>
        void changeName(string name)
        {
            foreach (Transform tf in listTfs)
            {
                if (tf.gameObject.name == "1")
                {
                    tf.gameObject.name = name;
                    break;
                }
            }
            centerChild.centeredObject.name = "1";
        }

        /// <summary>
        /// The clicked icon sits at item/iconAttention, so its grandparent holds the
        /// AuctionItemView. The heart is flipped at once and a toggle request is sent; the server's
        /// reply comes back as code 7 in DataUpdatedWithParam, which fixes the counts.
        /// </summary>
        void attentionGoods(GameObject go)
        {
            AuctionItemView view = go.transform.parent.parent.GetComponent<AuctionItemView>();
            AuctionMode.AttentionType type;
            if (view.Data.isAttention)
            {
                type = AuctionMode.AttentionType.Cancel;
                NGUITools.FindChild(go, "xin").SetActive(false);
            }
            else
            {
                type = AuctionMode.AttentionType.Attention;
                NGUITools.FindChild(go, "xin").SetActive(true);
            }
            Singleton<AuctionControl>.Instance.Attention(view.Data.id, (byte)type);
        }

        /// <summary>
        /// Highlights the price header. In search mode only the highlight changes and the local
        /// list keeps its order.
        /// </summary>
        void onChangeOrder(GameObject go)
        {
            itemNameSprite.gameObject.SetActive(false);
            btnAttentionSprite.gameObject.SetActive(false);
            priceSprite.gameObject.SetActive(true);
            if (opr == Opr.Search)
            {
                return;
            }
            // Maps 1 to 2 and 2 to 1: -1*1+3 = 2 and -1*2+3 = 1.
            curOrder = (byte)(-1 * curOrder + 3);
            arrow.transform.Rotate(180 * Vector3.forward);
            getAuctionInfo();
        }

        /// <summary>
        /// Ignores the click when no cell is selected or the cell has no data, and refuses prices
        /// above AuctionMode.BuyLimit with a message.
        /// </summary>
        void onBuy(GameObject go)
        {
            if (null == curSelectAuction || null == curSelectAuction.Data)
            {
                return;
            }

            if (curSelectAuction.Data.price > AuctionMode.Instance.BuyLimit)
            {
                MessageManager.Show(LanguageManager.GetWord("SubBuyView_100"));
                return;
            }

            // Stores the goods id on AuctionMode before the request, so the reply handling can
            // read which goods were bought.
            AuctionMode.Instance.buyGoodsId = curSelectAuction.Data.goodsId;

            // Shows the waiting view over btnBuy while the Buy request is pending.
            WaitingView.Instance.DelayOpenView(new Button[] { btnBuy });
            Singleton<AuctionControl>.Instance.Buy(curSelectAuction.Data.id);
        }

        /// <summary>
        /// Highlights the attention header and requests the attention list, which arrives as code 3
        /// in DataUpdated.
        /// </summary>
        void onAttention(GameObject go)
        {
            itemNameSprite.gameObject.SetActive(false);
            btnAttentionSprite.gameObject.SetActive(true);
            priceSprite.gameObject.SetActive(false);
            Singleton<AuctionControl>.Instance.GetAttentionInfo();
        }

        /// <summary>
        /// Each cell toggle fires on both on and off; only the switch to on changes the selection.
        /// The toggle is the cell's "item" child, so its parent holds the AuctionItemView.
        /// </summary>
        void onAuctionItem()
        {
            UIToggle toggle = UIToggle.current;
            if (!toggle.value)
            {
                return;
            }
            GameObject go = toggle.gameObject;
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            setSelectAuctionItem(item);
        }

        void setSelectAuctionItem(AuctionItemView item = null)
        {
            curSelectAuction = item;
        }

        /// <summary>
        /// Reads the subtype from the cell that owns the clicked child and re-queries with it.
        /// </summary>
        void onPosItem(GameObject go)
        {
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            curSubType = (sbyte)item.SubType;
            getAuctionInfo();
        }

        /// <summary>
        /// Every server query goes through here and leaves search mode. curSubType is sent as a
        /// byte cast of the signed field.
        /// </summary>
        void getAuctionInfo()
        {
            opr = Opr.Normal;
            Singleton<AuctionControl>.Instance.GetAuctionInfo(curTag, curType, (byte)curSubType, curScreening, curOrder, curPage);
        }

        #region Updater Functions
        /// <summary>
        /// Hooks role and auction updates; CancelUpdateHandler removes the same three handlers, so
        /// the two must stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Code 7 is the reply to an attention toggle. In attention mode the whole list is
        /// re-requested, since its contents may change; otherwise only the matching cell's count
        /// and flag are patched.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == AuctionMode.Instance && code == 7)
            {
                if (isAttentionGoods)
                {
                    Singleton<AuctionControl>.Instance.GetAttentionInfo();
                }
                else
                {
                    updateAttention(param as AttentionVo);
                }
            }
        }

        /// <summary>
        /// Role fortune changes refresh the money label. Auction codes: 3 shows the attention list,
        /// 0 shows the normal query page, 8 re-requests whichever list is shown, and 12 refreshes
        /// the buy limit label.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)//同理 金钱的代码
                {
                    updateMoney();
                }
            }
            else if (sender == AuctionMode.Instance)
            {
                if (code == 5)
                {

                }
                else if (code == 3)
                {
                    // The attention list is shown as one page.
                    setPage(1, 1);
                    if (!isFirst)
                    {
                        updateInfo(AuctionMode.Instance.listAttention);
                    }
                }
                else if (code == 0)
                {
                    setPage(AuctionMode.Instance.pageCur, AuctionMode.Instance.pageSum);
                    updateInfo(AuctionMode.Instance.listAuction);
                }
                else if (code == 8)
                {
                    if (isAttentionGoods)
                    {
                        Singleton<AuctionControl>.Instance.GetAttentionInfo();
                    }
                    else
                    {
                        getAuctionInfo();
                    }
                }
                else if (code == 12)
                {
                    updateBuyLimit();
                }
            }
        }

        /// <summary>
        /// Stores the page range, writes the "cur/sum" label and hides the neighbour pages that
        /// have nothing to swipe to. For cur = 1 and sum = 3, page "0" is hidden and page "2"
        /// shown; for cur = 3 and sum = 3 it is the reverse.
        /// </summary>
        void setPage(byte cur, byte sum)
        {
            curPage = cur;
            sumPage = sum;
            labelPage.text = cur + "/" + sum;
            foreach (Transform tf in listTfs)
            {
                if (tf.name == "0")
                {
                    tf.gameObject.SetActive(curPage != 1);
                }
                else if (tf.name == "2")
                {
                    tf.gameObject.SetActive(curPage < sumPage);
                }
            }
        }

        /// <summary>
        /// Shows a search result: selects the matching type row and its subtypes, sets the filter
        /// label and subtype toggle, then switches to local paging. Type rows are found by parsing
        /// child names as listTypeInfo indices, starting at child 1 and skipping the subtype panel.
        /// </summary>
        public void updateSearch(SearchVo vo)
        {
            int typeChildrenCount = tfTypes.childCount;
            for (int i = 1; i < typeChildrenCount; i++)
            {
                GameObject typesObj = tfTypes.GetChild(i).gameObject;
                if (typesObj.name == SUBTYPE_NAME)
                {
                    continue;
                }
                byte index = byte.Parse(typesObj.name);
                PAuctionHouseType type = AuctionMode.Instance.listTypeInfo[index];
                if (type.type == vo.type)
                {
                    typesObj.GetComponent<UIToggle>().value = true;
                    curSubType = 0;
                    curType = type.type;
                    updateSubType(type.subtypes);
                    goPrice.SetActive(true);
                    goScreening.SetActive(true);
                    break;
                }
            }

            List<PAuctionHouseFilter> listFilter = AuctionMode.Instance.listScreeningInfo;
            // Does not break on a match, so if several filters share the id the last one's name
            // wins.
            for (int i = 0; i < listFilter.Count; i++)
            {
                PAuctionHouseFilter filter = listFilter[i];
                if (filter.filter == vo.filter)
                {
                    setScreeningData(vo.filter, filter.name);
                }
            }

            typeChildrenCount = tfSubTypes.childCount;
            for (int i = 0; i < typeChildrenCount; i++)
            {
                GameObject go = tfSubTypes.GetChild(i).gameObject;
                byte subType = byte.Parse(go.name);
                if (subType == vo.subType)
                {
                    go.GetComponent<UIToggle>().value = true;
                    break;
                }
            }

            opr = Opr.Search;
            // Eight cells per page, so 19 items give ceil(19 / 8.0) = 3 pages; an empty result
            // gives 0 pages.
            setPage(1, (byte)Math.Ceiling(vo.items.Count / 8.0));
            listSearch = vo.items;
            updateSearchInfo();
        }

        void updateMoney()
        {
            labelMoney.text = MeVo.instance.diamond + "";
        }

        /// <summary>
        /// Patches the centered page only: a reply with type 1 adds one to the matching cell's
        /// count and marks it, and any other type subtracts one and unmarks it. Cells on other
        /// pages are left as they are.
        /// </summary>
        void updateAttention(AttentionVo vo)
        {
            List<AuctionItemView> list = dicList[centerChild.centeredObject.transform];
            for (int i = 0; i < list.Count; i++)
            {
                var view = list[i];
                if (view.Data.id == vo.itemId)
                {
                    if (vo.type == 1)
                    {
                        view.Data.attentionNum++;
                        view.Data.isAttention = true;
                    }
                    else
                    {
                        view.Data.attentionNum--;
                        view.Data.isAttention = false;
                    }
                    view.AttentionChange();
                    break;
                }
            }
        }


        /// <summary>
        /// Stores which type row to preselect before opening; it is used as a 1-based row index on
        /// the first open.
        /// </summary>
        public void OpenView(byte curType = 1)
        {
            this.curType = curType;
            base.OpenView();
        }

        /// <summary>
        /// Search mode returns early so the search result already shown is not replaced. The first
        /// open builds the type and filter rows and shows either the held attention list or the
        /// held normal list for row curType, without a new request; later opens re-request the
        /// current query or the attention list.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (opr == Opr.Search)
            {
                return;
            }
            curPage = 1;
            updateMoney();
            updateBuyLimit();
            if (isFirst)
            {
                updateScreeningInfo();
                isFirst = false;
                if (AuctionMode.Instance.listAttention.Count > 0)
                {
                    updateInfo(AuctionMode.Instance.listAttention);
                    tfSubTypes.gameObject.SetActive(false);
                }
                else
                {
                    // Type row i of listTypeInfo sits at tfTypes child i + 1, so curType as a
                    // 1-based index picks both the child and list entry curType - 1.
                    GameObject go = tfTypes.GetChild(curType).gameObject;
                    go.GetComponent<UIToggle>().value = true;
                    PAuctionHouseType type = AuctionMode.Instance.listTypeInfo[curType - 1];
                    curSubType = 0;
                    // From here curType holds the server type value, no longer the row index.
                    curType = type.type;
                    updateSubType(type.subtypes);
                    goPrice.SetActive(true);
                    goScreening.SetActive(true);

                    setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_500"));
                    updateInfo(AuctionMode.Instance.listAuction);
                    curPage = AuctionMode.Instance.pageCur;
                    sumPage = AuctionMode.Instance.pageSum;
                    labelPage.text = curPage + "/" + sumPage;
                }
            }
            else if (isAttentionGoods)
            {
                Singleton<AuctionControl>.Instance.GetAttentionInfo();
            }
            else
            {
                getAuctionInfo();
            }
            // Starts the repeating one-second cell refresh; HandleBeforeCloseView cancels it by
            // method name, so the method must keep its name.
            vp_Timer.In(1f, subBuyTimeChange, 1000000000, null);
        }

        void updateBuyLimit()
        {
            // The label uses NGUI colour tags: a colour code in brackets starts a colour and [-]
            // ends it.
            labelBuyLimit.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("SubBuyView_800")) + string.Format("[5e4641]{0}[-]", AuctionMode.Instance.BuyLimit);
        }

        /// <summary>
        /// Also leaves search mode, so the next open does a normal refresh instead of returning
        /// early.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("subBuyTimeChange");
            opr = Opr.Normal;
        }

        /// <summary>
        /// 每秒修改一次
        /// </summary>
        void subBuyTimeChange()
        {
            // Only the centered page's cells are refreshed; the neighbour pages are not.
            List<AuctionItemView> list = dicList[centerChild.centeredObject.transform];
            foreach (AuctionItemView view in list)
            {
                view.UpdateLeftTime();
            }
        }

        #endregion

        /// <summary>
        /// Turns off every type row toggle, points each arrow back to -90 degrees and hides all
        /// subtype entries by calling updateSubType with no list.
        /// </summary>
        void resetTypeState()
        {
            int _count = tfTypes.childCount;
            for (int i = 0; i < _count; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME)
                {
                    continue;
                }
                UIToggle toggle = go.GetComponent<UIToggle>();
                toggle.value = false;
                NGUITools.FindChild(toggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
            updateSubType();
        }

        /// <summary>
        /// Writes the list into the centered page's cells in order, showing one cell per item and
        /// hiding the rest; items beyond the page's cell count are not shown. The list is compared
        /// by reference, so only AuctionMode.listAttention itself switches to attention mode and
        /// collapses the type rows.
        /// </summary>
        void updateInfo(List<PAuctionHouse> list)
        {
            List<AuctionItemView> _list = dicList[centerChild.centeredObject.transform];
            if (list == AuctionMode.Instance.listAttention)
            {
                isAttentionGoods = true;
                resetTypeState();
            }
            else
            {
                isAttentionGoods = false;
            }
            int count = list.Count;
            if (count == 0)
            {
                goNoItem.SetActive(true);
            }
            else
            {
                goNoItem.SetActive(false);
            }
            for (int i = 0; i < _list.Count; i++)
            {
                if (count > i)
                {
                    _list[i].Data = list[i];
                    _list[i].gameObject.SetActive(true);
                    // Clears each reused cell's toggle, and the selection is cleared below, so no
                    // stale item can be bought.
                    _list[i].toggle.value = false;
                }
                else
                {
                    _list[i].gameObject.SetActive(false);
                }
            }
            setSelectAuctionItem();
        }

        void updateScreeningInfo()
        {
            updateType();
            updateScreening();
        }

        /// <summary>
        /// Makes tfTypes hold one row per listTypeInfo entry. Child 1 is the clone template,
        /// missing rows are cloned and surplus rows hidden; for 5 types and 7 type children, t = 2
        /// and two rows are hidden.
        /// </summary>
        void updateType()
        {
            List<PAuctionHouseType> _list = AuctionMode.Instance.listTypeInfo;
            int count = _list.Count;
            int childCount = tfTypes.childCount - 1;
            int t = childCount - count;
            GameObject go = tfTypes.GetChild(1).gameObject;
            for (; t < 0; t++)
            {
                NGUITools.AddChild(tfTypes.gameObject, go);
            }

            for (; t > 0; t--)
            {
                // t counts down from the surplus, so it deactivates children count + t down to count + 1.
                tfTypes.GetChild(count + t).gameObject.SetActive(false);
            }

            for (int i = 0; i < count; i++)
            {
                setTypeInfo(tfTypes.GetChild(i + 1), i);
            }
            resetTypePos();
        }

        /// <summary>
        /// Lays rows top to bottom, 64 units each, starting at y = 0, and hides nothing. When the
        /// row at loop counter i matches curType and its toggle is on, the next iteration places
        /// the subtype panel instead. The panel's height is two entries per 64-unit line, so 5
        /// active subtypes take ceil(5/2) * 64 = 192. plus = -1 then shifts the child index back by
        /// the iteration the panel used, and childrenCount has one extra iteration for it.
        /// </summary>
        void resetTypePos()
        {
            int childrenCount = tfTypes.childCount + 1;
            float y = 0;
            float cellHeight = 0;
            bool isSubType = false;
            sbyte plus = 0;

            for (int i = 0; i < childrenCount; i++)
            {
                Transform tran = null;
                if (isSubType)
                {
                    tran = tfSubTypes;
                    cellHeight = (float)(Math.Ceiling(getSubTypeActiveNum() / 2f)) * 64;
                    plus = -1;
                    isSubType = false;
                }
                else
                {
                    sbyte index = (sbyte)(i + plus);
                    if (index >= childrenCount - 1)
                    {
                        continue;
                    }
                    GameObject go = tfTypes.GetChild(index).gameObject;
                    if (!go.activeSelf || go.name == SUBTYPE_NAME)
                    {
                        continue;
                    }

                    tran = go.transform;
                    cellHeight = 64;
                    UIToggle principal = go.GetComponent<UIToggle>();
                    if (curType == i && principal != null && principal.value)
                    {
                        isSubType = principal != null && principal.value;
                    }
                }


                tran.localPosition = Vector3.up * y;
                y -= cellHeight;
            }
            tfTypes.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Counts active subtype entries only, since updateSubType hides unused ones instead of
        /// destroying them.
        /// </summary>
        byte getSubTypeActiveNum()
        {
            byte activeNum = 0;
            for (int i = 0; i < tfSubTypes.childCount; i++)
            {
                if (tfSubTypes.GetChild(i).gameObject.activeSelf)
                {
                    activeNum++;
                }
            }
            return activeNum;

        }

        /// <summary>
        /// Names the row by its list index, not its type value; onTypeClick and updateSearch parse
        /// this name back into a listTypeInfo index.
        /// </summary>
        void setTypeInfo(Transform transform, int index)
        {
            GameObject go = transform.gameObject;
            go.name = index.ToString();
            go.GetComponent<Button>().onClick = onTypeClick;
            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.optionCanBeNone = true;
            toggle.onStateChange = onTypeChange;
            NGUITools.FindInChild<UILabel>(go, "Sprite/Label").text = AuctionMode.Instance.listTypeInfo[index].name;
            NGUITools.FindInChild<UILabel>(go, "select/Label").text = AuctionMode.Instance.listTypeInfo[index].name;


        }

        /// <summary>
        /// Points the row's arrow to 90 degrees when the toggle is on and -90 when it is off.
        /// </summary>
        void onTypeChange(bool state)
        {
            UIToggle curToggle = UIToggle.current;
            if (curToggle.value)
            {
                NGUITools.FindChild(curToggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            }
            else
            {
                NGUITools.FindChild(curToggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
        }

        /// <summary>
        /// Runs after NGUI has flipped the toggle. Turning a row on selects its type and resets
        /// subtype and filter; turning it off clears the type and collapses all rows. Either way
        /// page 1 is queried again.
        /// </summary>
        void onTypeClick(GameObject go)
        {
            curPage = 1;
            if (go.GetComponent<UIToggle>().value)
            {
                int index = int.Parse(go.name);
                PAuctionHouseType type = AuctionMode.Instance.listTypeInfo[index];
                curSubType = NO_SUBTYPE;
                curType = type.type;
                updateSubType(type.subtypes);
                goPrice.SetActive(true);
                goScreening.SetActive(true);
                setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_600"));
            }
            else
            {
                curType = NO_TYPE;
                resetTypeState();
            }
            getAuctionInfo();
        }

        /// <summary>
        /// Queries tag 1, sort 1 and page 1 for the type at the 1-based index typeInde, with no
        /// subtype and no filter.
        /// </summary>
        public void GetDefaultInfo(int typeInde)
        {
            Singleton<AuctionControl>.Instance.GetAuctionInfo(1, AuctionMode.Instance.listTypeInfo[typeInde-1].type, (byte)NO_SUBTYPE, NO_FILTER, 1, 1);
        }

        /// <summary>
        /// Shows the subtype panel and fits its children to the list, using child 0 as the clone
        /// template. For 3 subtypes and 5 children, children 3 and 4 are hidden; for 6 subtypes and
        /// 4 children, two clones are added. A null list hides every child but leaves the panel
        /// active.
        /// </summary>
        void updateSubType(List<PAuctionHouseSubtype> list = null)
        {
            tfSubTypes.gameObject.SetActive(true);
            int _count = list == null ? 0 : list.Count;
            int childCount = tfSubTypes.childCount;
            //一样
            int maxCount = _count > childCount ? _count : childCount;
            GameObject clone = tfSubTypes.GetChild(0).gameObject;
            //跟新子类型或者不用
            for (int i = 0; i < maxCount; i++)
            {
                if (i + 1 > _count)
                {

                    tfSubTypes.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    GameObject go = NGUITools.AddChild(tfSubTypes.gameObject, clone);
                    setSubTypeInfo(go, list[i]);
                }
                else
                {
                    setSubTypeInfo(tfSubTypes.GetChild(i).gameObject, list[i]);
                }
            }
            gridSubType.Reposition();
            resetTypePos();

        }

        /// <summary>
        /// Names the entry by its subtype value so onSubType and updateSearch can parse it back,
        /// and clears its toggle so a new type starts with no subtype picked.
        /// </summary>
        void setSubTypeInfo(GameObject go, PAuctionHouseSubtype vo)
        {
            go.SetActive(true);
            go.name = vo.subtype + "";
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "select/name").text = vo.name;
            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.optionCanBeNone = true;
            toggle.value = false;
            go.GetComponent<Button>().onClick = onSubType;

        }

        /// <summary>
        /// Runs after NGUI has flipped the toggle: on selects this subtype, off goes back to
        /// NO_SUBTYPE. The query restarts at page 1.
        /// </summary>
        void onSubType(GameObject go)
        {
            curPage = 1;
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle.value)
            {
                curSubType = sbyte.Parse(toggle.gameObject.name);
            }
            else
            {
                curSubType = NO_SUBTYPE;
            }
            getAuctionInfo();

        }

        /// <summary>
        /// Highlights the filter header and rebuilds the popup for curType with a leading "whole"
        /// entry. Children of gridScreening are reused, hidden or cloned from goScreeningItem like
        /// the subtype panel.
        /// </summary>
        void updateScreening()
        {
            itemNameSprite.gameObject.SetActive(true);
            btnAttentionSprite.gameObject.SetActive(false);
            priceSprite.gameObject.SetActive(false);

            List<PAuctionHouseFilter> list = AuctionMode.Instance.listScreeningInfo;
            curListFilter.Clear();
            foreach (PAuctionHouseFilter vo in list)
            {
                if (vo.type == curType)
                {
                    curListFilter.Add(vo);
                }
            }
            PAuctionHouseFilter whole = new PAuctionHouseFilter();
            whole.name = LanguageManager.GetWord("SubBuyView_700");
            whole.filter = NO_FILTER;
            whole.type = curType;
            curListFilter.Insert(0, whole);

            int count = curListFilter.Count;
            int childCount = gridScreening.transform.childCount;
            int maxCount = Math.Max(count, childCount);
            GameObject clone = gridScreening.gameObject;

            for (int i = 0; i < maxCount; i++)
            {
                if (i + 1 > count)
                {
                    NGUITools.GetChildren(clone)[i].SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    setScreeningInfo((NGUITools.AddChild(clone, goScreeningItem)), curListFilter[i]);
                }
                else
                {
                    setScreeningInfo(NGUITools.GetChildren(clone)[i], curListFilter[i]);
                }
            }

            gridScreening.Reposition();
            // When the popup is not open (as on first open), the current filter is reset to the
            // "whole" entry; opening the popup keeps the current choice.
            if (!goScreeningTips.activeInHierarchy)
            {
                for (int i = 0; i < count; i++)
                {
                    PAuctionHouseFilter vo = curListFilter[i];
                    if (vo.filter == NO_FILTER)
                    {
                        setScreeningData(vo.filter, vo.name);
                        break;
                    }
                }
            }

        }

        void setScreeningInfo(GameObject go, PAuctionHouseFilter vo)
        {
            go.SetActive(true);
            go.GetComponent<UIWidgetContainer>().onClick = onClickScreeningItem;
            // The child name is the filter id; onClickScreeningItem parses it back as a byte.
            go.name = vo.filter + "";
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;

        }

        /// <summary>
        /// A null filter, when no entry in curListFilter matches, leaves the filter and list
        /// unchanged.
        /// </summary>
        void setScreening(PAuctionHouseFilter vo)
        {
            if (vo == null)
            {
                return;
            }

            setScreeningData(vo.filter, vo.name);
            getAuctionInfo();
        }

        /// <summary>
        /// Sets the filter sent with the next query and writes its name into both header labels.
        /// </summary>
        void setScreeningData(byte screening, string name)
        {
            curScreening = screening;
            labelScreening1.text = name;
            labelScreening2.text = name;
        }

        void onClickScreeningItem(GameObject go)
        {
            goScreeningTips.SetActive(false);

            curPage = 1;
            byte index = byte.Parse(go.name);
            PAuctionHouseFilter filter = null;
            foreach (PAuctionHouseFilter vo in curListFilter)
            {
                if (vo.filter == index)
                {
                    filter = vo;
                    break;
                }
            }
            setScreening(filter);
        }

        /// <summary>
        /// Does nothing on page 1. In search mode it takes the previous slice of listSearch;
        /// otherwise it asks the server for that page.
        /// </summary>
        void onBtnLeft(GameObject go = null)
        {
            if (curPage > 1)
            {
                curPage--;

                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
        }

        /// <summary>
        /// Takes up to eight items for curPage. With 19 items and curPage 3, start = 16 and end =
        /// 16 + min(8, 3) = 19.
        /// </summary>
        void updateSearchInfo()
        {
            int start = (curPage - 1) * 8;
            int end = start + Math.Min(8, listSearch.Count - start);
            List<PAuctionHouse> list = new List<PAuctionHouse>();
            for (int i = start; i < end; i++)
            {
                list.Add(listSearch[i]);
            }
            updateInfo(list);
        }

        /// <summary>
        /// Does nothing on the last page. In search mode it takes the next slice of listSearch;
        /// otherwise it asks the server for that page.
        /// </summary>
        void onBtnRight(GameObject go = null)
        {
            if (curPage < sumPage)
            {
                curPage++;
                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
        }

        /// <summary>
        /// Switching to a different tag leaves search mode. The Buy tag shows the buy button and
        /// any other tag shows the notBuy widget instead.
        /// </summary>
        internal void SetTag(AuctionMode.Tag tag)
        {
            if (curTag != (byte)tag)
            {
                opr = Opr.Normal;
            }
            if (tag == AuctionMode.Tag.Buy)
            {
                goBtnBuy.SetActive(true);
                goNotBuy.SetActive(false);
            }
            else
            {
                goBtnBuy.SetActive(false);
                goNotBuy.SetActive(true);
            }
            curTag = (byte)tag;
        }

        /// <summary>
        /// Empties the page and cell maps that Init fills, and marks the next open as the first so
        /// the type and filter rows are built again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            isFirst = true;
            dicList.Clear();
            listTfs.Clear();
        }
    }
}
