/*
 * Runs the red-packet window, where a pair of top tabs picks the world or guild channel. A group
 * of three left tabs switches between a send form, a list of packets to grab and a list of the
 * player's own sent packets, and a right panel shows the player's account totals and limit. Tab
 * handlers and the paging row send requests through the RedPacketControl singleton. Replies arrive
 * in the RedPacketMode singleton, whose dataUpdated event drives DataUpdated to redraw whichever
 * list or panel matches the update code and the tabs that are on. List rows are RedPacketItem
 * components pooled in ItemList and cloned from the first row, and the paging row is kept last in
 * the grid. OpenView(type) must store the sub-view before the base open, because
 * HandleAfterOpenView reads it to choose the starting top tab.
 */
using PCustomDataType;
using com.game.consts;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.elrinia.bases.display.controler;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Utils;
using com.game.Public.Confirm;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.Auction;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Window managed by BaseView; the overrides tell the base which asset bundle to load, its view
    /// type and layer, that the currency bar is shown, and that isDestroy is true, so Init runs
    /// again and rebuilds every reference each time the window opens.
    /// </summary>
    class RedPacketView : BaseView<RedPacketView>
    {
        /// <summary>
        /// Send-form bounds: the total amount starts at 100 and is held between 10 and 10000; the
        /// packet count starts at 5 and is held between 5 and 50, with the upper bound replaced by
        /// the guild's member count on the guild tab (see UpdateInputMax).
        /// </summary>
        private const int moneyInputMaxDef = 10000;
        private const int moneyInputMinDef = 10;
        private const int moneyDef = 100;
        private const int countInputMaxDef = 50;
        private const int countInputMinDef = 5;
        private const int countDef = 5;

        public override string url
        {
            get { return "UI/RedPacket/RedPacketView.assetbundle"; }
        }
        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        //右边我的账户按钮面板
        GameObject myAccountGo;
        UILabel txtMyNum;
        UILabel txtSend;
        UILabel txtReceive;
        UILabel txtLimitNum;
        /// <summary>
        /// Parent of the grab and record lists; it is shown whenever the selected left tab is not
        /// the send tab, and the send form is shown otherwise.
        /// </summary>
        GameObject RedPacketsList;
        UIGrid Grid;
        /// <summary>
        /// Row pool shared by the grab list and the record list; it only grows, and rows past the
        /// current list's length are hidden rather than destroyed.
        /// </summary>
        List<RedPacketItem> ItemList = new List<RedPacketItem>();
        /// <summary>
        /// Placeholder shown instead of rows when a received list is empty.
        /// </summary>
        GameObject None;
        UIToggle togWorld;
        UIToggle togGuild;
        UIToggle togRecord;
        UILabel txtTitle;
        GameObject sendRedPacketGo;
        GameObject recordGo;

        //发红包按钮面板
        UIInput iptTotalMoney;
        UIInput iptCount;
        UIInput iptWords;
        UILabel txtTotalMoneyDesc;
        UILabel txtCountDesc;
        Button btnIncreaseMoney;
        Button btnDecreaseMoney;
        Button btnIncreaseCount;
        Button btnDecreaseCount;
        Button btnSend;
        GameObject gridItemTemplate;
        UnityEngine.GameObject addMore;
        UIScrollView scrollView;
        UIGrid grid;
        private GameObject LeftTogFunction;
        private UIToggle tog_Send;
        private UIToggle tog_Rob;
        private UIToggle tog_Record;

        /// <summary>
        /// First row found in the grid; it is both ItemList[0] and the template that extra rows are
        /// cloned from.
        /// </summary>
        private RedPacketItem PacketItem;
        private UISprite hhhd_world;
        private UISprite hhhd_guild;
        private UISprite Robhhhd;

        /// <summary>
        /// Written by OpenView(type) and read once in HandleAfterOpenView to pick the first top
        /// tab; world is the default when the plain base open is used.
        /// </summary>
        RedPacketSubViewType subViewType = RedPacketSubViewType.world;

        protected override void Init()
        {
            //红点
            myAccountGo = this.FindChild("right");
            sendRedPacketGo = this.FindChild("left/sendRedPacket");
            recordGo = this.FindChild("left/record");
            RedPacketsList = FindChild("left/RedPacketsList");
            LeftTogFunction = FindChild("left/Togfunction");
            tog_Send = NGUITools.FindInChild<UIToggle>(LeftTogFunction, "Send");
            tog_Rob = NGUITools.FindInChild<UIToggle>(LeftTogFunction, "Rob");
            Robhhhd = NGUITools.FindInChild<UISprite>(tog_Rob.gameObject, "tips");
            tog_Record = NGUITools.FindInChild<UIToggle>(LeftTogFunction, "record");
            // The three left tabs share one handler, which tells them apart through
            // UIToggle.current.
            tog_Send.onStateChange =
                tog_Rob.onStateChange =
                tog_Record.onStateChange = OnleftFunctionChange;
            scrollView = NGUITools.FindInChild<UIScrollView>(RedPacketsList, "ScrollView");
            Grid = NGUITools.FindInChild<UIGrid>(RedPacketsList, "ScrollView/Grid");
            // AddMissingComponent guarantees the template row carries a RedPacketItem whether or
            // not the prefab already has one.
            PacketItem = NGUITools.AddMissingComponent<RedPacketItem>(NGUITools.FindChild(RedPacketsList, "ScrollView/Grid/item"));
            // A window opened again is a new layout: the rows of the one destroyed go.
            ItemList.Clear();
            ItemList.Add(PacketItem);
            None = FindChild("None");
            //顶部的功能分页。
            togWorld = this.FindInChild<UIToggle>("function/world");
            hhhd_world = NGUITools.FindInChild<UISprite>(togWorld.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_world, false);
            togGuild = this.FindInChild<UIToggle>("function/guild");
            hhhd_guild = NGUITools.FindInChild<UISprite>(togGuild.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_guild, false);
            txtTitle = this.FindInChild<UILabel>("title");
            //发红包按钮面板
            iptTotalMoney = this.FindInChild<UIInput>("left/sendRedPacket/totalMoney");
            // Form fields start at the defaults, 100 for the amount and 5 for the count;
            // UpdateInputMax later rewrites the count when a tab is chosen.
            iptTotalMoney.value = moneyDef.ToString();
            iptCount = this.FindInChild<UIInput>("left/sendRedPacket/count");
            iptCount.value = countDef.ToString();
            iptWords = this.FindInChild<UIInput>("left/sendRedPacket/content");
            txtCountDesc = this.FindInChild<UILabel>("left/sendRedPacket/desc1");
            txtTotalMoneyDesc = this.FindInChild<UILabel>("left/sendRedPacket/desc2");
            btnDecreaseCount = this.FindInChild<Button>("left/sendRedPacket/btn_decrease_count");
            btnDecreaseCount.onClick = onDecreaseCount;
            btnIncreaseCount = this.FindInChild<Button>("left/sendRedPacket/btn_increase_count");
            btnIncreaseCount.onClick = onIncreaseCount;
            btnDecreaseMoney = this.FindInChild<Button>("left/sendRedPacket/btn_decrease_money");
            btnDecreaseMoney.onClick = onDecreaseMoney;
            btnIncreaseMoney = this.FindInChild<Button>("left/sendRedPacket/btn_increase_money");
            btnIncreaseMoney.onClick = onIncreaseMoney;
            btnSend = this.FindInChild<Button>("left/sendRedPacket/btn_send");
            btnSend.onClick = onBtnSendClick;

            //右侧个人信息
            txtMyNum = this.FindInChild<UILabel>("right/num");
            txtSend = this.FindInChild<UILabel>("right/send");
            txtReceive = this.FindInChild<UILabel>("right/receive");
            txtLimitNum = this.FindInChild<UILabel>("right/numedu");
            //列表
            gridItemTemplate = this.FindChild("left/record/ScrollView/Grid/0");
            // The record template under left/record is kept hidden; rows are built from PacketItem
            // instead.
            gridItemTemplate.SetActive(false);
            // The grid child named "z" is the paging row; clicking it asks for the next page of
            // whichever list is showing.
            addMore = Grid.FindChild("z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            //设置无记录图标
            None = FindChild("None");
            //事件注册。
            FindInChild<Button>("right/btn_close").onClick = (GameObject go) =>
            {
                CloseView();
            };
            // Both top tabs share OnLeftToggleChange, which also refreshes the left lists and the
            // count limit.
            togWorld.onStateChange = togGuild.onStateChange = OnLeftToggleChange;
            iptWords.defaultText = LanguageManager.GetWord("RedPacketView_100");
            // Limits the blessing text to three visible lines; any line breaks are stripped before
            // sending.
            iptWords.label.maxLineCount = 3;
        }
        /// <summary>
        /// Stores the requested channel, then runs the base open, which leads to
        /// HandleAfterOpenView where the stored type is used.
        /// </summary>
        public void OpenView(RedPacketSubViewType type)
        {
            this.subViewType = type;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            //c_1256 [1|1|][]当天没有领取世界红包历史记录。
            Singleton<RedPacketControl>.Instance.request8(1, 1);
            Singleton<RedPacketControl>.Instance.request8(2, 1);
            //c_1253 [1|1|][]我的红包信息
            Singleton<RedPacketMode>.Instance.isRedPointClick = false;

            // Turning a top tab on runs OnLeftToggleChange, which sets the title, switches the
            // left side to the grab list and requests that channel's data.
            switch (subViewType)
            {
                case RedPacketSubViewType.world:
                    {
                        togWorld.value = true;
                        break;
                    }
                case RedPacketSubViewType.guild:
                    {
                        togGuild.value = true;
                        break;
                    }
            }
            Singleton<AuctionControl>.Instance.GetBuyLimit();//请求世界拍卖封顶信息.
            Singleton<RedPacketControl>.Instance.request1();
            showMyAcount();
            updateTips();
            // Pending red-packet notices are cleared once the window has been opened and the data
            // requests sent.
            Singleton<RedPacketMode>.Instance.RemoveAllRedPacketTips();//清除一进来所有红包提示.
        }
        /// <summary>
        /// Shows the red dot on the grab tab when a visible row can still be opened; with an empty
        /// pool the dot keeps its last state.
        /// </summary>
        private void CheckRedPointInTog()
        {
            if (ItemList.Count > 0)
            {
                NGUITools.SetActive(Robhhhd, CheckCanOpen(ItemList));//左下角是否可抢红点提示.
            }
        }

        /// <summary>
        /// Returns true on the first row that is both active and CanOpen; hidden pool rows are
        /// skipped because they may still hold data from an earlier list.
        /// </summary>
        private bool CheckCanOpen(List<RedPacketItem> itemlist)
        {
            for (int i = 0; i < itemlist.Count; i++)
            {
                RedPacketItem data = itemlist[i];
                if (data.gameObject.activeSelf && data.CanOpen) return true;
            }
            return false;
        }

        protected override void HandleBeforeCloseView()
        {
        }        

        #region 数据处理

        /// <summary>
        /// Subscribes to both the red-packet mode and the role mode; CancelUpdateHandler must
        /// remove the same two handlers so a destroyed view gets no further updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Routes updates by sender and code: codes 0 and 1 redraw the account panel, code 8
        /// redraws the grab list and code 7 redraws the sent-record list, each only while the
        /// matching left tab is on; a fortune change from RoleMode also redraws the account panel.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RedPacketMode>.Instance)
            {
                if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_1 ||
                code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_0)
                {
                    showMyAcount();
                }
                else if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_8)
                {
                    // A grab-list reply is ignored unless the grab tab is showing, so a reply that
                    // arrives after switching to another tab does not overwrite it.
                    if (tog_Rob.value)
                    {
                        if (togWorld.value)
                        {
                            UpdateGetRedPacketList(Singleton<RedPacketMode>.Instance.WorldGetPacketMsg.list);
                        }
                        else if (togGuild.value)
                        {
                            //移除全服。
                            for (int i = 0; i < Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.list.Count; i++)
                            {
                                // Entries of type 3 are removed from the guild list in place,
                                // which edits the mode's own list. Stepping i back keeps the next
                                // entry from being skipped: for types [1,3,3,2], removing index 1
                                // moves the second 3 to index 1, and i-- followed by i++ checks it
                                // again.
                                if (Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.list[i].type  ==3)
                                {
                                    Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.list.Remove(Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.list[i]);
                                    i--;
                                }
                            }
                            UpdateGetRedPacketList(Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.list);
                        }
                        else
                        {
                            // With neither top tab on, nothing is drawn.
                            return;
                        }
                    }
                }
                else if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_7)
                {
                    if (tog_Record.value)
                    {
                        if (togWorld.value)
                        {
                            UpdateSendRedPacketList(Singleton<RedPacketMode>.Instance.WorldSendPacketMsg.list);
                        }
                        else if (togGuild.value)
                        {
                            UpdateSendRedPacketList(Singleton<RedPacketMode>.Instance.GuildSendPacketMsg.list);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
                {
                    showMyAcount();
                }
            }
        }

        private void OnleftFunctionChange(bool state)
        {
            // Each toggle change fires for the tab turning off as well; only the call for the tab
            // turning on does any work.
            if (state == false) return;
            // The scroll view is reset before the visible panel changes, so a new list does not
            // open at the previous list's scroll offset.
            scrollView.ResetPosition();
            sendRedPacketGo.SetActive(UIToggle.current == tog_Send);
            RedPacketsList.SetActive(UIToggle.current != tog_Send);
            if (UIToggle.current == tog_Send)
            {
                None.SetActive(false);
                // Opening the send form resets the count field and its hint to the limits of the
                // current channel.
                UpdateInputMax();
            }
            else if (UIToggle.current == tog_Rob)
            {
                if (togWorld.value)
                {
                    // Springs the list panel to the fixed position (-57, 6, 0) with strength 8
                    // before page 1 of the grab list for this channel is requested.
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    //c_1256 [1|1|][]当天没有领取世界红包历史记录。
                    Singleton<RedPacketControl>.Instance.request8(1, 1);
                }
                else if (togGuild.value)
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    //c_1259 [1|1|][]当天没有领取公会红包 
                    Singleton<RedPacketControl>.Instance.request8(2, 1);
                }
            }
            else if (UIToggle.current == tog_Record)
            {
                //自己没有的发送或领取红包记录。
                if (togWorld.value)
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    // Page 1 of the player's sent-packet records is requested with channel 1 for
                    // world and 2 for guild, the same channel numbers request8 uses.
                    Singleton<RedPacketControl>.Instance.request7(1, 1);
                }
                else if (togGuild.value)
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    Singleton<RedPacketControl>.Instance.request7(2, 1);
                }
            }
            // The red dot is recomputed from the rows that are still active after the switch.
            CheckRedPointInTog();
        }

        /// <summary>
        /// Redraws the sent-record list: it hides every pooled row, shows None and stops if the
        /// list is empty, fills one row per entry, cloning the template when the pool is short,
        /// then shows the paging row unless the mode reports the last page.
        /// </summary>
        private void UpdateSendRedPacketList(List<PSendRedPacket> list)
        {
            // The paging row is hidden first, so an empty list leaves neither rows nor a paging
            // row showing.
            addMore.SetActive(false);
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }
            if (list.Count == 0)
            {
                None.SetActive(true);
                return;
            }
            else
            {
                None.SetActive(false);
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (i < (list.Count))
                {
                    RedPacketItem item = null;
                    if (i < ItemList.Count)
                    {
                        item = ItemList[i];
                    }
                    else
                    {
                        // Example: with 3 pooled rows and a list of 5 entries, rows 0 to 2 are
                        // reused and two clones of PacketItem are added under the grid and
                        // appended to the pool.
                        item = NGUITools.AddMissingComponent<RedPacketItem>(NGUITools.AddChild(this.Grid.gameObject, PacketItem.gameObject));
                        ItemList.Add(item);
                    }
                    // Init runs before SetInfo on every row, including reused ones, so each row is
                    // set up again before it takes new data.
                    item.Init();
                    item.SetInfo(list[i]);
                    ItemList[i].gameObject.SetActive(true);
                }
            }
            if (togWorld.value)
            {
                // The world and guild channels keep separate last-page flags in the mode for sent
                // records.
                if (Singleton<RedPacketMode>.Instance.isWorldSendMaxPage)
                {
                    addMore.SetActive(false);
                }
                else
                {
                    addMore.SetActive(true);
                }
            }
            else if (togGuild.value)
            {
                if (Singleton<RedPacketMode>.Instance.isGuildSendMaxPage)
                {
                    addMore.SetActive(false);
                }
                else
                {
                    addMore.SetActive(true);
                }
            }

            int total = Grid.transform.childCount;
            // Moves the paging row to the last sibling index so Grid.Reposition lays it out after
            // all rows, clones included; with 7 children it goes to index 6.
            addMore.transform.SetSiblingIndex(total - 1);
            Grid.Reposition();
            // Rows were just rebuilt, so the grab-tab red dot is checked again.
            CheckRedPointInTog();
        }

        /// <summary>
        /// Same pooling and paging steps as UpdateSendRedPacketList, but for received packets and
        /// the mode's grab last-page flags.
        /// </summary>
        private void UpdateGetRedPacketList(List<PRecvRedPacket> list)
        {
            addMore.SetActive(false);
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }
            if (list.Count == 0)
            {
                None.SetActive(true);
                return;
            }
            else
            {
                None.SetActive(false);
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (i < (list.Count))
                {
                    RedPacketItem item = null;
                    if (i < ItemList.Count)
                    {
                        item = ItemList[i];
                    }
                    else
                    {
                        item = NGUITools.AddMissingComponent<RedPacketItem>(NGUITools.AddChild(this.Grid.gameObject, PacketItem.gameObject));
                        ItemList.Add(item);
                    }
                    item.Init();
                    item.SetInfo(list[i]);
                    ItemList[i].gameObject.SetActive(true);
                }
                else
                {
                    ItemList[i].gameObject.SetActive(false);
                }
            }
            if (togWorld.value)
            {
                if (Singleton<RedPacketMode>.Instance.isWorldGetMaxPage)
                {
                    addMore.SetActive(false);
                }
                else
                {
                    addMore.SetActive(true);
                }
            }
            else if (togGuild.value)
            {
                if (Singleton<RedPacketMode>.Instance.isGuildGetMaxPage)
                {
                    addMore.SetActive(false);
                }
                else
                {
                    addMore.SetActive(true);
                }
            }

            int total = Grid.transform.childCount;
            addMore.transform.SetSiblingIndex(total - 1);
            Grid.Reposition();
            CheckRedPointInTog();
        }

        /// <summary>
        /// Last top tab that was accepted; used to switch back to world when a player with no guild
        /// clicks the guild tab.
        /// </summary>
        private UIToggle oldCurrent;
        private void OnLeftToggleChange(bool state)
        {
            if (state == false) return;
            // A guildId of 0 means the player has no guild, so the guild tab shows a message and,
            // if world was the previous tab, world is turned on again. While oldCurrent is still
            // null, nothing is switched back.
            if (MeVo.instance.guildId == 0 && UIToggle.current == togGuild)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_200"));
                if (oldCurrent == togWorld)
                {
                    togWorld.value = true;
                }
                return;
            }
            if (UIToggle.current == togWorld)
            {
                // The title text depends only on the top tab.
                txtTitle.text = LanguageManager.GetWord("RedPacketView_300");
            }
            else if (UIToggle.current == togGuild)
            {
                txtTitle.text = LanguageManager.GetWord("RedPacketView_400");
            }
            scrollView.ResetPosition();
            // Recorded only after the guild check passes, so oldCurrent always holds a tab that
            // was accepted.
            oldCurrent = UIToggle.current;

            // Rows from the other channel are hidden at once, so they do not show while the new
            // channel's reply is pending.
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }

            // Switching to the grab tab fires OnleftFunctionChange, which sends the request
            // itself; when the grab tab is already on, its value does not change, so the page-1
            // request is sent here instead.
            if (!tog_Rob.value)
            {
                tog_Rob.value = true;
            }
            else
            {
                if (togWorld.value)
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    Singleton<RedPacketControl>.Instance.request8(1, 1);
                }
                else if (togGuild.value)
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, new Vector3(-57f, 6f, 0f), 8f);
                    Singleton<RedPacketControl>.Instance.request8(2, 1);
                }
            }
            CheckRedPointInTog();
            // The count limit depends on the channel, so it is recomputed on every top-tab change.
            UpdateInputMax();

        }
        #endregion
        #region 红包发送项

        /// <summary>
        /// Fills one record row from either a sent packet (PSendRedPacket) or a received one
        /// (PRecvRedPacket). Sent rows show the received/total count and the amount; received rows
        /// show the sender's name and a colored status. The row's name stores the index and packet
        /// id for the click handlers.
        /// </summary>
        private void setRecordGridItem(GameObject item, object data, int index)
        {
            item.SetActive(true);

            UILabel lblType = NGUITools.FindInChild<UILabel>(item, "type");
            UILabel lblTime = NGUITools.FindInChild<UILabel>(item, "time");
            UILabel lblFrom_To = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel lblMoney = NGUITools.FindInChild<UILabel>(item, "money");
            UILabel lblStatus = NGUITools.FindInChild<UILabel>(item, "status");
            UISprite tips = NGUITools.FindInChild<UISprite>(item, "tips");
            UISprite iconMoney = NGUITools.FindInChild<UISprite>(item, "money/icon");
            NGUITools.SetActive(tips, false);
            // The runtime type of data picks the layout; anything other than PRecvRedPacket is
            // cast to PSendRedPacket.
            bool isRecv = data is PRecvRedPacket;
            if (!isRecv)
            {
                NGUITools.SetActive(lblMoney, true);
                NGUITools.SetActive(lblStatus, false);
                PSendRedPacket msg = (PSendRedPacket)data;
                lblType.text = Singleton<RedPacketMode>.Instance.GetTypeDesc(msg.type);
                lblTime.text = TimeUtil.GetTimeYyyymmdd(msg.time);
                lblFrom_To.text = string.Format(LanguageManager.GetWord("RedPacketView_600"),msg.recvNum,msg.packetNum);
                lblFrom_To.GetComponent<UIWidgetContainer>().onClick = null;
                lblMoney.text = msg.money.ToString();
                iconMoney.spriteName = "hongbao";
                // The name is the index padded to four digits, a comma, then the packet id: index
                // 7 and packet 12345 give "0007,12345", which the click handlers split on the
                // comma.
                item.name = string.Format("{0:d4}", index) + "," + msg.packetId;
                item.GetComponent<UIWidgetContainer>().onClick = onSendGridItemClick;
            }
            else
            {
                NGUITools.SetActive(lblMoney, false);
                NGUITools.SetActive(lblStatus, true);
                PRecvRedPacket msg = (PRecvRedPacket)data;
                lblType.text = Singleton<RedPacketMode>.Instance.GetTypeDesc(msg.type);
                lblTime.text = TimeUtil.GetTimeYyyymmdd(msg.time);
                lblFrom_To.text = string.Format("【{0}】", msg.name);
                lblFrom_To.autoResizeBoxCollider = true;
                // recvState is cast to RedPacketStatus to choose the status word and its color
                // tag: green for CanGet, white for HadGet, red for NoLeft and DateOut; any other
                // value leaves the label text unchanged.
                switch ((RedPacketStatus)msg.recvState)
                {
                    case RedPacketStatus.CanGet:
                        lblStatus.text = string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("RedPacketView_700"));
                        break;
                    case RedPacketStatus.HadGet:
                        lblStatus.text = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("RedPacketView_800"));
                        break;
                    case RedPacketStatus.NoLeft:
                        lblStatus.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("RedPacketView_900"));
                        break;
                    case RedPacketStatus.DateOut:
                        lblStatus.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("RedPacketView_1000"));
                        break;
                    default:
                        break;
                }
                iconMoney.spriteName = "icon_bz_1";
                //是否可以领取.
                NGUITools.SetActive(tips, msg.recvState == 1);
                if (msg.recvState == 2)//是否已领取.
                {
                    NGUITools.SetActive(lblMoney, true);
                    NGUITools.SetActive(lblStatus, false);
                    lblMoney.text = msg.diam.ToString();
                }
                item.name = string.Format("{0:d4}", index) + "," + msg.packetId.ToString();
                item.GetComponent<UIWidgetContainer>().onClick = onRecevGridItemClick;
            }
        }

        private void onNameClick(GameObject go)
        {
            int index = int.Parse(go.transform.parent.name.Split(',')[0]);
            UInt64 roleId = Singleton<RedPacketMode>.Instance.RecvMsg.list[index].roleId;
            if (roleId == MeVo.instance.Id) return;
            Singleton<OtherInfoView>.Instance.OpenView(roleId);
        }

        private void onSendGridItemClick(GameObject go)
        {
            // Reads the packet id from the part after the comma in the row name and asks the
            // server for that sent packet's details.
            uint packetId = uint.Parse(go.name.Split(',')[1]);
            Singleton<RedPacketControl>.Instance.request4(packetId);
        }

        private void onRecevGridItemClick(GameObject go)
        {
            uint packetId = uint.Parse(go.name.Split(',')[1]);
            // Opens the grab view only if the packet is found in the mode's received data; the
            // blessing text is requested by request5 only when BlessWordsDic has no entry for this
            // packet yet.
            PRecvRedPacket data = Singleton<RedPacketMode>.Instance.GetRecvDataById(packetId);
            if (data != null)
            {
                Singleton<RedPacketRobView>.Instance.OpenView(data);
            }
            if (!Singleton<RedPacketMode>.Instance.BlessWordsDic.ContainsKey(packetId))
            {
                Singleton<RedPacketControl>.Instance.request5(packetId);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the right panel: the diamond balance from MeVo, the sent and received totals
        /// and best luck from MyRedPacketInfo, and the send limit from RedPacketMoney, each number
        /// wrapped in one color inside a line of another color.
        /// </summary>
        private void showMyAcount()
        {
            RedPacketInfoMsg_54_1 info = Singleton<RedPacketMode>.Instance.MyRedPacketInfo;
            txtMyNum.text = MeVo.instance.diamond.ToString();
            txtSend.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RedPacketView_1100"), ColorConst.Color1Text(info.sendMoney.ToString()), ColorConst.Color1Text(info.sendPacket.ToString())));
            txtReceive.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RedPacketView_1200"), new object[]{
                ColorConst.Color1Text(info.receiveDiam.ToString()),
                ColorConst.Color1Text(info.receiveGold.ToString()),
                ColorConst.Color1Text(info.receivePacket.ToString()),
                ColorConst.Color1Text(info.bestLuck.ToString())}));
            txtLimitNum.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RedPacketView_1300"), ColorConst.Color1Text(Singleton<RedPacketMode>.Instance.RedPacketMoney.ToString())));
        }

        /// <summary>
        /// Current upper bound on the packet count, used by the increase button and by the send
        /// checks.
        /// </summary>
        private int countInputMax = countInputMaxDef;

        /// <summary>
        /// Resets the count limit to 50, then on the guild tab replaces it with the guild's member
        /// count and writes a hint for the current channel. Finally it sets the count field to the
        /// smaller of the limit and 5.
        /// </summary>
        public void UpdateInputMax()
        {
            countInputMax = countInputMaxDef;

            if (this.togGuild.value)
            {
                // The 1 here only appears in the hint text; without a guild id, countInputMax
                // stays at 50.
                int max = 1;
                if (MeVo.instance.guildId > 0)
                {
                    max = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.memberNum;
                    countInputMax = max;
                }
                txtCountDesc.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RedPacketView_1400"), countInputMinDef, max));
            }
            else if (this.togWorld.value)
            {
                txtCountDesc.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RedPacketView_1500"), countInputMinDef, countInputMaxDef));
            }
            // Example: on the world tab the field becomes min(50, 5) = 5; in a guild of 3 members
            // it becomes 3, which the send check then refuses because it is below 5.
            iptCount.value = Math.Min(countInputMax, countInputMinDef).ToString();
        }

        #region 按钮控制代码
        void onIncreaseCount(GameObject go)
        {
            // An empty label counts as 0. Each click adds 5 up to countInputMax, so 12 becomes 17,
            // and 48 with a limit of 50 becomes 50.
            int value = string.IsNullOrEmpty(iptCount.label.text) ? 0 : int.Parse(iptCount.label.text);
            value += countInputMinDef;
            value = Math.Min(value, countInputMax);
            iptCount.value = value.ToString();
        }
        void onDecreaseCount(GameObject go)
        {
            // Each click removes 5 and never goes below 5, so 7 becomes 5 and an empty field also
            // becomes 5.
            int value = string.IsNullOrEmpty(iptCount.label.text) ? 0 : int.Parse(iptCount.label.text);
            value -= countInputMinDef;
            value = Math.Max(value, countInputMinDef);
            iptCount.value = value.ToString();
        }
        void onIncreaseMoney(GameObject go)
        {
            // The amount goes up in steps of 50, capped at 10000: 100 becomes 150, and 9980
            // becomes 10000.
            int value = string.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : int.Parse(iptTotalMoney.label.text);
            value += countInputMaxDef;
            value = Math.Min(value, moneyInputMaxDef);
            iptTotalMoney.value = value.ToString();    
        }
        void onDecreaseMoney(GameObject go)
        {
            // The amount goes down in steps of 50 and is never less than 10: 40 becomes 10.
            int value = string.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : int.Parse(iptTotalMoney.label.text);
            value -= countInputMaxDef;
            value = Math.Max(value, moneyInputMinDef);
            iptTotalMoney.value = value.ToString();    
        }

        void onBtnSendClick(GameObject go)
        {
            // The channel byte is 1 for world and 2 for guild; if neither top tab is on, nothing
            // is sent.
            byte type;
            if (togWorld.value)
            {
                type = 1;
            }
            else if (togGuild.value)
            {
                type = 2;
            }
            else
            {
                return;
            }
            // A guild smaller than 5 members can never reach the minimum count, so sending is
            // refused with a message.
            if (countInputMax < countInputMinDef && togGuild.value)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_1600"), countInputMinDef));
                return;
            }    
            if (string.IsNullOrEmpty(iptCount.label.text))
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1700"));
                return;
            }
            if (string.IsNullOrEmpty(iptTotalMoney.label.text))
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1800"));
                return;
            }
            // Each failed check corrects the field to the nearest allowed value, shows a message
            // and returns, so the player must press send again. Example: a count of 3 becomes 5.
            int count = int.Parse(iptCount.label.text);
            if (count < 5)
            {
                count = 5;
                iptCount.value = count.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_1900"), count));
                return;
            }
            // Example: a count of 60 on the world tab becomes 50; in a guild of 20 members it
            // becomes 20.
            if (count > countInputMax)
            {
                count = countInputMax;
                iptCount.value = count.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2000"), count));
                return;
            }
            int money = int.Parse(iptTotalMoney.label.text);
            if (money > moneyInputMaxDef)
            {
                money = moneyInputMaxDef;
                iptTotalMoney.value = money.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2100"), money));
                return;
            }
            // The amount floor is the larger of 10 and the count. With count 20 and amount 15 the
            // floor is 20, which equals the count, so the count-based message is shown and the
            // amount becomes 20. With count 5 and amount 8 the floor is 10, the message names 10,
            // and the amount becomes 10.
            if (money < Math.Max(moneyInputMinDef, count))//最低1钻.
            {
                if (count == Math.Max(moneyInputMinDef, count))
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2200")));
                }
                else
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2300"), moneyInputMinDef));
                }
                money = Math.Max(moneyInputMinDef, count);
                iptTotalMoney.value = money.ToString();
                return;
            }
            // RedPacketMoney is the same ceiling shown in the limit line of the right panel; an
            // amount above it is refused without changing the field.
            if (money > Singleton<RedPacketMode>.Instance.RedPacketMoney)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2400")));
                return;
            }
            string carry = string.Format(LanguageManager.GetWord("RedPacketView_2500"),iptTotalMoney.value);

            //弹出确定取消框。
            ConfirmMgr.Instance.ShowOkCancelAlert2(carry, "RedPacket", () =>
            {
                string hongbaoMsg = iptWords.label.text;
                // Line breaks are removed and the text is passed through the chat filter before it
                // goes into request2 with the channel, amount and count.
                hongbaoMsg = hongbaoMsg.Replace("\n", string.Empty);
                hongbaoMsg = Singleton<ChatView>.Instance.FilterContent(hongbaoMsg);
                Singleton<RedPacketControl>.Instance.request2(type, uint.Parse(iptTotalMoney.value), byte.Parse(iptCount.value), hongbaoMsg);
            });
        }

        /// <summary>
        /// Asks for the next page of the list that is showing: the stored page plus one, or page 1
        /// if no reply has arrived yet. A stored page of 2 requests page 3. request8 serves the
        /// grab lists and request7 the sent records, with 1 for world and 2 for guild.
        /// </summary>
        private void AddMore(GameObject obj)
        {
            if (tog_Rob.value)
            {
                if (togWorld.value)
                {
                    //c_1256 [1|1|][]当天没有领取世界红包历史记录。
                    Singleton<RedPacketControl>.Instance.request8(1, Singleton<RedPacketMode>.Instance.WorldGetPacketMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.WorldGetPacketMsg.page + 1));
                }
                else if (togGuild.value)
                {
                    //c_1259 [1|1|][]当天没有领取公会红包
                    Singleton<RedPacketControl>.Instance.request8(2, Singleton<RedPacketMode>.Instance.GuildGetPacketMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.GuildGetPacketMsg.page + 1));
                }
            }
            else if (tog_Record.value)
            {
                if (togWorld.value)
                {
                    //c_1255 [1|1|][]获得发送世界红包记录
                    Singleton<RedPacketControl>.Instance.request7(1, Singleton<RedPacketMode>.Instance.WorldSendPacketMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.WorldSendPacketMsg.page + 1));
                }
                else if (togGuild.value)
                {
                    //c_1258 [1|1|][]获得发送公会红包记录
                    Singleton<RedPacketControl>.Instance.request7(2, Singleton<RedPacketMode>.Instance.GuildSendPacketMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.GuildSendPacketMsg.page + 1));
                }
            }
        }
        #endregion

        #region Update注册机...
        public override void Update()
        {
            // Every frame, the red dots on the world and guild tabs follow the mode's pending-grab
            // flags, then the base update runs.
            NGUITools.SetActive(hhhd_world, Singleton<RedPacketMode>.Instance.isShowWorldGetRedPacket);
            NGUITools.SetActive(hhhd_guild, Singleton<RedPacketMode>.Instance.isShowGuildGetRedPacket);
            base.Update();
        }

        #endregion
        private void updateTips()
        {
            bool isTips = false;
            foreach (var item in Singleton<RedPacketMode>.Instance.RecvMsg.list)
            {
                if (item.recvState == 1)
                {
                    isTips = true;
                    break;
                }
            }
        }
    }
}
