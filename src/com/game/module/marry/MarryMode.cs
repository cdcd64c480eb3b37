/*
 * Holds client-side marriage and wedding state from the server and turns it into UI notifications
 * and wedding scene staging. Server handlers such as MarryWeddingState, UpdateMarryRoomList,
 * UpdatePrayInfo and the invite methods store the incoming message or list. They then call
 * DataUpdate with one of the UPDATE_ ids so listening views can refresh. CurrentOrderID and
 * CurrentOrderType select the script name, couple positions, guest slots and firework pattern.
 * MarryStart ties these together: it stages the players on the map, hands the two partners to the
 * story system, hides the main view and restores everything in the story's completion callback.
 */
using System;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.vo;
using com.game.vo.currency;
using com.game.consts;
using Com.Game.Module.Closet;
using Com.Game.Module.Story;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.utils;
using com.elrinia.bases.display.vo;
using Assets.Scripts.com.game.module.Love;
using UnityEngine;
using com.game;
using com.elrinia.bases.display.character;
using com.game.module.map;
using com.game.module.test;
using com.game.module.main;
using com.game.module.Experience;
using com.game.module.effect;

namespace com.game.module.marry
{
    public class MarryMode : BaseMode<MarryMode>
    {
        public enum EMARRY_THEME
        {
            NONE,
            JP,
            EN,
            ZH,
        }
        
        /// <summary>
        /// Ids passed to DataUpdate so listeners can tell which part of the state changed; most
        /// handlers below send one of them, while UpdateGoldInfo, ClearRoom and OnPushRequest send
        /// none.
        /// </summary>
        public const int UPDATE_ORDERROOM = 1;
        public const int UPDATE_MARRY_STATE = 2;
        public const int UPDATE_PRAYINFO = 3;
        public const int UPDATE_WEDDINGS = 4;
        public const int UPDATE_INVITEDATA = 5;
        public const int UPDATE_INVITENUM = 6;
        public const int UPDATE_FIREWORKSINFO = 7;
        public const int UPDATE_CANDYPRICEINFO = 8;

        public const int UPDATE_SPRINKLETIME = 9;

        public const int UPDATE_LOVE_ONLINE = 21;
        public const int UPDATE_LOVE_INFO = 22;

        public const int UPDATE_ORDER_THEMES = 23;

        /// <summary>
        /// Wedding phases as read from MarryWeddingStateMsg.state; the checks below test the raw
        /// values 1 to 3, so Ready, Start and Starting count as an active wedding and End does not.
        /// </summary>
        public const int WeddingState_Ready = 1;
        public const int WeddingState_Start = 2;
        public const int WeddingState_Starting = 3;
        public const int WeddingState_End = 4;

        public const int UPDATE_WEDDING = 25;

        public readonly int UPDATE_REWARD_LOVE = 11;
        public readonly int UPDATE_RANK_LOVE = 12;

        public bool isMarryStroy = false;

        /// <summary>
        /// Rooms from the last UpdateMarryRoomList, sorted by roomId ascending; null until then and
        /// again after ClearRoom.
        /// </summary>
        public List<PCustomDataType.PMarryRoom> MarryRoomList { get; private set; }

        #region 婚宴婚恋信息

        /// <summary>
        /// Ids of the two partners of the current wedding, set from each MarryWeddingState message;
        /// used to pick the invite or pray view and to mark the couple during the story.
        /// </summary>
        public ulong MarryIdA { get; private set; }

        public ulong MarryIdB { get; private set; }

        public List<PCustomDataType.PMarryPartyActivity> marryRankList = new List<PCustomDataType.PMarryPartyActivity>();

        /// <summary>
        /// Shows the rewards of the first entry in marryRankList in the new-items alert, one
        /// addOneGoods call per reward, then addComplete to close the batch.
        /// </summary>
        public void GetRewardCallBack()
        {
            for (int i = 0; i < marryRankList[0].reward.Count; i ++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(marryRankList[0].reward[i].id,
                    marryRankList[0].reward[i].count, marryRankList[0].reward[i].bind);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        public List<uint> ids = new List<uint>();
        
        public byte myPos;
        
        public bool isfirstOpenLoveActivity = true;
        public uint LoveActivityID { get; set; }
        public uint LoveActivityRewardID { get; set; }
        
        public List<PCustomDataType.POrderParty> themes;
        /// <summary>
        /// Starting map id; replaced by msg.mapId on every MarryWeddingState and used as the scene
        /// to change to when the player accepts the prompt to go to the wedding.
        /// </summary>
        public uint marryMapId = 41000;
        /// <summary>
        /// CurrentOrderID picks the venue (1, 2 or 3) and CurrentOrderType the tier (1, 2 or 3);
        /// the switches below ignore any other value and keep whatever they produced before.
        /// </summary>
        public byte CurrentOrderID = 1;
        public byte CurrentOrderType = 1;
        
        public int[] langmanFree = new int[2];
        public int[] haohuaFree = new int[2];
        /// <summary>
        /// Replaces the theme list wholesale and notifies with UPDATE_ORDER_THEMES;
        /// GetMarryOrderTime reads this list.
        /// </summary>
        public void UpdateThemes(List<PCustomDataType.POrderParty> themes)
        {
            this.themes = themes;
            DataUpdate(UPDATE_ORDER_THEMES);
        }

        /// <summary>
        /// True only when the open-level check with id 298 passes and a nonzero LoveActivityID has
        /// been set.
        /// </summary>
        public bool IsOpenLoveActivity
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(298) && LoveActivityID != 0;
            }
        }
        public Proto.MarryPartyGoldInfoMsg_61_48 m_MarryGoldInfo;
        /// <summary>
        /// Stores the gold info message without raising any DataUpdate, so views must read
        /// m_MarryGoldInfo themselves.
        /// </summary>
        public void UpdateGoldInfo(Proto.MarryPartyGoldInfoMsg_61_48 msg)
        {
            m_MarryGoldInfo = msg;
        }
        
        /// <summary>
        /// Linear search of themes for the first entry whose theme equals id, returning its time;
        /// returns 0 when themes is null or nothing matches, so a stored time of 0 looks the same
        /// as no match.
        /// </summary>
        public uint GetMarryOrderTime(int id)
        {
            if(themes != null)
            {
                foreach(PCustomDataType.POrderParty theme in themes)
                {
                    if(theme.theme == id)
                    {
                        return theme.time;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 婚宴婚恋模式 前端用到的数据
        /// </summary>
        public bool ShowWeddingBtn
        {
            get
            {
                if (MarryWeddingStateMsg == null)
                {
                    return false;
                }
                // Same state set as OnMarryWeddingClick and the activity button in
                // MarryWeddingState; state 4 or any other value hides the button.
                return MarryWeddingStateMsg.state == 1 || MarryWeddingStateMsg.state == 2 || MarryWeddingStateMsg.state == 3;
            }
        }

        public EMARRY_THEME m_MarryTheme;
        public byte m_MarryType = 1;
        /// <summary>
        /// SysLove table, fetched on the first GetMarryLoveData call and reused afterwards.
        /// </summary>
        private List<SysLove> m_MarryData;

        /// <summary>
        /// Returns the first SysLove row matching both id and type, or null when none does.
        /// </summary>
        public SysLove GetMarryLoveData(uint id,uint type)
        {
            if (m_MarryData == null)
            {
                m_MarryData = BaseDataMgr.instance.GetDataListByType<SysLove>();
            }
            foreach(var m in m_MarryData)
            {
                if(m.id == id && m.type == type)
                {
                    return m;
                }
            }
            return null;
        }

        #endregion

        #region 婚礼1，2，3
        public bool onMarryStory = false;
        /// <summary>
        /// Script name chosen by getMarryJiaoben; starts empty and keeps its last value when the
        /// ids are out of range.
        /// </summary>
        public string MarryJiaoben = string.Empty;
        /// <summary>
        /// Grid cells {x, z} for partners A and B, set by getCurrentMarryIDMarryPoint; null until
        /// that runs.
        /// </summary>
        public int[] MarryIdAPoint = null;
        public int[] MarryIdBPoint = null;

        /// <summary>
        /// Guest standing cells for venue 1, 21 rows of {x, z}; SetAllPlayer gives the n-th player
        /// in playerList row n.
        /// </summary>
        private int[,] playerPoint1 = new int[21, 2]
        {
            {17,7},{20,9},{22,11},{22,13},{22,16},{22,22},{22,24},{22,26},{20,26},{22,9},{22,18},{24,9},{24,11},{24,13},{24,15},{23,17},{24,17},{24,19},{23,15},{23,19},{23,21}
        };

        private int[,] playerPoint2 = new int[21, 2]
        {
            {17,37},{17,38},{17,39},{17,40},{17,41},{18,53},{18,54},{18,55},{18,56},{18,57},{19,37},{19,38},{19,39},{19,40},{19,41},{20,53},{20,54},{20,55},{20,56},{20,57},{20,58}
        };

        private int[,] playerPoint3 = new int[21, 2]
        {
            {20,9},{20,10},{22,11},{22,12},{22,13},{22,14},{22,26},{22,26},{20,26},{22,27},{22,28},{23,29},{23,30},{21,9},{21,10},{21,11},{21,12},{21,13},{23,14},{23,26},{23,27}
        };

        /// <summary>
        /// Refers to one of the three playerPoint tables, chosen by getCurrentMarryIDPlayerPoint.
        /// </summary>
        public int[,] currentPoint;

        /// <summary>
        /// Builds the name from a venue part (Wedding, WeddingOu, WeddingZhong) and a tier suffix
        /// (none, -lang, -hao); for example CurrentOrderID 2 with CurrentOrderType 3 gives
        /// "WeddingOu-hao". Unknown combinations leave MarryJiaoben as it was.
        /// </summary>
        public void getMarryJiaoben()
        {
            switch (CurrentOrderID)
            {
                case 1:
                    switch (CurrentOrderType)
                    {
                        case 1:
                            MarryJiaoben = "Wedding";
                            break;

                        case 2:
                            MarryJiaoben = "Wedding-lang";
                            break;

                        case 3:
                            MarryJiaoben = "Wedding-hao";
                            break;

                        default:
                            break;
                    }
                    break;

                case 2:
                    switch (CurrentOrderType)
                    {
                        case 1:
                            MarryJiaoben = "WeddingOu";
                            break;

                        case 2:
                            MarryJiaoben = "WeddingOu-lang";
                            break;

                        case 3:
                            MarryJiaoben = "WeddingOu-hao";
                            break;

                        default:
                            break;
                    }
                    break;

                case 3:
                    switch (CurrentOrderType)
                    {
                        case 1:
                            MarryJiaoben = "WeddingZhong";
                            break;

                        case 2:
                            MarryJiaoben = "WeddingZhong-lang";
                            break;

                        case 3:
                            MarryJiaoben = "WeddingZhong-hao";
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the couple's cells for the venue; for ID 2, partner A stands at {65,33} and B at
        /// {65,34}. IDs other than 1 to 3 leave the previous arrays in place.
        /// </summary>
        public void getCurrentMarryIDMarryPoint()
        {
            switch (CurrentOrderID)
            {
                case 1:
                    MarryIdAPoint = new int[2] { 52, 4 };
                    MarryIdBPoint = new int[2] { 52, 6 };
                    break;

                case 2:
                    MarryIdAPoint = new int[2] { 65, 33 };
                    MarryIdBPoint = new int[2] { 65, 34 };
                    break;

                case 3:
                    MarryIdAPoint = new int[2] { 65, 5 };
                    MarryIdBPoint = new int[2] { 65, 6 };
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Selects the guest slot table for the venue; any other ID keeps the previous
        /// currentPoint.
        /// </summary>
        public void getCurrentMarryIDPlayerPoint()
        {
            switch (CurrentOrderID)
            {
                case 1:
                    currentPoint = playerPoint1;
                    break;

                case 2:
                    currentPoint = playerPoint2;
                    break;

                case 3:
                    currentPoint = playerPoint3;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Stops each player's walk, moves each to the next guest slot in playerList order and
        /// turns them to a yaw of -45 degrees.
        /// </summary>
        public void SetAllPlayer(bool bVisible)
        {
            int idx = 0;
            foreach (PlayerDisplay item in AppMap.Instance.playerList)
            {
                PlayerVo vo = item.GetMeVoByType<PlayerVo>();
                vo.Controller.StopWalk();

                getCurrentMarryIDPlayerPoint();
                // Only 21 slots exist; players past that are stacked on slot 0 and hidden along
                // with their name and title, and MarryStart's completion callback shows them
                // again.
                if (idx >= currentPoint.GetLength(0))
                {
                    // Cell to world: (cell + 0.5) * 0.62225395 puts the player at the cell centre,
                    // so slot {17,7} becomes x ≈ 10.89, z ≈ 4.67.
                    item.Pos((currentPoint[0, 0] + 0.5f) * 0.62225395f, (currentPoint[0, 1] + 0.5f) * 0.62225395f);
                    item.GoBase.SetActive(false);
                    item.Controller.SetGoNameVisible(false);
                    item.SetTitleVisible(false);
                }
                else
                {
                    item.Pos((currentPoint[idx, 0] + 0.5f) * 0.62225395f, (currentPoint[idx, 1] + 0.5f) * 0.62225395f);
                }

                if (item.Controller != null)
                {
                    Vector3 v3 = Vector3.zero;
                    v3.y = -45;
                    item.Controller.transform.eulerAngles = v3;
                }

                idx++;
            }
        }

        /// <summary>
        /// True only while IsOnMarryStroy holds and id is one of the two partners; outside the
        /// story every id returns false.
        /// </summary>
        public bool IsMarryPlayer(ulong id)
        {
            if (IsOnMarryStroy)
            {
                if (id == Singleton<MarryMode>.Instance.MarryIdA ||
                    id == Singleton<MarryMode>.Instance.MarryIdB)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs both a loaded MapParser reporting a marry map and onMarryStory, which MarryStart
        /// sets and its completion callback clears.
        /// </summary>
        public bool IsOnMarryStroy
        {
            get
            {
                if (MapParser.Instance != null)
                {
                    return MapParser.Instance.IsMarryMap && onMarryStory;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region 烟花

        /// <summary>
        /// Firework rows are {x cell, z cell, delay in seconds}; delays run from 0 to 1 in 0.2
        /// steps, so the bursts fan out over one second.
        /// </summary>
        private float[,] firePoints1 = new float[10, 3]
        {
            {22,15,0},{20,15,0.2f},{22,17,0.2f},{20,13,0.4f},{24,17,0.4f},{21,12,0.6f},{25,16,0.6f},{23,11,0.8f},{26,14,0.8f},{25,11,1}
        };

        private float[,] firePoints2 = new float[10, 3]
        {
            {17,42,0},{17,43,0.2f},{17,44,0.2f},{18,45,0.4f},{18,46,0.4f},{19,47,0.6f},{19,48,0.6f},{19,49,0.8f},{20,50,0.8f},{20,51,1}
        };

        public float[,] firePointsNew;

        /// <summary>
        /// Venue 3 reuses the venue 1 pattern; any other ID keeps the previous firePointsNew.
        /// </summary>
        private void GetFirePoints()
        {
            switch (CurrentOrderID)
            {
                case 1:
                    firePointsNew = firePoints1;
                    break;
                case 2:
                    firePointsNew = firePoints2;
                    break;
                case 3:
                    firePointsNew = firePoints1;
                    break;
            }
        }

        /// <summary>
        /// Schedules one effect per row with vp_Timer; x, z and t are declared inside the loop
        /// body, so each delegate captures its own row rather than the last one.
        /// </summary>
        public void UseFireworks()
        {
            GetFirePoints();

            for (int i = 0; i < firePointsNew.GetLength(0); i++)
            {
                // Same cell-centre conversion as SetAllPlayer, with the height fixed at 0.
                float x = (firePointsNew[i, 0] + 0.5f) * 0.62225395f;
                float z = (firePointsNew[i, 1] + 0.5f) * 0.62225395f;
                float t = firePointsNew[i, 2];
                vp_Timer.In(t, delegate ()
                {
                    EffectMgr.Instance.CreateMainEffect("20054", new Vector3(x, 0, z), true);
                });
            }
        }
        #endregion

        /// <summary>
        /// Updates the love fields on the matching map player's PlayerVo; if the role is not on the
        /// map it returns early and no UPDATE_LOVE_INFO is raised.
        /// </summary>
        internal void UpdateLoveInfo(Proto.MarryUpdateLoveInfoMsg_61_12 msg)
        {
            var player = AppMap.Instance.GetPlayer(msg.roleId.ToString());
            if (player == null)
            {
                return;
            }

            var vo = player.GetMeVoByType<PlayerVo>();

            if (vo != null)
            {
                // The raw value from the message is cast straight to LoveState.
                vo.loveState = (LoveState)msg.loveState;

                vo.loveId = msg.loveId;
                vo.loveName = msg.loveName;
            }

            DataUpdate(UPDATE_LOVE_INFO);
        }

        #region 婚宴任务
        /// <summary>
        /// Set by UpdateMyRoom and reset to 0 by ClearRoom.
        /// </summary>
        public ushort MyRoomId { get; private set; }
        /// <summary>
        /// IsOrder is true only when the server sends 1; IsOver is true when the countdown reached
        /// 0.
        /// </summary>
        public bool IsOrder { get; private set; }
        public bool IsOver { get; private set; }

        public bool IsShowRequestTips { get; set; }
        public bool IsShowBtn;
        public int TaskOrder;
        public int TaskID;

        #endregion

        #region 婚礼流程设置

        /// <summary>
        /// Last wedding state from the server, with its countdown turned into an absolute time;
        /// null before the first message and after OnReConnect.
        /// </summary>
        public Proto.MarryWeddingStateMsg_61_29 MarryWeddingStateMsg { get; private set; }


        public Proto.MarryShowLogAndCurrentWeddingsMsg_61_11 MarryShowLogAndCurrentWeddingsMsg { get; private set; }


        #endregion

        #region 祈福和敬酒
        public bool IsPray { get; private set; }

        public List<PCustomDataType.PMarryPray> MarryPrayList { get; private set; }

        public List<PCustomDataType.PMarryPray> MarryApplyList { get; private set; }

        /// <summary>
        /// Keyed by roleId and created by OnMarryInviteData; later updates merge by key.
        /// </summary>
        public Dictionary<ulong, PCustomDataType.PMarryGuest> MarryGuests { get; private set; }

        public Proto.MarryCandyPriceInfoMsg_61_35 MarryCandyPriceInfoMsg { get; private set; }

        public Proto.MarryFireworksInfoMsg_61_37 MarryFireworksInfoMsg { get; private set; }

        public byte InviteLimit { get; private set; }
        public byte InviteNum { get; private set; }

        public byte EnterNum { get; private set; }
        public byte LoveInviteNum { get; private set; }
        public byte LoveEnterNum { get; private set; }

        public bool isShowhunyanTips;
        #endregion
        
        #region MarryModeData

        ulong roleId;
        string name;
        byte requestType;

        #endregion

        #region 婚宴邀请数据

        /// <summary>
        /// Requests the guest and apply lists from MarryControl only when they are not cached yet;
        /// once a list has arrived, later calls send nothing and changes come through
        /// UpdateInviteData and UpdateApplyList.
        /// </summary>
        public void GetMarryInviteData()
        {
            if (MarryGuests == null)
            {
                Singleton<MarryControl>.Instance.GetGuestList();
            }
            if (MarryApplyList == null)
            {
                Singleton<MarryControl>.Instance.GetApplyList();
            }
        }

        /// <summary>
        /// Does nothing unless a wedding is in state 1 to 3; the two partners get the invite view,
        /// everyone else the pray view.
        /// </summary>
        public void OnMarryWeddingClick()
        {
            if (MarryWeddingStateMsg == null)
            {
                return;
            }
            if (MarryWeddingStateMsg.state != 1 && MarryWeddingStateMsg.state != 2 && MarryWeddingStateMsg.state != 3)
            {
                return;
            }
            if (MeVo.instance.Id == MarryIdA || MeVo.instance.Id == MarryIdB)
            {
                Singleton<MarryInviteView>.Instance.OpenView();
            }
            else
            {
                Singleton<MarryPrayView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// Stores invite and entry counts for both the wedding and the love side and notifies with
        /// UPDATE_INVITENUM, the same id both UpdateInviteLimit overloads use.
        /// </summary>
        public void OnInviteNum(byte inviteNum, byte enterNum, byte loveInviteNum, byte loveEnterNum)
        {
            InviteNum = inviteNum;
            EnterNum = enterNum;

            LoveInviteNum = loveInviteNum;
            LoveEnterNum = loveEnterNum;

            DataUpdate(UPDATE_INVITENUM);
        }
        public void UpdateInviteLimit(byte inviteNum, byte inviteLimit)
        {
            InviteNum = inviteNum;
            InviteLimit = inviteLimit;

            DataUpdate(UPDATE_INVITENUM);
        }

        /// <summary>
        /// Rebuilds the guest map from the full list; a roleId that appears twice keeps the later
        /// entry.
        /// </summary>
        public void OnMarryInviteData(List<PCustomDataType.PMarryGuest> list)
        {
            MarryGuests = new Dictionary<ulong, PCustomDataType.PMarryGuest>();
            foreach (var v in list)
            {
                MarryGuests[v.roleId] = v;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        public void OnApplyList(List<PCustomDataType.PMarryPray> list)
        {
            MarryApplyList = list;
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// Merges changed guests by roleId, overwriting existing entries; ignored until
        /// OnMarryInviteData has created the map, so updates that come first are dropped rather
        /// than kept.
        /// </summary>
        public void UpdateInviteData(List<PCustomDataType.PMarryGuest> list)
        {
            if (MarryGuests == null)
            {
                return;
            }
            foreach (var v in list)
            {
                MarryGuests[v.roleId] = v;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        public void UpdateInviteLimit(byte inviteLimit)
        {
            InviteLimit = inviteLimit;

            DataUpdate(UPDATE_INVITENUM);
        }

        /// <summary>
        /// Appends only applicants whose roleId is not already present. Unlike UpdateInviteData it
        /// never replaces an existing entry, and it is ignored until OnApplyList has set the list.
        /// </summary>
        public void UpdateApplyList(List<PCustomDataType.PMarryPray> list)
        {
            if (MarryApplyList == null)
            {
                return;
            }

            foreach (var nv in list)
            {
                var has = false;

                foreach (var v in MarryApplyList)
                {
                    if (v.roleId == nv.roleId)
                    {
                        has = true;
                        break;
                    }
                }

                if (!has)
                {
                    MarryApplyList.Add(nv);
                }
            }
            DataUpdate(UPDATE_INVITEDATA);
        }
        #endregion

        #region 婚礼推送处理

        /// <summary>
        /// Stores the state, records the couple and map, and toggles the wedding activity button
        /// for states 1 to 3. While the wedding is started (2 or 3), it offers a jump to the
        /// wedding map to the couple, or to invited players, who are not already there.
        /// </summary>
        public void MarryWeddingState(Proto.MarryWeddingStateMsg_61_29 msg)
        {
            MarryWeddingStateMsg = msg;
            // The countdown arrives as seconds remaining; adding the truncated
            // realtimeSinceStartup turns it into a deadline on that clock, so 300 received at
            // 1000.7 becomes 1300. This changes the stored message, so passing the same object in
            // twice would add the time again.
            MarryWeddingStateMsg.countdown += (uint)Time.realtimeSinceStartup;
            MarryIdA = msg.aId;
            MarryIdB = msg.bId;
            marryMapId = msg.mapId;

            Singleton<ExperienceMode>.Instance.UpdateActBtn(ActiveWidget.ActType.WEDDING, msg.state == 1 || msg.state == 2 || msg.state == 3);
            //各种提示状态自动跳转到婚宴地图

            if (msg.state == 2 || msg.state == 3)
            {
                if(MapParser.Instance.IsMarryMap == false)
                {
                    if (MeVo.instance.Id == msg.aId || MeVo.instance.Id == msg.bId)
                    {
                        // Each partner sees the other's name: A is shown bName and B is shown
                        // aName, wrapped in a colour tag.
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_100"), string.Format("[0ea4cf]{0}[-]", MeVo.instance.Id == msg.aId ? msg.bName : msg.aName)),

                        "SELECT_ONE", delegate()
                        {
                            Singleton<MapMode>.Instance.changeScene(marryMapId);
                        }, LanguageManager.GetWord("MarryMode_200"), null, LanguageManager.GetWord("MarryMode_300"));
                    }
                    else if (msg.haveInvited)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryMode_400"),

                        "SELECT_ONE", delegate()
                        {
                            Singleton<MapMode>.Instance.changeScene(marryMapId);
                        }, LanguageManager.GetWord("MarryMode_500"), null, LanguageManager.GetWord("MarryMode_600"));
                    }
                }
               
            }

            // Sent for every state, including End.
            DataUpdate(UPDATE_MARRY_STATE);
        }

        /// <summary>
        /// For type 1, a refusal shows a message, while an acceptance builds display roles for the
        /// other player and for the local player, each in the marry fashion for their job, and then
        /// either caches the effect (isActor) or plays it at once. For any other type, an
        /// acceptance shows a message and a refusal opens a confirm that calls CallDivorce with the
        /// Normal type.
        /// </summary>
        public void MarryPushAnwser(byte type, PCustomDataType.PMapRole role, bool isAgree, bool isActor)
        {
            if (type == 1)
            {
                if (!isAgree)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryMode_700"));
                    return;
                }

                PCustomDataType.PMapRole other = new PCustomDataType.PMapRole();
                other.job = role.job;
                other.fashion = Singleton<ClosetMode>.Instance.GetMarryFashionID(other.job);
                other.name = role.name;


                PCustomDataType.PMapRole me = new PCustomDataType.PMapRole();
                me.job = MeVo.instance.job;
                me.fashion = Singleton<ClosetMode>.Instance.GetMarryFashionID(me.job);
                me.name = MeVo.instance.Name;

                if (isActor)
                {
                    Singleton<LoveMode>.Instance.CacheLoveEffect(other, me, true);
                }
                else
                {
                    Singleton<LoveMode>.Instance.PlayLoverEffect(other, me, true);
                }
            }
            else
            {
                if (isAgree)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryMode_800"));
                    return;
                }
                //不接受
                var data = BaseDataMgr.instance.GetDataById <SysPriceVo> (4508);
                // The amount shown in the confirm is the first gold value of price row 4508,
                // followed by the localized unit word.
                uint[] goldData = data.gold; 
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_900"), string.Format("[4958c5]{0}[-]", goldData[0] + LanguageManager.GetWord("MarryControl_500"))),
                
                    "SELECT_ONE", delegate() {
                    Singleton<MarryControl>.Instance.CallDivorce(true, MarryControl.DivorceType.Normal);
                }, LanguageManager.GetWord("MarryMode_1100"), null, LanguageManager.GetWord("MarryMode_1200"));
            }
        }

        #endregion

        #region 婚宴数据处理

        /// <summary>
        /// Keeps the passed list itself and sorts it in place by roomId ascending, so the caller's
        /// list is reordered too.
        /// </summary>
        public void UpdateMarryRoomList(List<PCustomDataType.PMarryRoom> list)
        {
            MarryRoomList = list;
            MarryRoomList.Sort((PCustomDataType.PMarryRoom l, PCustomDataType.PMarryRoom r) => { return l.roomId.CompareTo(r.roomId); });
            DataUpdate(UPDATE_ORDERROOM);
        }

        /// <summary>
        /// For example, countDown 0 with isOrder 2 gives IsOver true and IsOrder false.
        /// </summary>
        public void UpdateMyRoom(ushort id, uint countDown, byte isOrder)
        {
            MyRoomId = id;
            IsOver = countDown == 0;
            IsOrder = isOrder == 1;

            DataUpdate(UPDATE_ORDERROOM);
        }

        /// <summary>
        /// Stores the list and sorts it in place newest first by comparing r.time to l.time; list
        /// must not be null because Sort is called on it directly.
        /// </summary>
        public void UpdatePrayInfo(bool isPray, List<PCustomDataType.PMarryPray> list)
        {
            IsPray = isPray;

            MarryPrayList = list;
            list.Sort((PCustomDataType.PMarryPray l, PCustomDataType.PMarryPray r) => { return r.time.CompareTo(l.time); });
            DataUpdate(UPDATE_PRAYINFO);
        }

        public void OnMarryShowLogAndCurrentWeddingsMsg(Proto.MarryShowLogAndCurrentWeddingsMsg_61_11 msg)
        {
            MarryShowLogAndCurrentWeddingsMsg = msg;
            DataUpdate(UPDATE_WEDDINGS);
        }

        /// <summary>
        /// Keeps only the latest request; nothing here clears IsShowRequestTips, so
        /// ShowReplyRequestView can reopen the same request.
        /// </summary>
        public void OnPushRequest(byte type, string name, ulong id)
        {
            requestType = type;
            this.name = name;
            roleId = id;
            IsShowRequestTips = true;
        }

        public void ShowReplyRequestView()
        {
            if (IsShowRequestTips)
            {
                Singleton<MarryProposeView>.Instance.OpenView((byte)MarryProposeView.ProposeType.REPLYREQUEST, name, roleId, requestType);
            }
        }

        /// <summary>
        /// Resets without a DataUpdate, so open room views are not notified.
        /// </summary>
        public void ClearRoom()
        {
            MyRoomId = 0;
            MarryRoomList = null;
        }

        /// <summary>
        /// Types 1 to 3 map to localized, coloured labels; any other type returns null.
        /// </summary>
        public string GetMarryPrayString(byte type)
        {
            if (type == 1)
            {
                return ColorConst.BlueText3(LanguageManager.GetWord("MarryMode_1300"));
            }
            else if (type == 2)
            {
                return ColorConst.PurpleText(LanguageManager.GetWord("MarryMode_1400"));
            }
            else if (type == 3)
            {
                return ColorConst.OrangeText(LanguageManager.GetWord("MarryMode_1500"));
            }
            return null;
        }

        #endregion

        #region 婚礼圣坛

        /// <summary>
        /// Asks for confirmation first; only the OK callback calls StartWeddingRitual.
        /// </summary>
        public void RitualReady()
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMode_1600"),
                
                "OK_CANCEL", delegate() {
                    Singleton<MarryControl>.Instance.StartWeddingRitual();
             }, NGUIText.Alignment.Automatic);
        }

        public void UpdateFireworksInfo(Proto.MarryFireworksInfoMsg_61_37 msg)
        {
            MarryFireworksInfoMsg = msg;
            DataUpdate(UPDATE_FIREWORKSINFO);
        }

        public void UpdateMarryCandyPriceInfo(Proto.MarryCandyPriceInfoMsg_61_35 msg)
        {
            MarryCandyPriceInfoMsg = msg;
            DataUpdate(UPDATE_CANDYPRICEINFO);
        }


        // 洒花时间变更
        public void UpdateSprinkleTime()
        {
            DataUpdate(UPDATE_SPRINKLETIME);
        }

        /// <summary>
        /// onMarryStory is set before staging so IsMarryPlayer already reports the couple. The
        /// story then gets the partner ids as roles A and B, all views and the main view are
        /// closed, and the story's completion callback undoes the hiding. UPDATE_WEDDING is sent at
        /// once, before the story ends.
        /// </summary>
        public void MarryStart()
        {
            onMarryStory = true;
            SetAllPlayer(false);
            Singleton<StoryMode>.Instance.SetSpecialRole("A", MarryIdA);
            Singleton<StoryMode>.Instance.SetSpecialRole("B", MarryIdB);

            ViewManager.CloseAllView();
            //关闭主界面和聊天面板
            if (Singleton<MainView>.Instance.gameObject)
            {
                Singleton<MainView>.Instance.gameObject.SetActive(false);
            }
            
            Singleton<StoryControl>.Instance.MarryStart(() =>
            {
                // Re-shows every player, including those hidden for lack of a slot, then clears
                // onMarryStory; if the main view's object is gone, the view is reopened instead of
                // reactivated.
                foreach (PlayerDisplay item in AppMap.Instance.playerList)
                {
                    item.GoBase.SetActive(true);
                    item.Controller.SetGoNameVisible(true);
                    item.SetTitleVisible(true);
                }
                this.onMarryStory = false;
                //恢复主界面和聊天面板
                if (Singleton<MainView>.Instance.gameObject)
                {
                    Singleton<MainView>.Instance.gameObject.SetActive(true);
                }
                else
                {
                    Singleton<MainView>.Instance.OpenView();
                }
            
            });

            DataUpdate(UPDATE_WEDDING);
        }

        #endregion

        public void UpDateMarryMainUIWedding()
        {
            
        }

        /// <summary>
        /// Only the wedding state is dropped on reconnect, so ShowWeddingBtn is false until a new
        /// state message arrives; lists and counters are kept.
        /// </summary>
        public void OnReConnect()
        {
            MarryWeddingStateMsg = null;
        }
    }
}
