/*
 * Keeps the client's red packet state from server messages and calls DataUpdate with one of the
 * UPDATE_CODE values after each change, so views know what to redraw. Sent and received histories
 * are kept per channel: msg.type 1 goes to the World copies and any other type to the Guild
 * copies. A page 1 message replaces the stored one, and a later page is appended only when it
 * directly follows the last stored page. RedPacketTipsIdList drives the main-view red point, and
 * IDs leave it through packet details, rob results, all-grabbed notices or a full clear. RobOver
 * then updates the detail, history and self-receipt records in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The update codes below are the values passed to DataUpdate; no code 2 is defined, so
    /// listeners switch on 0, 1 and 3 to 8.
    /// </summary>
    class RedPacketMode : BaseMode<RedPacketMode>
    {
        /// <summary>
        /// 红包数量刷新
        /// </summary>
        public readonly int UPDATE_CODE_0 = 0;
        /// <summary>
        /// 红包信息刷新
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        /// <summary>
        /// 显示和隐藏主界面图标
        /// </summary>
        public readonly int UPDATE_CODE_3 = 3;
        /// <summary>
        /// 红包详情显示
        /// </summary>
        public readonly int UPDATE_CODE_4 = 4;
        /// <summary>
        /// 祝福语刷新
        /// </summary>
        public readonly int UPDATE_CODE_5 = 5;
        /// <summary>
        /// 所有人手气最佳
        /// </summary>
        public readonly int UPDATE_CODE_6 = 6;
        /// <summary>
        /// 发出的红包数据刷新
        /// </summary>
        public readonly int UPDATE_CODE_7 = 7;
        /// <summary>
        /// 收到的红包数据刷新
        /// </summary>
        public readonly int UPDATE_CODE_8 = 8;

        /// <summary>
        /// 是否显示抢红包按钮
        /// </summary>
        public bool isShowRobBtn = true;
        /// <summary>
        /// 是否响应红包点击事件
        /// </summary>
        public bool isRedPointClick = true;

        /// <summary>
        /// Both accessors pass straight through to the base property; the main-view red point is
        /// decided separately by ShowMainViewTips from the tips list.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }

            set
            {
                base.ShowTips = value;
               
            }
        }
        /// <summary>
        /// 是否显示主界面红包图片上的红点
        /// </summary>
        public bool ShowMainViewTips
        {
            get
            {                
                // Derived on every read: one or more stored IDs turns the red point on, and an
                // empty list turns it off.
                return RedPacketTipsIdList.Count > 0;
            }
        }

        private uint _redPacketMoney;
        public uint RedPacketMoney
        {
            get
            {
                return _redPacketMoney;
            }

            // The setter is private, so the balance changes only through UpdateRedPacketMoney,
            // which also raises UPDATE_CODE_0.
            private set
            {
                _redPacketMoney = value;
            }
        }
        

        /// <summary>
        /// Replaced as a whole by UpdateMyRedPacketInfo rather than merged field by field.
        /// </summary>
        public RedPacketInfoMsg_54_1 MyRedPacketInfo = new RedPacketInfoMsg_54_1();

        //红包详情
        public RedPacketSendInfoMsg_54_7 SendMsg = new RedPacketSendInfoMsg_54_7();
        /// <summary>
        /// RobOver appends a self-receipt record to this list when the player grabs from their own
        /// detail packet, and DelRecvDataById removes entries by packet ID.
        /// </summary>
        public RedPacketRecvInfoMsg_54_8 RecvMsg = new RedPacketRecvInfoMsg_54_8();

        /// <summary>
        /// Keyed by packet ID; both the details message and the blessing message write here, and
        /// the later write for the same ID overwrites the earlier one.
        /// </summary>
        public Dictionary<uint, string> BlessWordsDic = new Dictionary<uint, string>();
        /// <summary>
        /// The packet shown in the details view, set by UpdateRedPacketDetails; RobOver changes its
        /// state and amount when its packetId matches the grabbed ID.
        /// </summary>
        public PRecvRedPacket recvRedPacket = new PRecvRedPacket();

        /// <summary>
        /// Stays null until the first UpdateEveryOneLucky call. That method reads packetId from it
        /// unless msg.page is 1, so the first message it receives needs page 1.
        /// </summary>
        public RedPacketShowRoleLuckMsg_54_6 EveryOneLuckyData;

        /// <summary>
        /// 保存可抢取或领取的红包ID, 长度大于0时显示红点
        /// </summary>
        public List<uint> RedPacketTipsIdList = new List<uint>();
        #region 整理数据
        /// <summary>
        /// 发出的红包数据
        /// </summary>
        public RedPacketSendInfoMsg_54_7 WorldSendPacketMsg = new RedPacketSendInfoMsg_54_7();
        /// <summary>
        /// Used for every msg.type other than 1, so any non-world type is treated as guild.
        /// </summary>
        public RedPacketSendInfoMsg_54_7 GuildSendPacketMsg = new RedPacketSendInfoMsg_54_7();

        /// <summary>
        /// Set to true when the stored page reaches totalPage after a replace or merge, e.g. page 3
        /// of totalPage 3; false while more pages remain.
        /// </summary>
        public bool isWorldSendMaxPage;
        public bool isGuildSendMaxPage;

        /// <summary>
        /// 收到的红包数据
        /// </summary>
        public RedPacketRecvInfoMsg_54_8 WorldGetPacketMsg = new RedPacketRecvInfoMsg_54_8();
        public RedPacketRecvInfoMsg_54_8 GuildGetPacketMsg = new RedPacketRecvInfoMsg_54_8();

        public List<PRecvRedPacket> WorldList = new List<PRecvRedPacket>();
        public List<PRecvRedPacket> GuildList = new List<PRecvRedPacket>();
        public bool isWorldGetMaxPage;
        public bool isGuildGetMaxPage;

        public bool isShowWorldhhhd;
        public bool isShowGuildhhhd;

        public bool isShowWorldGetRedPacket
        {
            get
            {
                // Recomputed on each read by scanning the world received list for an entry with
                // recvState 1.
                return CheckIsHaveWorldCanGet();
            }
        }
        public bool isShowGuildGetRedPacket
        {
            get
            {
                return CheckIsHaveGuildCanGet();
            }
        }
        #endregion
        /// <summary>
        /// 是否红包列表关闭过
        /// </summary>
        public bool IsRedPacketTipsClose = false;

        //是否显示红包主界面图标
        public bool isShowRedPacket
        {
            get
            {
                // The icon shows when either channel holds a packet with recvState 1; the guild
                // side also needs a nonzero guildId and ignores type 3 entries.
                return isShowGuildGetRedPacket || isShowWorldGetRedPacket;
            }
        }

        //1.用户红包信息
        public void UpdateRedPacketMoney(uint num)
        {
            RedPacketMoney = num;
            DataUpdate(UPDATE_CODE_0);
        }

        //2.红包信息
        public void UpdateMyRedPacketInfo(RedPacketInfoMsg_54_1 data)
        {
            MyRedPacketInfo = data;
            DataUpdate(UPDATE_CODE_1);
        }

        //3.更新红包提示列表
        public void UpdateRedPakectTipsList(List<uint> list)
        {
            // The caller's list is stored by reference, so later removals made here also change
            // that same list object.
            RedPacketTipsIdList = list;
            DataUpdate(UPDATE_CODE_3);
        }

        //4.更新红包详情
        public void UpdateRedPacketDetails(RedPacketPacketInfoMsg_54_4 data)
        {
            recvRedPacket = data.packet;

            // A packet whose recvState is still 1 keeps its red point; any other state takes its
            // ID off the tips list, which raises UPDATE_CODE_3 only if the ID was present.
            if (data.packet.recvState != 1)
            {
                RemoveRedPacketTipsData(data.packet.packetId);
            }

            // The blessing text that comes with the details overwrites any text stored earlier for
            // this packet ID.
            updateBlessWordsDic(data.packet.packetId, data.blessWords);

            DataUpdate(UPDATE_CODE_4);
        }

        //5.更新留言信息
        public void UpdateBlessWords(RedPacketBlessWordsMsg_54_5 data)
        {
            updateBlessWordsDic(data.packetId, data.blessWords);

            DataUpdate(UPDATE_CODE_5);
        }

        //6.更新手气最佳信息
        public void UpdateEveryOneLucky(RedPacketShowRoleLuckMsg_54_6 msg)
        {
            // Page 1, or a page for a different packet, restarts the stored data. Otherwise a page
            // is merged only if it directly follows the stored one: with page 2 stored, page 3
            // merges, while page 2 again or page 5 is dropped.
            if (msg.page == 1 || msg.packetId != EveryOneLuckyData.packetId)
            {
                EveryOneLuckyData = msg;
            }
            else
            {
                if (EveryOneLuckyData.page + 1 != msg.page)
                {
                    // Returning here also skips DataUpdate, so a dropped page sends no
                    // UPDATE_CODE_6.
                    return;
                }
                EveryOneLuckyData.page = msg.page;
                EveryOneLuckyData.totalPage = msg.totalPage;
                EveryOneLuckyData.bestId = msg.bestId;
                EveryOneLuckyData.recvNum = msg.recvNum;
                EveryOneLuckyData.totalNum = msg.totalNum;
                // The new entries are appended without a duplicate check; the send and receive
                // lists use a Contains check instead.
                EveryOneLuckyData.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_6);
        }

        private void updateBlessWordsDic(uint key, string value)
        {
            BlessWordsDic[key] = value;
        }

        public void UpdateSendRedPacketList(RedPacketSendInfoMsg_54_7 msg)
        {
            // Type 1 goes to the world copy; any other type goes to the guild copy. Both branches
            // follow the same replace-or-append rules.
            if (msg.type == 1)
            {
                if (msg.page == 1)
                {
                    WorldSendPacketMsg = msg;
                    // If the first page is also the last, e.g. page 1 of totalPage 1, the max-page
                    // flag is set so no further pages need requesting.
                    if (WorldSendPacketMsg.page == WorldSendPacketMsg.totalPage)
                    {
                        isWorldSendMaxPage = true;
                    }
                    else
                    {
                        isWorldSendMaxPage = false;
                    }
                }
                else
                {
                    // Only the next page in sequence is accepted: with page 2 stored, only page 3
                    // merges. A repeated or skipped page returns without raising UPDATE_CODE_7.
                    if (WorldSendPacketMsg.page + 1 != msg.page)
                    {
                        return;
                    }
                    else
                    {
                        WorldSendPacketMsg.page = msg.page;
                        WorldSendPacketMsg.totalPage = msg.totalPage;
                        if (WorldSendPacketMsg.page == WorldSendPacketMsg.totalPage)
                        {
                            isWorldSendMaxPage = true;
                        }
                        else
                        {
                            isWorldSendMaxPage = false;
                        }
                        for (int i = 0; i < msg.list.Count; i++)
                        {
                            // Entries already in the stored list, as judged by List.Contains, are
                            // skipped, so a repeated entry is not listed twice.
                            if (!WorldSendPacketMsg.list.Contains(msg.list[i]))
                                WorldSendPacketMsg.list.Add(msg.list[i]);
                        }
                    }
                }
                // The sort runs after both the replace and the merge paths, so the list is always
                // ordered by packetId with higher IDs first.
                WorldSendPacketMsg.list.Sort(SortSendList);
               
            }
            else
            {
                if (msg.page == 1)
                {
                    GuildSendPacketMsg = msg;
                    if (GuildSendPacketMsg.page == GuildSendPacketMsg.totalPage)
                    {
                        isGuildSendMaxPage = true;
                    }
                    else
                    {
                        isGuildSendMaxPage = false;
                    }
                }
                else
                {
                    if (GuildSendPacketMsg.page + 1 != msg.page)
                    {
                        return;
                    }
                    else
                    {
                        GuildSendPacketMsg.page = msg.page;
                        GuildSendPacketMsg.totalPage = msg.totalPage;
                        if (GuildSendPacketMsg.page == GuildSendPacketMsg.totalPage)
                        {
                            isGuildSendMaxPage = true;
                        }
                        else
                        {
                            isGuildSendMaxPage = false;
                        }
                        for (int i = 0; i < msg.list.Count; i++)
                        {
                            if (!GuildSendPacketMsg.list.Contains(msg.list[i]))
                                GuildSendPacketMsg.list.Add(msg.list[i]);
                        }
                    }
                }
                GuildSendPacketMsg.list.Sort(SortSendList);
            }
            DataUpdate(UPDATE_CODE_7);
        }

        /// <summary>
        /// True when any world received packet still has recvState 1; this is the same test
        /// CheckIsHaveWorldCanGet makes.
        /// </summary>
        private bool UpdateWorldhhhdState()
        {
            for (int i = 0; i < WorldGetPacketMsg.list.Count; i++)
            {
                if (WorldGetPacketMsg.list[i].recvState == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private bool UpdateGuildhhhdState()
        {
            for (int i = 0; i < GuildGetPacketMsg.list.Count; i++)
            {
                if (GuildGetPacketMsg.list[i].recvState == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Received-history counterpart of UpdateSendRedPacketList, with the same type split and
        /// page rules; it ends by raising UPDATE_CODE_8.
        /// </summary>
        public void UpdateRecvRedPacketList(RedPacketRecvInfoMsg_54_8 msg)
        {
            if (msg.type == 1)
            {
                if (msg.page == 1)
                {
                    WorldGetPacketMsg = msg;
                    if (WorldGetPacketMsg.page == WorldGetPacketMsg.totalPage)
                    {
                        isWorldGetMaxPage = true;
                    }
                    else
                    {
                        isWorldGetMaxPage = false;
                    }
                }
                else
                {
                    if (WorldGetPacketMsg.page + 1 != msg.page)
                    {
                        return;
                    }
                    else
                    {
                        WorldGetPacketMsg.page = msg.page;
                        WorldGetPacketMsg.totalPage = msg.totalPage;
                        if (WorldGetPacketMsg.page == WorldGetPacketMsg.totalPage)
                        {
                            isWorldGetMaxPage = true;
                        }
                        else
                        {
                            isWorldGetMaxPage = false;
                        }
                        for (int i = 0; i < msg.list.Count; i++)
                        {
                            if (!WorldGetPacketMsg.list.Contains(msg.list[i]))
                                WorldGetPacketMsg.list.Add(msg.list[i]);
                        }
                    }
                }
                WorldGetPacketMsg.list.Sort(SortGetList);
                UpdateWorldhhhdState();
            }
            else
            {
                if (msg.page == 1)
                {
                    GuildGetPacketMsg = msg;
                    if (GuildGetPacketMsg.page == GuildGetPacketMsg.totalPage)
                    {
                        isGuildGetMaxPage = true;
                    }
                    else
                    {
                        isGuildGetMaxPage = false;
                    }
                }
                else
                {
                    if (GuildGetPacketMsg.page + 1 != msg.page)
                    {
                        return;
                    }
                    else
                    {
                        GuildGetPacketMsg.page = msg.page;
                        GuildGetPacketMsg.totalPage = msg.totalPage;
                        if (GuildGetPacketMsg.page == GuildGetPacketMsg.totalPage)
                        {
                            isGuildGetMaxPage = true;
                        }
                        else
                        {
                            isGuildGetMaxPage = false;
                        }
                        for (int i = 0; i < msg.list.Count; i++)
                        {
                            // When guild pages are merged, type 3 entries are left out. A page 1
                            // replacement keeps the message list as received, and
                            // CheckIsHaveGuildCanGet filters type 3 again.
                            if (!GuildGetPacketMsg.list.Contains(msg.list[i]) && msg.list[i].type != 3)
                                GuildGetPacketMsg.list.Add(msg.list[i]);
                        }
                    }
                }
                GuildGetPacketMsg.list.Sort(SortGetList);
                UpdateGuildhhhdState();
            }
            DataUpdate(UPDATE_CODE_8);
        }
        /// <summary>
        /// A linear search for the ID in the tips list; false for an empty list.
        /// </summary>
        private bool IsRedPacketTipsData(uint id)
        {
            for (int i = 0; i < RedPacketTipsIdList.Count; i++)
            {
                if (RedPacketTipsIdList[i] == id)
                {
                    return true;
                }
            }
            return false;
        }
        private void RemoveRedPacketTipsData(uint id)
        {
            for (int i = 0; i < RedPacketTipsIdList.Count; i++)
            {
                if (RedPacketTipsIdList[i] == id)
                {
                    // Only the first matching entry is removed, and the loop exits at once.
                    // UPDATE_CODE_3 is raised only when something was actually removed.
                    RedPacketTipsIdList.Remove(RedPacketTipsIdList[i]);
                    DataUpdate(UPDATE_CODE_3);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears every tip at once and always raises UPDATE_CODE_3, even when the list was already
        /// empty.
        /// </summary>
        public void RemoveAllRedPacketTips()
        {
            RedPacketTipsIdList.Clear();
            DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// Orders by packetId with higher IDs first: for IDs 5 and 9, 9 comes before 5. For equal
        /// IDs the method returns 1 rather than 0.
        /// </summary>
        public int SortSendList(PSendRedPacket a,PSendRedPacket b)
        {
            if (a.packetId > b.packetId)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// The same descending packetId order, applied to received records.
        /// </summary>
        public int SortGetList(PRecvRedPacket a, PRecvRedPacket b)
        {
            if (a.packetId > b.packetId)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        private bool CheckIsHaveWorldCanGet()
        {
            for (int i = 0; i < WorldGetPacketMsg.list.Count; i++)
            {
                if (WorldGetPacketMsg.list[i].recvState == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckIsHaveGuildCanGet()
        {
            // A guildId of 0 makes the guild list count for nothing, so only world packets can
            // show the icon.
            if (MeVo.instance.guildId != 0)
            {
                for (int i = 0; i < GuildGetPacketMsg.list.Count; i++)
                {
                    if (GuildGetPacketMsg.list[i].type != 3 && GuildGetPacketMsg.list[i].recvState == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
            
        }

        /// <summary>
        /// Applies a grab result: a money value above 0 marks records as state 2 with that amount
        /// in diam, and 0 marks them as state 3. The ID also leaves the tips list.
        /// </summary>
        public void RobOver(uint id,uint money)
        {
            RemoveRedPacketTipsData(id);
            if (recvRedPacket != null && recvRedPacket.packetId == id)
            {
                if (money > 0)
                {
                    recvRedPacket.recvState = 2;
                    recvRedPacket.diam = money;
                }
                else
                {
                    recvRedPacket.recvState = 3;
                }
            }
            PRecvRedPacket recvdata = GetRecvDataById(id);
            if (recvdata != null)
            {
                if (money > 0)
                {
                    recvdata.recvState = 2;
                    recvdata.diam = money;
                }
                else
                {
                    recvdata.recvState = 3;
                }
                DataUpdate(UPDATE_CODE_8);
            }

            // The matching sent record gains one receipt, capped at packetNum. With packetNum 5
            // and recvNum already 5, the increment gives 6, which is clamped back to 5.
            PSendRedPacket senddata = GetSendDataById(id);
            if (senddata != null)
            {
                senddata.recvNum += 1;
                if (senddata.packetNum < senddata.recvNum)
                {
                    senddata.recvNum = senddata.packetNum;
                }
                DataUpdate(UPDATE_CODE_7);
            }
            // When the detail packet belongs to the player and matches this ID, a record built
            // from the player's own data is appended to RecvMsg.list. This list is separate from
            // the World and Guild received lists.
            if (recvRedPacket.roleId == MeVo.instance.Id && recvRedPacket.packetId == id)
            {
                PRecvRedPacket info = new PRecvRedPacket();
                info.packetId = id;
                info.type = recvRedPacket.type;
                info.time = recvRedPacket.time;
                info.packetNum = recvRedPacket.packetNum;
                info.roleId = MeVo.instance.Id;
                info.job = MeVo.instance.job;
                info.name = MeVo.instance.Name;
                info.diam = money;
                if (money > 0)
                {
                    info.recvState = 2;
                    info.diam = money;
                }
                else
                {
                    info.recvState = 3;
                }
                RecvMsg.list.Add(info);
                DataUpdate(UPDATE_CODE_8);
            }
        }

        /// <summary>
        /// Searches the world list first, then the guild list, and returns the first record with
        /// this ID, or null when neither list has it.
        /// </summary>
        public PSendRedPacket GetSendDataById(uint id)
        {
            for (int i = 0; i < WorldSendPacketMsg.list.Count; i++)
            {
                if (WorldSendPacketMsg.list[i].packetId == id)
                {
                    return WorldSendPacketMsg.list[i];
                }
            }
            for (int i = 0; i < GuildSendPacketMsg.list.Count; i++)
            {
                if (GuildSendPacketMsg.list[i].packetId == id)
                {
                    return GuildSendPacketMsg.list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The same world-first search over the received lists. The record returned is the stored
        /// instance, so RobOver's edits change the lists directly.
        /// </summary>
        public PRecvRedPacket GetRecvDataById(uint id)
        {
            for (int i = 0; i < WorldGetPacketMsg.list.Count; i++)
            {
                if (WorldGetPacketMsg.list[i].packetId == id)
                {
                    return WorldGetPacketMsg.list[i];
                }
            }
            for (int i = 0; i < GuildGetPacketMsg.list.Count; i++)
            {
                if (GuildGetPacketMsg.list[i].packetId == id)
                {
                    return GuildGetPacketMsg.list[i];
                }
            }
            return null;
        }

        public bool DelRecvDataById(uint id)
        {
            // Returning right after Remove means the enumerator is never advanced over the changed
            // list; advancing it would throw InvalidOperationException.
            foreach (var item in RecvMsg.list)
            {
                if (item.packetId == id)
                {
                    RecvMsg.list.Remove(item);
                    return true;
                }
            }
            return false;
        }

        public void RedPacketGrabbed(RedPacketAllGrabbedMsg_54_12 msg)
        {
            // RemoveRedPacketTipsData already does nothing when the ID is absent, so this check
            // only avoids a second scan. A packet grabbed by others loses its red point here.
            if (IsRedPacketTipsData(msg.packetId))
            {
                RemoveRedPacketTipsData(msg.packetId);
            }               
        }

        /// <summary>
        /// Maps a packet type to a localized word key: types 1 and 3 share one key, 4 and 5 share
        /// another, and any other type, 2 included, gets the default.
        /// </summary>
        public string GetTypeDesc(byte type)
        {
            if (type == 1 || type == 3)
            {
                return LanguageManager.GetWord("RedPacketMode_200");
            }
            else if (type == 4 || type == 5)
            {
                return LanguageManager.GetWord("RedPacketMode_300");
            }
            else
            {
                return LanguageManager.GetWord("RedPacketMode_100");
            }
        }
    }
}
