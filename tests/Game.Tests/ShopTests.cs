/*
 * Drives the shop, mall, recharge, gift, group-buy and auction screens from end to end. Each test
 * opens a screen the way the game does, feeds it server replies written field by field into a
 * MemoryStream, reads the widgets that result, clicks them, and compares the request frames
 * captured by a shared SentFrames socket byte for byte. The constructor installs that socket as
 * the game's network and Dispose puts the fixture's socket back. The singleton models and views
 * live on across the tests of the collection, so each test closes what it opens and restores flags
 * such as PaymentOpened, OpenNum1 and mapId.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.FastBuy;
using Com.Game.Module.RechangeAdd;
using Assets.Scripts.com.game.module.Groupon;
using Assets.Scripts.com.game.module.Shop;
using Assets.Scripts.com.game.module.Tips;
using com.game.data;
using com.game.manager;
using com.game.module.login;
using com.game;
using com.game.module.Mall;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.HundredGift;
using Com.Game.Module.HundredGift;
using Com.Game.Module.MysteryShop;
using Assets.Scripts.com.game.consts;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// Shops, payments and gifts: the grocer's shop, the mall, recharge through the
    /// billing stand-in (which answers unpaid) and the first-pay gift, each opened as the player
    /// opens it, a reply frame in and the view's widgets, a click and the request frame out; the
    /// auction house's buy page (a page of the first kind's goods, a buy); the rules the mall rests on (an
    /// error reply changes nothing, limited goods count down, a page held is not asked for again).
    /// </summary>
    [Collection("Game")]
    public class ShopTests : System.IDisposable
    {
        /// <summary>
        /// Every instance of this class shares this one socket. Its frames list holds each outgoing
        /// request as a byte array whose first two bytes are the module and command, the same pair
        /// that Receive gets as module * 256 + command.
        /// </summary>
        private static readonly SentFrames socket = new SentFrames();
        private readonly GameFixture fixture;

        /// <summary>
        /// xUnit builds a new instance for every test and passes in the fixture shared by the
        /// "Game" collection, so this runs before each test. After it runs, socket.frames[0] is
        /// that test's first request.
        /// </summary>
        public ShopTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // Main's controls registered their handlers at start; the requests go to this socket.
            socket.frames.Clear();
            AppNet.gameNet = socket;
        }

        /// <summary>
        /// Runs after each test, including a failed one, so later tests send through the fixture's
        /// own socket again instead of into the capture list.
        /// </summary>
        public void Dispose()
        {
            AppNet.gameNet = fixture.Socket;
        }

        /// <summary>
        /// Returns the label text of the top layer's "Message" object only while that object exists
        /// and is active, and null otherwise, so a test can compare it with a LanguageManager word.
        /// </summary>
        private static string ShownMessage()
        {
            Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
            return message != null && message.gameObject.activeSelf ? message.GetComponent<UILabel>().text : null;
        }

        /// <summary>
        /// Runs the given writes on a new stream and returns it, so a reply body can be written
        /// inline where it is passed to Receive.
        /// </summary>
        private static MemoryStream Body(System.Action<MemoryStream> fields)
        {
            MemoryStream ms = new MemoryStream();
            fields(ms);
            return ms;
        }

        /// <summary>
        /// Writes one mall goods record in the exact field order the page reply is read in. One
        /// write too many or too few shifts every later field and every later record. The name
        /// "goods" + id is what the mall row's name label shows.
        /// </summary>
        private static void WriteGoods(MemoryStream s, uint id, uint goodsId, uint price, uint count, uint sum, byte subType = 1)
        {
            s.writeUInt(id); s.writeString("goods" + id); s.writeString("");
            s.writeUShort(1); s.writeUInt(goodsId); s.writeUInt(1); s.writeUByte(0);
            // The price is written twice, followed by count and sum, the goods' remaining and
            // total buy limit. Goods 2 is written as 3 of 3, which is why its buy window shows 1/3
            // and why a done buy leaves 2.
            s.writeUByte(1); s.writeUInt(price); s.writeUInt(price); s.writeUInt(count); s.writeUInt(sum);
            // subType places the goods under one of the kind tabs that the page lists first. With
            // the kinds in MallPage, 1 is "Hot" and 2 is "New", so goods 3, written with subType
            // 2, appears only after kind 2 is clicked.
            s.writeUByte(0); s.writeUInt(0); s.writeUByte(0); s.writeUByte(subType); s.writeUShort(1); s.writeUByte(0);
            s.writeUInt(0); s.writeUInt(0); s.writeUInt(0);
        }

        /// <summary>
        /// Builds a whole mall page reply: the page number, two kinds, then three goods. Goods 1 is
        /// unlimited under Hot, goods 2 is limited to 3 under Hot at price 50, and goods 3 is
        /// unlimited under New. Several tests assert on exactly these values.
        /// </summary>
        private static MemoryStream MallPage(byte page)
        {
            MemoryStream s = new MemoryStream();
            s.writeUByte(page);
            s.writeUShort(2); s.writeUByte(1); s.writeString("Hot"); s.writeUByte(2); s.writeString("New");
            s.writeUShort(3);
            WriteGoods(s, 1, 100001, 10, 0, 0);
            WriteGoods(s, 2, 100002, 50, 3, 3);
            WriteGoods(s, 3, 100003, 20, 0, 0, 2);
            return s;
        }

        [Fact]
        public void TheGrocersListShowsInItsShopAndABuyFromTheQuickBuyWindowGoesOutAs5_19()
        {
            // Guide id 155 opens the grocer's shop, which at once asks for a shop list with 5_18.
            // The third byte is the list asked for: it is 1 here, and 2 when OpenNum1 is set, as
            // the next test shows.
            UIGuideConst.openByUIGuideID(155);
            Assert.Equal(new byte[] { 5, 18, 1 }, socket.frames[0]);
            // The reply names list 1 again and gives two rows: goods 100001 at price 10 and goods
            // 100003 at price 50.
            Receive(5 * 256 + 18, Body(ms =>
            {
                ms.writeUByte(1); ms.writeUShort(2);
                ms.writeUShort(1); ms.writeUInt(100001); ms.writeUByte(3); ms.writeUInt(10);
                ms.writeUShort(2); ms.writeUInt(100003); ms.writeUByte(3); ms.writeUInt(50);
            }));
            // Grid children are named by their zero-based position, so grid/1 is the second row,
            // goods 100003, shown as "Exp Pill" at price 50.
            Transform row = Singleton<ShopView>.Instance.gameObject.transform.Find("duihuan/StoreView/mainView/right/goodsListContainer/grid/1");
            Assert.Contains("Exp Pill", row.Find("mz").GetComponent<UILabel>().text);
            Assert.Equal("50", row.Find("price").GetComponent<UILabel>().text);
            // its two tabs are one group: each click turns the other off
            Transform tabs = Singleton<ShopView>.Instance.gameObject.transform.Find("function/grid");
            Player.Run(1);
            Player.Click(tabs.Find("menu_medcine").gameObject);
            Assert.False(tabs.Find("menu_equip").GetComponent<UIToggle>().value);
            Player.Click(tabs.Find("menu_equip").gameObject);
            Assert.False(tabs.Find("menu_medcine").GetComponent<UIToggle>().value);

            // Clicking a row opens the quick-buy window priced from that row.
            Player.Click(row.gameObject);
            Transform window = Singleton<FastBuyView>.Instance.gameObject.transform.Find("window");
            Assert.Equal("50", window.Find("price/value").GetComponent<UILabel>().text);
            Player.Click(window.Find("num/btn_a").gameObject);
            Player.Click(window.Find("btn_buy").gameObject);
            // Index 1 is used because index 0 is still the 5_18 list request sent on opening. The
            // frame is compared whole, so it fixes both the row and the quantity that the window
            // held when btn_buy was pressed.
            Assert.Equal(new byte[] { 5, 19, 0, 2, 0, 1, 0x86, 0xA3, 0, 1 }, socket.frames[1]);

            // A refused buy (code 3) marks no row as bought; a done one marks its row.
            Receive(5 * 256 + 19, Body(ms => { ms.writeUShort(3); ms.writeUShort(2); }));
            // Both replies name the list's row index 2, and only the status code differs. On the
            // done reply, ShopBuyIndex records that row's position in the list, which is 1.
            Assert.Equal(0, Singleton<ShopMode>.Instance.ShopBuyIndex);
            Receive(5 * 256 + 19, Body(ms => { ms.writeUShort(0); ms.writeUShort(2); }));
            Assert.Equal(1, Singleton<ShopMode>.Instance.ShopBuyIndex);
            // The view is a singleton shared with later tests, so it is closed here.
            Singleton<ShopView>.Instance.CloseView();
        }

        [Fact]
        public void TheMedicineShopsQuickBuyWindowBuysItsNinetyNineByItselfAfterFifteenSeconds()
        {
            // OpenNum1 = 1 makes the shop ask for list 2, the medicine list, as the 5_18 frame's
            // third byte shows. It is put back to 0 at the end because the view persists between
            // tests.
            Singleton<ShopView>.Instance.OpenNum1 = 1;
            UIGuideConst.openByUIGuideID(155);
            Assert.Equal(new byte[] { 5, 18, 2 }, socket.frames[0]);
            Receive(5 * 256 + 18, Body(ms =>
            {
                ms.writeUByte(2); ms.writeUShort(1);
                ms.writeUShort(1); ms.writeUInt(100001); ms.writeUByte(3); ms.writeUInt(10);
            }));
            // The reply has a single row, so it is grid/0.
            Player.Click(Singleton<ShopView>.Instance.gameObject.transform.Find("duihuan/StoreView/mainView/right/goodsListContainer/grid/0").gameObject);
            // The medicine window starts at its maximum of 99 out of 99.
            Assert.Equal("99/99", Singleton<FastBuyView>.Instance.gameObject.transform.Find("window/num/input").GetComponent<UILabel>().text);
            // Runs long enough for the window's timer to fire. No click is made before the 5_19
            // frame is checked, so the window sent this buy by itself.
            Player.Run(460);
            Assert.Equal(new byte[] { 5, 19, 0, 1, 0, 1, 0x86, 0xA1, 0, 99 }, socket.frames[1]);
            Singleton<ShopView>.Instance.OpenNum1 = 0;
            Singleton<ShopView>.Instance.CloseView();
        }

        [Fact]
        public void AMallPageShowsInTheMallAndABuyFromItsWindowGoesOutAs15_1()
        {
            // Opening on the item page only sends the 15_2 request for page 1 after one frame has
            // run, so the frame is checked after Player.Run.
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item);
            Player.Run(1);
            Assert.Equal(new byte[] { 15, 2, 1 }, socket.frames[0]);
            Receive(15 * 256 + 2, MallPage(1));

            Transform mall = Singleton<MallShopView>.Instance.gameObject.transform.Find("mall");
            Assert.Equal("Hot", mall.Find("tab/scrollview/Grid/1/label").GetComponent<UILabel>().text);
            // Mall rows are named page:goods id, so 1:2 is goods 2 of page 1, the limited one
            // priced at 50.
            Transform row = mall.Find("scrollView/grid/1:2");
            Assert.Equal("goods2", row.Find("name").GetComponent<UILabel>().text);
            Assert.Equal("50", row.Find("price/old_price").GetComponent<UILabel>().text);

            // Cleared so that the buy request becomes frames[0].
            socket.frames.Clear();
            Player.Click(row.gameObject);
            Assert.True(mall.Find("buyMall").gameObject.activeSelf);
            // The window starts at 1 of the 3 that goods 2's limit still allows.
            Assert.Equal("1/3", mall.Find("buyMall/window/num/input").GetComponent<UILabel>().text);
            Player.Click(mall.Find("buyMall/window/btn_buy").gameObject);
            Assert.Equal(new byte[] { 15, 1, 1, 0, 0, 0, 2, 0, 0, 0, 1 }, socket.frames[0]);

            // the mall's tabs are one group: the exchange tab turns the goods tab off and shows the exchange in the goods' place, and the goods tab asks its page again
            Transform tabs = Singleton<MallShopView>.Instance.gameObject.transform.Find("bg/function/grid");
            Transform exchange = Singleton<MallShopView>.Instance.gameObject.transform.Find("duihuan");
            Player.Click(tabs.Find("3btn_menu_duihuan").gameObject);
            Assert.False(tabs.Find("0btn_menu_item").GetComponent<UIToggle>().value);
            Assert.True(exchange.gameObject.activeSelf);
            Assert.False(mall.gameObject.activeSelf);
            // Cleared so that the page request sent by the goods tab is frames[0].
            socket.frames.Clear();
            Player.Click(tabs.Find("0btn_menu_item").gameObject);
            Assert.False(tabs.Find("3btn_menu_duihuan").GetComponent<UIToggle>().value);
            Assert.False(exchange.gameObject.activeSelf);
            // Coming back to the goods tab sends 15_2 for page 1 again, even though that page was
            // already received.
            Assert.Equal(new byte[] { 15, 2, 1 }, socket.frames[0]);
            Receive(15 * 256 + 2, MallPage(1));
            Assert.True(mall.gameObject.activeSelf);

            // the goods' kinds are one group: each kind turns the other off and lists its own goods
            Transform kinds = mall.Find("tab/scrollview/Grid");
            Player.Run(1);
            // Kind 2 lists only the goods whose subType is 2, which here is goods 3.
            Player.Click(kinds.Find("2").gameObject);
            Assert.False(kinds.Find("1").GetComponent<UIToggle>().value);
            Assert.Equal("goods3", Text(mall, "scrollView/grid/1:3/name"));
            Player.Click(kinds.Find("1").gameObject);
            Assert.False(kinds.Find("2").GetComponent<UIToggle>().value);
            Assert.Equal("goods2", Text(mall, "scrollView/grid/1:2/name"));
            // Clicking the kind that is already on leaves it on, so one kind of the group stays
            // selected at all times.
            Player.Click(kinds.Find("1").gameObject);
            Assert.True(kinds.Find("1").GetComponent<UIToggle>().value);
            Singleton<MallShopView>.Instance.CloseView();
        }

        [Fact]
        public void ARechargeRowPaysThroughTheBillingSDKWhichAnswersUnpaid()
        {
            // Payment must be open for the click to create an order. With it closed, the click
            // only shows the PayView_3000 message, as the second half of this test shows.
            Singleton<LoginMode>.Instance.PaymentOpened = true;
            Singleton<MallMainView>.Instance.OpenView();
            Transform pay = Singleton<MallMainView>.Instance.gameObject.transform.Find("pay/grid");
            Assert.Equal("300 diamonds", pay.Find("2/name").GetComponent<UILabel>().text);
            Assert.Equal("30", pay.Find("2/money").GetComponent<UILabel>().text);

            // Orders are counted before the click because earlier tests may already have made
            // orders. The new order is the one at index orders.
            int orders = SDKManager.Orders().Count;
            Player.Click(pay.Find("2").gameObject);
            Assert.Equal(orders + 1, SDKManager.Orders().Count);
            // The billing SDK answers that the new order is unpaid, and the screen shows the
            // PayView_2300 message.
            Assert.False(SDKManager.IsPaid(SDKManager.Orders()[orders]));
            Assert.Equal(LanguageManager.GetWord("PayView_2300"), ShownMessage());
            // Nothing goes to the game server: the diamonds come with its 45_32 once paid.
            Assert.Empty(socket.frames);

            // With payment closed by the server no order is made.
            Singleton<LoginMode>.Instance.PaymentOpened = false;
            // With payment closed, clicking another row leaves the order count at orders + 1 and
            // shows a different message.
            Player.Click(pay.Find("1").gameObject);
            Assert.Equal(orders + 1, SDKManager.Orders().Count);
            Assert.Equal(LanguageManager.GetWord("PayView_3000"), ShownMessage());
            // Restored because LoginMode is shared by later tests.
            Singleton<LoginMode>.Instance.PaymentOpened = true;
            Singleton<MallMainView>.Instance.CloseView();
        }

        [Fact]
        public void TheFirstPayGiftShowsItsRewardsAndIsClaimedOnceThePayIsMade()
        {
            // Not paid yet (state 0): the button leads to recharge.
            com.game.vo.MeVo.instance.job = 1;
            Singleton<LoginMode>.Instance.PaymentOpened = true;
            // The 29_9 reply sets the first-pay state before the view opens, and the button's
            // label and action follow that state.
            Receive(29 * 256 + 9, Body(ms => { ms.writeUByte(0); ms.writeUShort(0); }));
            // Guide id 311 opens the first-pay view.
            UIGuideConst.openByUIGuideID(311);
            Transform right = Singleton<FirstPayView>.Instance.gameObject.transform.Find("right");
            Assert.Equal("100001", right.Find("items/item1/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("5", right.Find("items/item1/num").GetComponent<UILabel>().text);
            Assert.Equal(LanguageManager.GetWord("FirstPayView_200"), right.Find("btn_pay/label").GetComponent<UILabel>().text);
            // While unpaid, the button closes the first-pay view and opens the recharge mall in
            // its place.
            Player.Click(right.Find("btn_pay").gameObject);
            Assert.True(Singleton<MallMainView>.Instance.IsOpened);
            Assert.False(Singleton<FirstPayView>.Instance.IsOpened);
            Singleton<MallMainView>.Instance.CloseView();

            // Paid (state 1): the button claims the gift as 29_10 type 0.
            Receive(29 * 256 + 9, Body(ms => { ms.writeUByte(1); ms.writeUShort(0); }));
            UIGuideConst.openByUIGuideID(311);
            right = Singleton<FirstPayView>.Instance.gameObject.transform.Find("right");
            Assert.Equal(LanguageManager.GetWord("FirstPayView_400"), right.Find("btn_pay/label").GetComponent<UILabel>().text);
            Player.Click(right.Find("btn_pay").gameObject);
            // The last frame is checked instead of the first, so any requests sent while opening
            // don't affect the test.
            Assert.Equal(new byte[] { 29, 10, 0 }, socket.frames[socket.frames.Count - 1]);

            // A refused claim leaves the gift to take; a done one marks it taken.
            Receive(29 * 256 + 10, Body(ms => { ms.writeUShort(1); ms.writeUByte(0); }));
            // The first field of the 29_10 reply is the status: 1 leaves the gift at CANGET, and 0
            // moves it to GOT.
            Assert.Equal(MallMode.FirstPayStatus.CANGET, Singleton<MallMode>.Instance.firstPayStatus);
            Receive(29 * 256 + 10, Body(ms => { ms.writeUShort(0); ms.writeUByte(0); }));
            Assert.Equal(MallMode.FirstPayStatus.GOT, Singleton<MallMode>.Instance.firstPayStatus);
        }

        [Fact]
        public void TheDiscountGiftShowsItsRewardsAndABoughtGiftClosesIt()
        {
            // The 29_91 reply lists one gift with id 1. Three texts follow, the first of which the
            // view shows as labtxt2, and then one reward: goods 100001 ×10.
            Receive(29 * 256 + 91, Body(ms =>
            {
                ms.writeUShort(1);
                ms.writeUInt(1); ms.writeUInt(98); ms.writeString("Worth 980"); ms.writeString("Only today"); ms.writeString("Best value");
                ms.writeUByte(0); ms.writeUInt(1800000000);
                ms.writeUShort(1); ms.writeUInt(100001); ms.writeUInt(10); ms.writeUByte(1);
            }));
            // isShow turns true once a reply lists a gift, before any view is opened.
            Assert.True(Singleton<HundredGiftMode>.Instance.isShow());
            // Guide id 372 opens the discount gift view.
            UIGuideConst.openByUIGuideID(372);
            Transform view = Singleton<HundredGiftView>.Instance.gameObject.transform;
            Assert.Equal("Worth 980", view.Find("labtxt2").GetComponent<UILabel>().text);
            Assert.Equal("100001", view.Find("items/0/icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("10", view.Find("items/0/num").GetComponent<UILabel>().text);

            Player.Click(view.Find("btn_get").gameObject);
            // Buying asks for confirmation first. The 29_92 request goes out only after the OK
            // button of the ConfirmView that appears is clicked.
            Player.Click(Player.Find("UIRoot/ConfirmView(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 29, 92, 0, 0, 0, 1 }, socket.frames[0]);

            // A refused buy keeps the gift on offer and its window open; a done one closes it.
            Receive(29 * 256 + 92, Body(ms => { ms.writeUShort(4); ms.writeUInt(1); }));
            // Status 4 in the reply leaves the view open.
            Assert.True(Singleton<HundredGiftView>.Instance.IsOpened);
            Receive(29 * 256 + 92, Body(ms => { ms.writeUShort(0); ms.writeUInt(1); }));
            // Status 0 closes the view and also clears isShow, so the gift is no longer offered.
            Assert.False(Singleton<HundredGiftView>.Instance.IsOpened);
            Assert.False(Singleton<HundredGiftMode>.Instance.isShow());
        }

        [Fact]
        public void TheMysteryShopListsItsGoodsAndABoughtRowLeavesIt()
        {
            // The 127_1 reply opens shop 3 with one row, id 1, goods 100001 ×5. The buy frame and
            // both buy replies below name the same shop 3 and row 1.
            Receive(127 * 256 + 1, Body(ms =>
            {
                ms.writeUShort(1); ms.writeUInt(3); ms.writeUInt(1800000000);
                ms.writeUShort(1); ms.writeUInt(1); ms.writeUInt(100001); ms.writeUInt(5); ms.writeUInt(60); ms.writeUInt(30);
            }));
            // The reply alone opens the activity, before the view is shown.
            Assert.True(Singleton<MysteryShopMode>.Instance.isActivityOpen);
            Singleton<MysteryShopView>.Instance.OpenView();
            // Rows are instantiated copies of a template, hence the "(Clone)" suffix in the path.
            Transform row = Singleton<MysteryShopView>.Instance.gameObject.transform.Find("ScrollView/Grid/0(Clone)");
            Assert.Equal("Healing Pill", row.Find("name").GetComponent<UILabel>().text);
            Assert.Equal("5", row.Find("goods/num").GetComponent<UILabel>().text);

            Player.Click(row.Find("btn_Buy").gameObject);
            // As with the discount gift, the request waits for the OK button of the confirmation
            // window.
            Player.Click(Player.Find("UIRoot/ConfirmView2(Clone)/tanchuang1/btn_queding"));
            Assert.Equal(new byte[] { 127, 2, 0, 0, 0, 3, 0, 0, 0, 1 }, socket.frames[0]);

            // A refused buy keeps the row; a done one takes it away, and with it the last goods
            // the shop's tip on the main screen.
            Receive(127 * 256 + 2, Body(ms => { ms.writeUShort(4); ms.writeUInt(3); ms.writeUInt(1); }));
            // After the refused reply, ShopList still holds its one row.
            Assert.Single(Singleton<MysteryShopMode>.Instance.ShopList);
            Receive(127 * 256 + 2, Body(ms => { ms.writeUShort(0); ms.writeUInt(3); ms.writeUInt(1); }));
            Assert.Empty(Singleton<MysteryShopMode>.Instance.ShopList);
            // Once the last row is bought, the list is empty and the activity closes.
            Assert.False(Singleton<MysteryShopMode>.Instance.isActivityOpen);
            Singleton<MysteryShopView>.Instance.CloseView();
        }

        [Fact]
        public void TheMallsExchangePageListsTheStoreAndABuyMarksItsRowSoldOut()
        {
            // Opening on the exchange page sends the 5_9 request for store type 10.
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion);
            Player.Run(1);
            // Contains is used so that the position of the 5_9 request among the frames sent on
            // opening doesn't matter.
            Assert.Contains(new byte[] { 5, 9, 10 }, socket.frames);
            // The reply is for store 10 with one row of goods 100001. The uint after the goods id
            // is the amount the label shows after "×".
            Receive(5 * 256 + 9, Body(ms =>
            {
                ms.writeUByte(10); ms.writeUShort(1);
                ms.writeUByte(1); ms.writeUInt(100001); ms.writeUInt(5); ms.writeUInt(1); ms.writeUInt(1);
                ms.writeUByte(1); ms.writeUByte(10); ms.writeUInt(20);
                ms.writeUByte(1); ms.writeUInt(20); ms.writeUShort(1);
            }));
            Transform store = Singleton<MallShopView>.Instance.gameObject.transform.Find("duihuan/StoreView");
            Transform row = store.Find("mainView/right/goodsListContainer/grid/01");
            // The label is the item's name followed by "×" and the amount from the reply, here 5.
            Assert.Equal("Healing Pill ×5", row.Find("mz").GetComponent<UILabel>().text);
            Assert.Equal("20", row.Find("price").GetComponent<UILabel>().text);
            Assert.False(row.Find("sellout").gameObject.activeSelf);

            // Cleared so that the exchange request becomes frames[0].
            socket.frames.Clear();
            Player.Click(row.gameObject);
            // Clicking the row opens the store's own alertView, not the mall's buy window, and its
            // btn_buy sends 5_10.
            Assert.True(store.Find("alertView").gameObject.activeSelf);
            Player.Click(store.Find("alertView/btn_buy").gameObject);
            Assert.Equal(new byte[] { 5, 10, 10, 1, 0, 1, 0x86, 0xA1 }, socket.frames[0]);

            // A refused buy leaves the row on sale; a done one marks it sold out.
            Receive(5 * 256 + 10, Body(ms => { ms.writeUShort(4); ms.writeUByte(10); ms.writeUByte(1); }));
            // A status 4 reply leaves the sellout mark hidden.
            Assert.False(row.Find("sellout").gameObject.activeSelf);
            Receive(5 * 256 + 10, Body(ms => { ms.writeUShort(0); ms.writeUByte(10); ms.writeUByte(1); }));
            // A status 0 reply shows the mark on the same row object.
            Assert.True(row.Find("sellout").gameObject.activeSelf);

            // the exchange's store tabs are one group: the arena store's tab turns the duel store's off and asks its goods, and back to the duel store
            Transform tabs = Singleton<MallShopView>.Instance.gameObject.transform.Find("duihuan/tab/scrollview/Grid");
            socket.frames.Clear();
            // Choosing the arena tab sends 5_9 for store type 3 and relabels the store's source
            // line.
            Player.Click(tabs.Find("toggle1").gameObject);
            Assert.False(tabs.Find("toggle2").GetComponent<UIToggle>().value);
            Assert.Contains(new byte[] { 5, 9, 3 }, socket.frames);
            Assert.Equal("Pay with: Arena store", Text(store, "mainView/lab_source"));
            // Going back to the duel tab switches the source label back.
            Player.Click(tabs.Find("toggle2").gameObject);
            Assert.False(tabs.Find("toggle1").GetComponent<UIToggle>().value);
            Assert.Equal("Pay with: Duel store", Text(store, "mainView/lab_source"));

            // each other store tab lists its goods when its 5_9 answer comes (the grid's size is its store type's row)
            foreach ((string tab, byte type) in new[] { ("toggle1", (byte)3), ("toggle3", (byte)12), ("toggle4", (byte)13), ("toggle6", (byte)5), ("toggle7", (byte)11) })
            {
                // Each store tab must be showing before it is clicked.
                Assert.True(tabs.Find(tab).gameObject.activeInHierarchy);
                Player.Click(tabs.Find(tab).gameObject);
                // The store type is also written as the amount, so each tab's reply gives its own
                // label text to check, for example type 12 shows "Exp Pill ×12".
                Receive(5 * 256 + 9, Body(ms =>
                {
                    ms.writeUByte(type); ms.writeUShort(1);
                    ms.writeUByte(1); ms.writeUInt(100003); ms.writeUInt(type); ms.writeUInt(1); ms.writeUInt(1);
                    ms.writeUByte(1); ms.writeUByte(type); ms.writeUInt(20);
                    ms.writeUByte(1); ms.writeUInt(20); ms.writeUShort(1);
                }));
                // The row transform found earlier is the one relabelled each time, so the grid
                // object named 01 outlives every store change.
                Assert.Equal("Exp Pill ×" + type, row.Find("mz").GetComponent<UILabel>().text);
            }
            // The mall view is shared, so it is closed before the next test.
            Singleton<MallShopView>.Instance.CloseView();
        }

        /// <summary>
        /// Writes one group-buy deal. The fields are the deal id, its kind (1 by default, while 0
        /// is the pay-sum kind used below) and the buyer count that files the deal under a count
        /// tab. Then come fixed fields, the state, and a single reward of goodsId ×5. State 1 shows
        /// the get button, and the third reply writes 2 for the deal already taken.
        /// </summary>
        private static void WriteDeal(MemoryStream ms, uint id, uint buyers, byte state, uint goodsId, byte type = 1)
        {
            ms.writeUInt(id); ms.writeUByte(type); ms.writeUInt(buyers); ms.writeUInt(0); ms.writeUInt(12); ms.writeUInt(60);
            ms.writeUByte(state); ms.writeUInt(0); ms.writeUShort(1); ms.writeUInt(goodsId); ms.writeUInt(5);
        }

        [Fact]
        public void TheGroupBuyShowsItsDealsAndAReadyOneIsTakenButNoDealsNoWindow()
        {
            // With no deals the window closes as it opens.
            Receive(115 * 256 + 1, Body(ms => ms.writeUShort(0)));
            UIGuideConst.openByUIGuideID(297);
            // With zero deals received, opening the window leaves it closed.
            Assert.False(Singleton<GrouponView>.Instance.IsOpened);

            // Two deals of kind 1 are sent: deal 1 with 10 buyers, which is ready, and deal 2 with
            // 20 buyers, which is not.
            Receive(115 * 256 + 1, Body(ms => { ms.writeUShort(2); WriteDeal(ms, 1, 10, 1, 100001); WriteDeal(ms, 2, 20, 0, 100002); }));
            socket.frames.Clear();
            UIGuideConst.openByUIGuideID(297);
            // Opening sends 115_1 even though a deal list was just received.
            Assert.Equal(new byte[] { 115, 1 }, socket.frames[0]);
            // The first kind's tab turns on as its toggle starts, and shows that kind's deals.
            Player.Run(1);
            Transform view = Singleton<GrouponView>.Instance.gameObject.transform;
            // Buyer-count tabs are named by their count, so tab 20 exists because deal 2 has 20
            // buyers.
            Assert.NotNull(view.Find("right_top/grid/20"));
            // Deal rows are named by deal id.
            Transform deal = view.Find("right_bottom/grid/1");
            Assert.Equal("100001", deal.Find("reward/grid/0/icon").GetComponent<UISprite>().spriteName);
            Assert.True(deal.Find("btn_get").gameObject.activeSelf);

            Player.Click(deal.Find("btn_get").gameObject);
            // The take request is read from the last frame, whatever opening sent before it.
            Assert.Equal(new byte[] { 115, 2, 0, 0, 0, 1 }, socket.frames[socket.frames.Count - 1]);

            // A refused take leaves the deal ready; a done one shows it taken.
            Receive(115 * 256 + 2, Body(ms => { ms.writeUShort(4); ms.writeUInt(1); }));
            Assert.True(deal.Find("btn_get").gameObject.activeSelf);
            Receive(115 * 256 + 2, Body(ms => { ms.writeUShort(0); ms.writeUInt(1); }));
            // After a done reply the get button hides and the taken icon shows.
            Assert.False(deal.Find("btn_get").gameObject.activeSelf);
            Assert.True(deal.Find("geticon").gameObject.activeSelf);

            // The kinds and the buyer counts are one group each: with a pay-sum deal too the pay-sum
            // kind starts on; the count kind turns it off and shows its counts, and count 20 turns
            // 10 off and shows its deal.
            Receive(115 * 256 + 1, Body(ms => { ms.writeUShort(3); WriteDeal(ms, 1, 10, 2, 100001); WriteDeal(ms, 2, 20, 0, 100002); WriteDeal(ms, 3, 5, 0, 100001, 0); }));
            Player.Run(1);
            // child 0 of the kinds is their hidden template; 1 is the pay-sum kind, 2 the count kind
            Transform kinds = view.Find("left/grid");
            // With a pay-sum deal present, the pay-sum kind starts selected.
            Assert.True(kinds.GetChild(1).GetComponent<UIToggle>().value);
            Player.Click(kinds.GetChild(2).gameObject);
            Player.Run(1);
            Assert.False(kinds.GetChild(1).GetComponent<UIToggle>().value);
            // Switching to the count kind selects its first count, 10.
            Assert.True(view.Find("right_top/grid/10").GetComponent<UIToggle>().value);
            Player.Click(view.Find("right_top/grid/20").gameObject);
            Assert.False(view.Find("right_top/grid/10").GetComponent<UIToggle>().value);
            // Count 20 shows deal 2, whose reward icon is goods 100002.
            Assert.Equal("100002", view.Find("right_bottom/grid/2/reward/grid/0/icon").GetComponent<UISprite>().spriteName);
            Singleton<GrouponView>.Instance.CloseView();
        }

        [Fact]
        public void TheRechargeTiersShowOnTheirSliderAndAReachedTierIsTaken()
        {
            // The player's job is set before the tiers are received and the screen opens.
            com.game.vo.MeVo.instance.job = 1;
            // The 29_85 reply lists six tiers, ids 1 to 6, and only tier 1 is in state 1. The last
            // uint is the 500 recharged that the sliders are drawn from.
            Receive(29 * 256 + 85, Body(ms =>
            {
                ms.writeUShort(6);
                for (ushort id = 1; id <= 6; id++) { ms.writeUShort(id); ms.writeUByte((byte)(id == 1 ? 1 : 0)); }
                ms.writeUInt(86400); ms.writeUInt(500);
            }));
            // Guide id 309 opens the recharge tiers screen.
            UIGuideConst.openByUIGuideID(309);
            Transform boxes = Singleton<RechangeAddView>.Instance.gameObject.transform.Find("liveness/SliderScrollView");
            Assert.Contains("Tier 1 gift", boxes.Find("GiftBoxPool/1/0/Label").GetComponent<UILabel>().text);
            // 500 recharged lies between the tiers of 300 and 680.
            Assert.Equal(1f, boxes.Find("SliderList/1").GetComponent<UISlider>().value);
            // (500 − 300) / (680 − 300) = 200 / 380 ≈ 0.526, checked to three decimals. Tier 1's
            // slider is full because 500 is past 300.
            Assert.Equal(200f / 380f, boxes.Find("SliderList/2").GetComponent<UISlider>().value, 3);

            // The boxes take one click in 1.2 seconds.
            EngineLoop.RunFrame(1.5f);
            // By now 1.5 seconds have passed, more than the 1.2 needed, so this click is accepted.
            Player.Click(boxes.Find("GiftBoxPool/1").gameObject);
            // The take request for tier 1 is the last frame sent.
            Assert.Equal(new byte[] { 29, 86, 0, 1 }, socket.frames[socket.frames.Count - 1]);

            // A refused take leaves the tier to take; a done one marks it taken.
            Receive(29 * 256 + 86, Body(ms => { ms.writeUShort(4); ms.writeUShort(1); }));
            // A status 4 reply leaves the tier in state 1.
            Assert.Equal(1, Singleton<RechangeAddMode>.Instance.InfoList[0].state);
            Receive(29 * 256 + 86, Body(ms => { ms.writeUShort(0); ms.writeUShort(1); }));
            // A status 0 reply moves the tier to state 2 and shows its Get mark.
            Assert.Equal(2, Singleton<RechangeAddMode>.Instance.InfoList[0].state);
            Assert.True(boxes.Find("GiftBoxPool/1/0/Get").gameObject.activeSelf);
            Singleton<RechangeAddView>.Instance.CloseView();

            // Opened again, the screen shows its tiers as the first time and closes.
            UIGuideConst.openByUIGuideID(309);
            boxes = Singleton<RechangeAddView>.Instance.gameObject.transform.Find("liveness/SliderScrollView");
            Assert.Equal(200f / 380f, boxes.Find("SliderList/2").GetComponent<UISlider>().value, 3);
            Assert.True(boxes.Find("GiftBoxPool/1/0/Get").gameObject.activeSelf);
            // The close button closes the view.
            Player.Click(Singleton<RechangeAddView>.Instance.gameObject.transform.Find("btn_close").gameObject);
            Assert.False(Singleton<RechangeAddView>.Instance.IsOpened);
        }

        [Fact]
        public void LimitedGoodsCountDownAndAFailedBuyChangesNothing()
        {
            // Touching the MallControl singleton creates its instance before the reply is fed in.
            // The string itself is unused.
            Singleton<MallControl>.Instance.ToString();
            // MallPage gives goods 2 a limit of 3 of 3 and goods 1 no limit.
            Receive(15 * 256 + 2, MallPage(1));
            MallMode mode = Singleton<MallMode>.Instance;

            MemoryStream failed = new MemoryStream();
            // After its status, the buy reply names page 1, goods 2 and an amount of 1. Status 4
            // marks the buy as failed.
            failed.writeUShort(4); failed.writeUByte(1); failed.writeUInt(2); failed.writeUInt(1); failed.writeBool(false);
            Receive(15 * 256 + 1, failed);
            // The failed buy leaves the count at 3.
            Assert.Equal(3u, mode.GetLimitGoods(1, 2).count);

            MemoryStream bought = new MemoryStream();
            bought.writeUShort(0); bought.writeUByte(1); bought.writeUInt(2); bought.writeUInt(1); bought.writeBool(false);
            Receive(15 * 256 + 1, bought);
            // The done buy takes 1 from the 3, leaving 2.
            Assert.Equal(2u, mode.GetLimitGoods(1, 2).count);

            // Goods with no limit (sum 0) keep their count.
            bought = new MemoryStream();
            bought.writeUShort(0); bought.writeUByte(1); bought.writeUInt(1); bought.writeUInt(1); bought.writeBool(false);
            Receive(15 * 256 + 1, bought);
            // Goods 1 was written with sum 0, so a buy leaves its count at 0 and does not count it
            // down.
            Assert.Equal(0u, mode.GetLimitGoods(1, 1).count);
        }

        [Fact]
        public void APageHeldIsNotAskedForAgainUnlessForced()
        {
            // The MallControl instance is created before the page arrives, as in the previous
            // test.
            Singleton<MallControl>.Instance.ToString();
            Receive(15 * 256 + 2, MallPage(1));
            socket.frames.Clear();

            // With page 1 already held, a call that is not forced sends nothing.
            Singleton<MallMode>.Instance.ApplyLimitInfo(1, false);
            Assert.Empty(socket.frames);
            // A forced call asks for page 1 again with 15_2.
            Singleton<MallMode>.Instance.ApplyLimitInfo(1, true);
            Assert.Equal(new byte[] { 15, 2, 1 }, socket.frames[0]);
        }

        [Fact]
        public void TheAuctionHouseListsTheFirstKindsGoodsToBuyAndTheBagsGoodsToSell()
        {
            // The auction window opens on its buy page.
            Singleton<AuctionView>.Instance.OpenView();
            // The window waits for its four first replies: kinds and filters, the goods that can be
            // sold, the watched goods (none, so the first kind's page is asked for) and that page.
            Receive(71, 20, ms =>
            {
                ms.writeUShort(1); ms.writeUByte(1); ms.writeString("Items");
                ms.writeUShort(1); ms.writeUByte(1); ms.writeString("Potions");
                ms.writeUShort(1); ms.writeUByte(1); ms.writeUByte(0); ms.writeString("All");
            });
            // Only item 100001 is listed as a kind that may be sold, which the sell page relies on
            // later.
            Receive(71, 21, ms => { ms.writeUShort(1); ms.writeUInt(100001); });
            Receive(71, 22, ms => ms.writeUInt(5000));
            // Cleared so that the page request that follows the watch list becomes frames[0].
            socket.frames.Clear();
            Receive(71, 7, ms => ms.writeUShort(0));
            // With no watched goods, the 71_7 reply brings the request for the first kind's page.
            Assert.Equal(new byte[] { 71, 1, 1, 1, 0, 0, 1, 1 }, socket.frames[0]);
            // The page reply carries three goods, ids 7, 8 and 9, each at price 20 + id and with
            // attention 2.
            Receive(71, 1, ms =>
            {
                ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(3);
                foreach (uint id in new uint[] { 7, 8, 9 })
                {
                    ms.writeUInt(id); ms.writeUInt(100001); ms.writeUInt(5); ms.writeUInt(20 + id);
                    ms.writeUInt(0); ms.writeUByte(1); ms.writeBool(false); ms.writeUInt(2);
                }
            });
            // Two frames are run before the widgets are read.
            Player.Run(2);

            Transform buy = Singleton<AuctionView>.Instance.gameObject.transform.Find("buyView");
            Assert.Equal("Potions", Text(buy, "itemKindView/subType/1/name"));
            Assert.Equal("1/1", Text(buy, "page/page"));
            // Goods 7 is in the first slot at 20 + 7 = 27.
            Assert.Equal("27", Text(buy, "itemView/items/1/0/item/money"));
            Assert.Equal("2", Text(buy, "itemView/items/1/0/item/attentionNum"));
            Assert.Equal("100001", buy.Find("itemView/items/1/0/item/icon/icon").GetComponent<UISprite>().spriteName);
            // Goods 9 is in the third slot at 20 + 9 = 29.
            Assert.Equal("29", Text(buy, "itemView/items/1/2/item/money"));
            // Only three goods came, so the fourth slot stays hidden.
            Assert.False(buy.Find("itemView/items/1/3").gameObject.activeSelf);

            // Cleared so that the buy request becomes frames[0].
            socket.frames.Clear();
            Player.Click(buy.Find("itemView/items/1/0/item").gameObject);
            // the goods are one group: choosing one turns the other off, and buy takes the one on
            Player.Click(buy.Find("itemView/items/1/2/item").gameObject);
            Assert.False(buy.Find("itemView/items/1/0/item").GetComponent<UIToggle>().value);
            Player.Click(buy.Find("itemView/items/1/0/item").gameObject);
            Assert.False(buy.Find("itemView/items/1/2/item").GetComponent<UIToggle>().value);
            Player.Click(buy.Find("btnBuy").gameObject);
            // Buy sends 71_5 for goods 7, the goods that is on when it is pressed.
            Assert.Equal(new byte[] { 71, 5, 0, 0, 0, 7, 0, 0 }, socket.frames[0]);

            // the sell page lists the bag's goods of a kind that may be sold (71_21); one listed at
            // the market's average price goes out as 71_4
            uint map = MeVo.instance.mapId;
            MeVo.instance.mapId = 10000;
            // The 5_1 reply puts bag goods 40, item 100001 ×10, in the bag.
            Receive(5, 1, ms =>
            {
                ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUInt(40); ms.writeUInt(100001); ms.writeUShort(10); ms.writeUByte(1); ms.writeUByte(0);
                ms.writeUInt(0); ms.writeUShort(0); ms.writeUInt(0); ms.writeUInt(0); ms.writeUShort(0);
            });
            Transform view = Singleton<AuctionView>.Instance.gameObject.transform;
            // The sell page stays hidden until its tab is clicked.
            Assert.False(view.Find("sellView").gameObject.activeSelf);
            Player.Click(view.Find("toggles/sell").gameObject);
            Assert.True(view.Find("sellView").gameObject.activeSelf);
            Assert.Equal("10", Text(view, "sellView/itemsMy/0/num"));
            // Clicking a bag goods opens its tips view, whose btnFun starts the sale.
            Player.Click(view.Find("sellView/itemsMy/0").gameObject);
            socket.frames.Clear();
            Player.Click(Singleton<GoodsTipsView>.Instance.gameObject.transform.Find("background/btnFun").gameObject);
            // Putting the goods up for sale first asks 71_3 for its market prices.
            Assert.Equal(new byte[] { 71, 3, 0, 1, 134, 161 }, socket.frames[0]);
            Receive(71, 3, ms => { ms.writeUInt(12); ms.writeUInt(20); ms.writeUInt(40); ms.writeUInt(30); ms.writeUInt(10); ms.writeUInt(100); });
            Transform sell = Singleton<AuctionSellView>.Instance.gameObject.transform;
            // The sale window's price field is filled with 30, the fourth value of the 71_3 reply.
            Assert.Equal("30", sell.Find("priceSell").GetComponent<UIInput>().value);
            Player.Click(sell.Find("btnOK").gameObject);
            // Index 1 is used because index 0 is the 71_3 price request. The frame carries goods
            // 40 and the price 30.
            Assert.Equal(new byte[] { 71, 4, 1, 0, 0, 0, 40, 0, 0, 0, 30, 0, 0 }, socket.frames[1]);

            Receive(5, 2, ms => { ms.writeUByte(1); ms.writeUShort(1); ms.writeUInt(40); });
            // The saved map id is put back and the view is closed, since both are shared by later
            // tests.
            MeVo.instance.mapId = map;
            Singleton<AuctionView>.Instance.CloseView();
        }

        [Fact]
        public void TheAuctionsTabsShowOnePageAtATimeAndItsSearchWindowListsTheGoodsFound()
        {
            Singleton<AuctionView>.Instance.OpenView();
            // This setup sends no filters and no goods that may be sold, and the page holds one
            // goods at price 30.
            Receive(71, 20, ms =>
            {
                ms.writeUShort(1); ms.writeUByte(1); ms.writeString("Items");
                ms.writeUShort(1); ms.writeUByte(1); ms.writeString("Potions");
                ms.writeUShort(0);
            });
            Receive(71, 21, ms => ms.writeUShort(0));
            Receive(71, 22, ms => ms.writeUInt(5000));
            Receive(71, 7, ms => ms.writeUShort(0));
            Receive(71, 1, ms =>
            {
                ms.writeUByte(1); ms.writeUByte(1); ms.writeUShort(1);
                ms.writeUInt(7); ms.writeUInt(100001); ms.writeUInt(5); ms.writeUInt(30);
                ms.writeUInt(0); ms.writeUByte(1); ms.writeBool(false); ms.writeUInt(2);
            });
            Player.Run(2);

            // the first opening shows the middle page alone: its neighbours wait for setPage
            Transform view = Singleton<AuctionView>.Instance.gameObject.transform;
            Assert.True(view.Find("buyView/itemView/items/1/0").gameObject.activeInHierarchy);
            Assert.False(view.Find("buyView/itemView/items/0").gameObject.activeSelf);
            Assert.False(view.Find("buyView/itemView/items/2").gameObject.activeSelf);
            // the buy and sell tabs are one group: each turns the other's page off
            Player.Click(view.Find("toggles/sell").gameObject);
            // The sell tab hides the buy page.
            Assert.False(view.Find("buyView").gameObject.activeSelf);
            Player.Click(view.Find("toggles/buy").gameObject);
            Assert.False(view.Find("sellView").gameObject.activeSelf);
            // The buy tab brings the buy page back and hides the sell page.
            Assert.True(view.Find("buyView").gameObject.activeSelf);

            // the search window asks 71_11 for the goods of the name typed, closes, and the buy page
            // lists what was found
            Player.Click(view.Find("buyView/search").gameObject);
            Transform search = Singleton<AuctionSearchView>.Instance.gameObject.transform;
            // The typed name is the item's own name from the base data, so the search names goods
            // 100001.
            search.Find("input").GetComponent<UIInput>().value = BaseDataMgr.instance.GetDataById<SysItemVo>(100001).name;
            // Cleared so that the 71_11 request becomes frames[0].
            socket.frames.Clear();
            Player.Click(search.Find("btn_search").gameObject);
            Assert.Equal(new byte[] { 71, 11, 1, 0, 1, 134, 161 }, socket.frames[0]);
            // The search window hides as soon as it sends its request.
            Assert.False(search.gameObject.activeSelf);
            // The 71_11 reply carries two goods priced 26 and 12, each with id equal to its price.
            Receive(71, 11, ms =>
            {
                ms.writeUByte(1); ms.writeUByte(1); ms.writeUByte(1); ms.writeUByte(0); ms.writeUShort(2);
                foreach (uint price in new uint[] { 26, 12 })
                {
                    ms.writeUInt(price); ms.writeUInt(100001); ms.writeUInt(1); ms.writeUInt(price);
                    ms.writeUInt(0); ms.writeUByte(1); ms.writeBool(false); ms.writeUInt(0);
                }
            });
            Assert.Equal("26", Text(view, "buyView/itemView/items/1/0/item/money"));
            // The goods are listed in the reply's order, 26 before 12, and are not sorted by
            // price.
            Assert.Equal("12", Text(view, "buyView/itemView/items/1/1/item/money"));
            // The auction view is shared, so it is closed before the next test.
            Singleton<AuctionView>.Instance.CloseView();
        }
    }
}
