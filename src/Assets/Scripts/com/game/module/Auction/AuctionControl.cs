/*
 * Sends auction-house requests to the game server and handles its replies, copying results into
 * the shared AuctionMode singleton and showing localized messages. NetListener binds each incoming
 * command to a private handler. Each request method builds a stream with Proto.Module_71 and sends
 * it over AppNet.gameNet, and the matching handler later reads the reply. Sell, Buy and OnAgain
 * first check AuctionMode's password flags and may defer sending until AuctionPswVerify calls
 * back. Every password string goes through encrypt before it is written, and replies carrying a
 * nonzero code are passed to ErrorCodeManager instead of updating state.
 */
namespace Assets.Scripts.com.game.module.Auction
{
    using System.IO;
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using global::com.game.module.test;
    using global::com.net;
    using global::com.net.interfaces;
    using Assets.Scripts.com.game.module.RedPacket;

    internal class AuctionControl : BaseControl<AuctionControl>
    {
        /// <summary>
        /// Holds the callback between requestPswInfo and the 71_30 reply. Only one can be pending:
        /// a second call before the reply replaces the first.
        /// </summary>
        private EventDelegate.Callback requestPswInfoCallBack;

        public AuctionControl()
        {
        }

        /// <summary>
        /// Pairs each server command id with its reply handler. A new reply type needs a line here
        /// as well as a handler method, or its handler is never called.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x4701, new NetMsgCallback(this.Fun_71_1));
            AppNet.main.addCMD(0x4702, new NetMsgCallback(this.Fun_71_2));
            AppNet.main.addCMD(0x4703, new NetMsgCallback(this.Fun_71_3));
            AppNet.main.addCMD(0x4704, new NetMsgCallback(this.Fun_71_4));
            AppNet.main.addCMD(0x4705, new NetMsgCallback(this.Fun_71_5));
            AppNet.main.addCMD(0x4706, new NetMsgCallback(this.Fun_71_6));
            AppNet.main.addCMD(0x4707, new NetMsgCallback(this.Fun_71_7));
            AppNet.main.addCMD(0x4708, new NetMsgCallback(this.Fun_71_8));
            AppNet.main.addCMD(0x4709, new NetMsgCallback(this.Fun_71_9));
            AppNet.main.addCMD(0x470a, new NetMsgCallback(this.Fun_71_10));
            AppNet.main.addCMD(0x470b, new NetMsgCallback(this.Fun_71_11));
            AppNet.main.addCMD(0x470c, new NetMsgCallback(this.Fun_71_12));
            AppNet.main.addCMD(0x4714, new NetMsgCallback(this.Fun_71_20));
            AppNet.main.addCMD(0x4715, new NetMsgCallback(this.Fun_71_21));
            AppNet.main.addCMD(0x4716, new NetMsgCallback(this.Fun_71_22));
            AppNet.main.addCMD(0x471e, new NetMsgCallback(this.Fun_71_30));
            AppNet.main.addCMD(0x471f, new NetMsgCallback(this.Fun_71_31));
            AppNet.main.addCMD(0x4720, new NetMsgCallback(this.Fun_71_32));
            AppNet.main.addCMD(0x4721, new NetMsgCallback(this.Fun_71_33));
        }

        /// <summary>
        /// Asks whether a trade password is set. Fun_71_30 updates isSetPsw before running
        /// callBack, so a caller that needs the fresh flag should read it inside the callback.
        /// </summary>
        public void requestPswInfo(EventDelegate.Callback callBack = null)
        {
            this.requestPswInfoCallBack = callBack;
            MemoryStream stream = Proto.Module_71.write_71_30();
            AppNet.gameNet.send(stream);
        }

        private void Fun_71_30(INetData receiveData)
        {
            Proto.AuctionHousePasswdInfoMsg_71_30 msg = new Proto.AuctionHousePasswdInfoMsg_71_30();
            msg.read(receiveData.GetMemoryStream());
            // Any nonzero isSet counts as a password being set.
            Singleton<AuctionMode>.Instance.isSetPsw = msg.isSet != 0;
            if (this.requestPswInfoCallBack != null)
            {
                this.requestPswInfoCallBack();
                // Cleared after one call so that a later 71_30 reply does not run the same
                // callback again.
                this.requestPswInfoCallBack = null;
            }
        }

        /// <summary>
        /// Both strings go through encrypt first. The encrypted new password is passed as both of
        /// the last two arguments to write_71_33.
        /// </summary>
        public void requestModifyPsw(string old, string newPsw)
        {
            old = this.encrypt(old);
            newPsw = this.encrypt(newPsw);
            MemoryStream stream = Proto.Module_71.write_71_33(old, newPsw, newPsw);
            AppNet.gameNet.send(stream);
        }

        private void Fun_71_33(INetData receiveData)
        {
            Proto.AuctionHousePasswdModifyMsg_71_33 msg = new Proto.AuctionHousePasswdModifyMsg_71_33();
            msg.read(receiveData.GetMemoryStream());
            // On success, both noMoreTip flags are reset and isSetPsw is set. The next Buy, Sell
            // or OnAgain then opens the password prompt again, because their gate only skips it
            // while noMoreTipAuctionPsw is true or no password is set.
            if (msg.code == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_900"));
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
                Singleton<AuctionMode>.Instance.isSetPsw = true;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Sends the encrypted current password. Fun_71_32 handles the reply.
        /// </summary>
        public void requestCancelPsw(string psw)
        {
            psw = this.encrypt(psw);
            MemoryStream stream = Proto.Module_71.write_71_32(psw);
            AppNet.gameNet.send(stream);
        }

        private void Fun_71_32(INetData receiveData)
        {
            Proto.AuctionHousePasswdDelMsg_71_32 msg = new Proto.AuctionHousePasswdDelMsg_71_32();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // With isSetPsw false, Buy, Sell and OnAgain send straight away without opening
                // AuctionPswVerify.
                Singleton<AuctionMode>.Instance.isSetPsw = false;
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_800"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// The same encrypted value fills both password arguments of write_71_31. Fun_71_31 handles
        /// the reply.
        /// </summary>
        public void requestSetPsw(string psw)
        {
            psw = this.encrypt(psw);
            MemoryStream stream = Proto.Module_71.write_71_31(psw, psw);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Null or empty input returns an empty string. Otherwise each character's code is shifted
        /// by -5*i at even indexes and +5*i at odd ones, written as a decimal number and followed
        /// by an underscore. For example, "ab" gives 97+0 then 98+5, which is "97_103_". Even-index
        /// offsets grow negative, so a long input can produce negative numbers: index 20 holding
        /// 'a' gives 97-100 = -3.
        /// </summary>
        private string encrypt(string value)
        {
            if ((value != null) && (value != string.Empty))
            {
                string result = string.Empty;
                char[] chars = value.ToCharArray();
                int length = chars.Length;
                for (int i = 0; i < length; i++)
                {
                    int offset = 0;
                    if ((i % 2) == 0)
                    {
                        offset = -5 * i;
                    }
                    else
                    {
                        offset = 5 * i;
                    }
                    // chars[i] + offset is integer arithmetic, so the number's decimal text is
                    // appended rather than a shifted character.
                    result = result + (chars[i] + offset) + "_";
                }
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reply to requestSetPsw. On success it resets the prompt flags exactly as the
        /// modify-password reply does.
        /// </summary>
        private void Fun_71_31(INetData receiveData)
        {
            Proto.AuctionHousePasswdSetMsg_71_31 msg = new Proto.AuctionHousePasswdSetMsg_71_31();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_700"));
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
                Singleton<AuctionMode>.Instance.isSetPsw = true;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to GetBuyLimit. The same num updates both the auction buy limit and
        /// RedPacketMode's red packet money, so this one reply refreshes two modules.
        /// </summary>
        private void Fun_71_22(INetData receiveData)
        {
            Proto.AuctionHouseAmountMsg_71_22 msg = new Proto.AuctionHouseAmountMsg_71_22();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateBuyLimit(msg.num);
            Singleton<RedPacketMode>.Instance.UpdateRedPacketMoney(msg.num);
        }

        /// <summary>
        /// Reply to GetAuctionInfo. It passes one page of listings together with the page number
        /// and page count.
        /// </summary>
        private void Fun_71_1(INetData receiveData)
        {
            Proto.AuctionHouseInfoMsg_71_1 msg = new Proto.AuctionHouseInfoMsg_71_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateInfo(msg.page, msg.pageSum, msg.items);
        }

        /// <summary>
        /// Reply to GetStallInfo. It replaces the player's own stall listings in AuctionMode.
        /// </summary>
        private void Fun_71_2(INetData receiveData)
        {
            Proto.AuctionHouseBoothMsg_71_2 msg = new Proto.AuctionHouseBoothMsg_71_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateMyStallInfo(msg.items);
        }

        /// <summary>
        /// Reply to GetSellItemInfo. It carries the count and the min, max and average prices plus
        /// the allowed price range, which AuctionMode stores for the sell form.
        /// </summary>
        private void Fun_71_3(INetData receiveData)
        {
            Proto.AuctionHouseSaleInfoMsg_71_3 msg = new Proto.AuctionHouseSaleInfoMsg_71_3();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateSellInfo(msg.num, msg.minPrice, msg.maxPrice, msg.avePrice, msg.minPriceLimit, msg.maxPriceLimit);
        }

        /// <summary>
        /// Reply to Sell. On success it shows a notice and calls SellSuccess, which Fun_71_12 also
        /// calls for re-listing.
        /// </summary>
        private void Fun_71_4(INetData receiveData)
        {
            Proto.AuctionHouseSaleMsg_71_4 msg = new Proto.AuctionHouseSaleMsg_71_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<AuctionMode>.Instance.SellSuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Closes the waiting view before reading the reply, so it is closed on failure as well as
        /// on success.
        /// </summary>
        private void Fun_71_5(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Proto.AuctionHouseBuyMsg_71_5 msg = new Proto.AuctionHouseBuyMsg_71_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                string xNameColStr;
                string xColStr = string.Empty;
                // The name shown in the message comes from AuctionMode.buyGoodsId, so that id must
                // already hold the bought goods when this reply arrives. Only xNameColStr is used
                // in the formatted text.
                GoodsConst.GetNameColor(Singleton<AuctionMode>.Instance.buyGoodsId, out xNameColStr, out xColStr);
                MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionControl_200"), xNameColStr), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<AuctionMode>.Instance.BuySuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Closes the waiting view that Attention opened, whatever the outcome.
        /// </summary>
        private void Fun_71_6(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Proto.AuctionHouseAttentionMsg_71_6 msg = new Proto.AuctionHouseAttentionMsg_71_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // A type of 1 picks one confirmation message and any other value picks the other.
                // The same type is passed on so AuctionMode can apply the change to itemId.
                if (msg.type == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionControl_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionControl_400"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                Singleton<AuctionMode>.Instance.UpdateAttentionInfo(msg.itemId, msg.type);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to GetAttentionInfo. It sends the whole watched list to the list overload of
        /// UpdateAttentionInfo, unlike the single-item update in Fun_71_6.
        /// </summary>
        private void Fun_71_7(INetData receiveData)
        {
            Proto.AuctionHouseAttentionInfoMsg_71_7 msg = new Proto.AuctionHouseAttentionInfoMsg_71_7();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateAttentionInfo(msg.items);
        }

        /// <summary>
        /// Reply to GetAuctionRecord. It passes the sale log and the buy log together.
        /// </summary>
        private void Fun_71_8(INetData receiveData)
        {
            Proto.AuctionHouseTradeLogMsg_71_8 msg = new Proto.AuctionHouseTradeLogMsg_71_8();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateRecordInfo(msg.saleLog, msg.buyLog);
        }

        /// <summary>
        /// Reply to ClearRecord. The body is never read, so any arrival of this command clears the
        /// local record.
        /// </summary>
        private void Fun_71_9(INetData receiveData)
        {
            Singleton<AuctionMode>.Instance.ClearRecord();
        }

        /// <summary>
        /// Reply to OffStall. On success it shows a notice and calls OffStallSuccess.
        /// </summary>
        private void Fun_71_10(INetData receiveData)
        {
            Proto.AuctionHouseSaleOffMsg_71_10 msg = new Proto.AuctionHouseSaleOffMsg_71_10();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_500"), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<AuctionMode>.Instance.OffStallSuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to Search. The echoed tag, type, subtype and filter go to AuctionMode along with
        /// the items.
        /// </summary>
        private void Fun_71_11(INetData receiveData)
        {
            Proto.AuctionHouseSearchMsg_71_11 msg = new Proto.AuctionHouseSearchMsg_71_11();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateSearchInfos(msg.tag, msg.type, msg.subtype, msg.filter, msg.items);
        }

        /// <summary>
        /// Reply to OnAgain. On success it reuses SellSuccess, so a re-listing refreshes the same
        /// state as a new sale.
        /// </summary>
        private void Fun_71_12(INetData receiveData)
        {
            Proto.AuctionHouseSaleAgainMsg_71_12 msg = new Proto.AuctionHouseSaleAgainMsg_71_12();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AuctionControl_600"), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<AuctionMode>.Instance.SellSuccess();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to GetScreening. It carries the type tree and the filter options.
        /// </summary>
        private void Fun_71_20(INetData receiveData)
        {
            Proto.AuctionHouseFilterInfoMsg_71_20 msg = new Proto.AuctionHouseFilterInfoMsg_71_20();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateScreeningInfo(msg.typeInfo, msg.filter);
        }

        /// <summary>
        /// Reply to GetSellIds. It carries the list of goods ids that can be sold.
        /// </summary>
        private void Fun_71_21(INetData receiveData)
        {
            Proto.AuctionHouseGoodsIdsMsg_71_21 msg = new Proto.AuctionHouseGoodsIdsMsg_71_21();
            msg.read(receiveData.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateSellIds(msg.list);
        }

        /// <summary>
        /// The bytes are written unchanged, and Fun_71_1 handles the listing page that comes back.
        /// </summary>
        public void GetAuctionInfo(byte tag, byte type, byte subType, byte screening, byte order, byte page)
        {
            MemoryStream stream = Proto.Module_71.write_71_1(tag, type, subType, screening, order, page);
            AppNet.gameNet.send(stream);
        }

        internal void GetScreening()
        {
            MemoryStream stream = Proto.Module_71.write_71_20();
            AppNet.gameNet.send(stream);
        }

        internal void GetAttentionInfo()
        {
            MemoryStream stream = Proto.Module_71.write_71_7();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The request is sent at once if the player chose not to be prompted or no password is
        /// set, and AuctionMode.psw is still encrypted and sent. Otherwise nothing is sent until
        /// AuctionPswVerify invokes the delegate. The delegate reads AuctionMode.psw when it runs,
        /// not when Buy is called.
        /// </summary>
        internal void Buy(uint itemId)
        {
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                MemoryStream stream = Proto.Module_71.write_71_5(itemId, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(stream);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(delegate {
                    MemoryStream stream = Proto.Module_71.write_71_5(itemId, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(stream);
                });
            }
        }

        /// <summary>
        /// Opens a waiting view that Fun_71_6 closes when the reply arrives.
        /// </summary>
        internal void Attention(uint itemId, byte type)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            MemoryStream stream = Proto.Module_71.write_71_6(itemId, type);
            AppNet.gameNet.send(stream);
        }

        internal void GetStallInfo()
        {
            MemoryStream stream = Proto.Module_71.write_71_2();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_71_9 handles the reply and clears the local record.
        /// </summary>
        internal void ClearRecord()
        {
            MemoryStream stream = Proto.Module_71.write_71_9();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_71_3 handles the price information that comes back for goodsId.
        /// </summary>
        internal void GetSellItemInfo(uint goodsId)
        {
            MemoryStream stream = Proto.Module_71.write_71_3(goodsId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Uses the same password gate as Buy. repos, id and price are captured by the delegate, so
        /// the values given here are the ones sent even when verification comes later.
        /// </summary>
        internal void Sell(byte repos, uint id, uint price)
        {
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                MemoryStream stream = Proto.Module_71.write_71_4(repos, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(stream);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(delegate {
                    MemoryStream stream = Proto.Module_71.write_71_4(repos, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(stream);
                });
            }
        }

        internal void GetSellIds()
        {
            MemoryStream stream = Proto.Module_71.write_71_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_71_8 handles the reply carrying both trade logs.
        /// </summary>
        internal void GetAuctionRecord()
        {
            MemoryStream stream = Proto.Module_71.write_71_8();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The Fun_71_22 reply also updates RedPacketMode's money.
        /// </summary>
        public void GetBuyLimit()
        {
            MemoryStream stream = Proto.Module_71.write_71_22();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_71_11 handles the results, together with the echoed search parameters.
        /// </summary>
        internal void Search(byte tag, uint goodsId)
        {
            MemoryStream stream = Proto.Module_71.write_71_11(tag, goodsId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_71_10 handles the result and the success notice.
        /// </summary>
        internal void OffStall(uint id)
        {
            MemoryStream stream = Proto.Module_71.write_71_10(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Uses the same password gate as Buy and Sell. Fun_71_12 handles the reply.
        /// </summary>
        internal void OnAgain(uint id, uint price)
        {
            if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
            {
                MemoryStream stream = Proto.Module_71.write_71_12(id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                AppNet.gameNet.send(stream);
            }
            else
            {
                Singleton<AuctionPswVerify>.Instance.OpenView(delegate {
                    MemoryStream stream = Proto.Module_71.write_71_12(id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
                    AppNet.gameNet.send(stream);
                });
            }
        }
    }
}
