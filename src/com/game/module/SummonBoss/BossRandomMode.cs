/*
 * Keeps the client-side state for the random boss summon activity: the server's boss list, a
 * per-boss bet history, per-boss detail info, and the values used to build outgoing Module_47
 * requests. Server replies come in through the UpdatePrandomBossInfo overloads, SetBossbetData,
 * SetRightInfo and GetRewardChangeState. In most paths these update the shared fields and then
 * raise DataUpdate with a code matching one of the UPDATE_ constants, so views can refresh. The
 * full list from the 47_1 message has to be stored first, because the single-boss update,
 * GetRandomBossData, SelectedBossId and the reward helpers all read List_RandomBossInfo. Tip and
 * hint visibility is recomputed on each list update and gated by the 0x4a open-level check.
 */
namespace Com.Game.Module.SummonBoss {
    using Assets.Scripts.com.game.module.SummonBoss;
    using Com.Game.Module.CommonNewItemsAlert;
    using com.game;
    using static com.game.AppNet;
    using com.game.data;
    using com.game.manager;
    using com.game.module.ContendBoss;
    using com.game.module.Experience;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    public class BossRandomMode : BaseMode<BossRandomMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate by the handlers below; UPDATE_BOOS_ICON matches the literal
        /// 200 raised by SetBossState.
        /// </summary>
        public const int UPDATE_FIRSTREQUEST = 1;
        public const int UPDATE_LEFTDATA = 2;
        public const int UPDATE_BET = 3;
        public const int UPDATE_RIGHTBOSS = 4;
        public const int UPDATE_REWARD = 5;
        public const int UPDATE_DAMAGE = 6;
        public const int UPDATE_BOOS_ICON = 200;
        public byte[] nums = new byte[] { 1, 2, 5, 10 };
        /// <summary>
        /// Reset to 1 by GetRandomBossData and sent as-is by RequestBet.
        /// </summary>
        public byte guessNum = 1;
        public byte selectBossNum = 0;
        /// <summary>
        /// Cleared by GetRandomBossData and sent by RequestBet, so the bet selection starts empty
        /// each time a boss is chosen.
        /// </summary>
        public List<uint> list_betBoss = new List<uint>();
        public bool isShowBossRamdom = false;
        /// <summary>
        /// Fallback result of SelectedBossId, and the boss id used by RequestBet, RequestReward and
        /// ShowBossHistory.
        /// </summary>
        public ushort id = 1;
        public byte rewardType;
        public string bossName;
        public string bossTime;
        public RightInfo rightInfo;
        /// <summary>
        /// Keyed by boss id; only the first RightInfo received for an id is stored, while rightInfo
        /// always holds the latest one.
        /// </summary>
        public Dictionary<uint, RightInfo> dictRightInfo = new Dictionary<uint, RightInfo>();
        public PCustomDataType.PRandomBoss leftRandombossinfo;
        /// <summary>
        /// History per boss id, filled from both list messages and patched by SetBossbetData.
        /// </summary>
        public Dictionary<ushort, BOSSHistoryVo> dictHistory = new Dictionary<ushort, BOSSHistoryVo>();
        private BOSSHistoryVo bossHistoryVo;
        /// <summary>
        /// Boss ids for which the state-2 hint has already been opened, so each id triggers it at
        /// most once per instance.
        /// </summary>
        public Dictionary<uint, bool> m_TipsList;
        private bool _showTips = false;
        /// <summary>
        /// Set after the hint view is opened from UpdateTips and never cleared here, so that path
        /// opens it at most once.
        /// </summary>
        private bool HasOpen = false;

        /// <summary>
        /// State 1 turns the icon flag on and any other state turns it off, but only while the 0x4a
        /// activity is open; otherwise the flag keeps its value. The icon refresh event fires in
        /// every case.
        /// </summary>
        public void SetBossState(byte state)
        {
            if (state == 1)
            {
                if (OpenLevelLimitManager.CheckOpenState(0x4a, false))
                {
                    this.isShowBossRamdom = true;
                }
            }
            else if (OpenLevelLimitManager.CheckOpenState(0x4a, false))
            {
                this.isShowBossRamdom = false;
            }
            base.DataUpdate(200);
        }

        public PCustomDataType.PRandomBoss CureentRandomBossInfo { get; set; }

        public List<PCustomDataType.PRandomBoss> List_RandomBossInfo { get; set; }

        /// <summary>
        /// Tips show only when a boss is in state 2 with betRate 1 and the 0x4a activity is open.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return (this._showTips && OpenLevelLimitManager.CheckOpenState(0x4a, false));
            }
        }

        /// <summary>
        /// While tips are showing, this either passes the activity to ExperienceMode, when its
        /// first sign-in display has not happened yet, or opens the hint view once, provided
        /// neither view is already open. In every case it then pushes the current tip state to the
        /// activity button.
        /// </summary>
        private void UpdateTips()
        {
            if (this.ShowTips)
            {
                SysDailyActivityVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint) 0x4a);
                if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
                {
                    Singleton<ExperienceMode>.Instance.SetActivityShow(data);
                }
                else if (!Singleton<AllBossView>.Instance.IsOpened && (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !this.HasOpen))
                {
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(data);
                    this.HasOpen = true;
                }
            }
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(0x4a, this.ShowTips));
            Singleton<ExperienceMode>.Instance.UpdateActBtn(0x4a, this.ShowTips);
        }

        /// <summary>
        /// Handles the full boss list: it replaces the stored list, records history for bosses that
        /// already have a bornBoss, recomputes tips, reports the next times, and may open a
        /// pre-start hint.
        /// </summary>
        public void UpdatePrandomBossInfo(SummonBossInfoMsg_47_1 message)
        {
            this.List_RandomBossInfo = message.bossList;
            using (List<PCustomDataType.PRandomBoss>.Enumerator enumerator = this.List_RandomBossInfo.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PCustomDataType.PRandomBoss boss = enumerator.Current;
                    if (boss.bornBoss > 0)
                    {
                        this.bossHistoryVo = new BOSSHistoryVo();
                        this.bossHistoryVo.id = boss.id;
                        this.bossHistoryVo.boren_boss = boss.bornBoss;
                        this.bossHistoryVo.bet_rateNum = boss.betRate;
                        this.bossHistoryVo.list_betBoss = boss.betBoss;
                        // Existing history entries are not overwritten here; only ids not seen
                        // before are added.
                        if (!this.dictHistory.ContainsKey(boss.id))
                        {
                            this.dictHistory.Add(boss.id, this.bossHistoryVo);
                        }
                    }
                }
            }
            // The flag is reset for each non-matching boss and left true at the first match; an
            // empty list leaves it unchanged.
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                if ((this.List_RandomBossInfo[i].bossState == 2) && (this.List_RandomBossInfo[i].betRate == 1))
                {
                    this._showTips = true;
                    break;
                }
                this._showTips = false;
            }
            this.UpdateTips();
            // The list is sorted by bornHour only, so bosses in the same hour keep their original
            // relative order.
            Singleton<ExperienceMode>.Instance.BossRandomNextTime(this.getListTimeShort(this.List_RandomBossInfo));
            if (this.List_RandomBossInfo != null)
            {
                using (List<PCustomDataType.PRandomBoss>.Enumerator enumerator = this.List_RandomBossInfo.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PCustomDataType.PRandomBoss boss = enumerator.Current;
                        // Only the first boss in state 1 is checked; the break below ends the scan
                        // whether or not the hint opens.
                        if (boss.bossState == 1)
                        {
                            DateTime time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                            int bornMinute = (boss.bornHour * 60) + boss.bornMin;
                            int nowMinute = (time.Hour * 60) + time.Minute;
                            // Opens only when nothing has been bet and the born time is strictly
                            // within the next 10 minutes: born 14:05 (845) with now 13:58 (838)
                            // gives 845 > 838 and 845 < 848, so the hint opens.
                            if (((boss.betBoss.Count == 0) && (bornMinute > nowMinute)) && ((bornMinute < (nowMinute + 10)) && !Singleton<AllBossView>.Instance.IsOpened))
                            {
                                SysDailyActivityVo activityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint) 0x4a);
                                Singleton<ActivityOpenHintView>.Instance.OpenTheView(activityVo);
                            }
                            break;
                        }
                    }
                }
            }
            base.DataUpdate(1);
        }

        /// <summary>
        /// Handles a single-boss update; only the first element of bossList is merged into the list
        /// and history.
        /// </summary>
        public void UpdatePrandomBossInfo(SummonBossUpdateMsg_47_4 message)
        {
            this.leftRandombossinfo = message.bossList[0];
            if (this.m_TipsList == null)
            {
                this.m_TipsList = new Dictionary<uint, bool>();
            }
            if (OpenLevelLimitManager.CheckOpenState(0x4a, false))
            {
                foreach (PCustomDataType.PRandomBoss boss in message.bossList)
                {
                    // The first state-2 boss not yet in m_TipsList is marked and opens the hint,
                    // unless AllBossView is open; the break limits this to one boss per message.
                    if (!this.m_TipsList.ContainsKey(boss.id) && (boss.bossState == 2))
                    {
                        this.m_TipsList[boss.id] = true;
                        SysDailyActivityVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint) 0x4a);
                        if (!Singleton<AllBossView>.Instance.IsOpened)
                        {
                            Singleton<ActivityOpenHintView>.Instance.OpenTheView(data);
                        }
                        break;
                    }
                }
            }
            // Without a prior full list there is nothing to merge into, so the method returns
            // before the tip update and event 2.
            if (this.List_RandomBossInfo == null)
            {
                return;
            }
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                // The stored entry with the same id is replaced by the new object; if no id
                // matches, the list is left as it was.
                if (message.bossList[0].id == this.List_RandomBossInfo[i].id)
                {
                    this.List_RandomBossInfo[i] = message.bossList[0];
                    break;
                }
            }
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if ((boss.bossState == 2) && (boss.betRate == 1))
                {
                    this._showTips = true;
                    break;
                }
                this._showTips = false;
            }
            if (this.dictHistory.ContainsKey(message.bossList[0].id))
            {
                // For a known id only the born boss is refreshed; bet data in history is kept from
                // earlier messages.
                this.dictHistory[message.bossList[0].id].boren_boss = message.bossList[0].bornBoss;
            }
            else
            {
                this.bossHistoryVo = new BOSSHistoryVo();
                this.bossHistoryVo.id = message.bossList[0].id;
                this.bossHistoryVo.boren_boss = message.bossList[0].bornBoss;
                this.bossHistoryVo.bet_rateNum = message.bossList[0].betRate;
                this.bossHistoryVo.list_betBoss = message.bossList[0].betBoss;
                this.dictHistory.Add(message.bossList[0].id, this.bossHistoryVo);
            }
            this.UpdateTips();
            base.DataUpdate(2);
        }

        /// <summary>
        /// Selects the boss with this id as current; if several match the last one wins, and with
        /// no match the previous current boss stays.
        /// </summary>
        public void GetRandomBossData(ushort id)
        {
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if (boss.id == id)
                {
                    this.CureentRandomBossInfo = boss;
                }
            }
            // Bet inputs are reset so a newly selected boss starts with guessNum 1 and no chosen
            // bosses.
            this.guessNum = 1;
            this.selectBossNum = 0;
            this.list_betBoss.Clear();
            if (this.CureentRandomBossInfo.bornBoss > 0)
            {
                SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(this.CureentRandomBossInfo.bornBoss);
                this.bossName = vo.name;
            }
            // Formats the born time with two digits per part, for example hour 9 and minute 5 give
            // "09:05".
            this.bossTime = this.CureentRandomBossInfo.bornHour.ToString("D2") + ":" + this.CureentRandomBossInfo.bornMin.ToString("D2");
        }

        public void SetBossbetData(SummonBossBetMsg_47_2 message)
        {
            // The current boss and its event are updated only when the reply is for that boss;
            // history is updated for any matching id.
            if (message.id == this.CureentRandomBossInfo.id)
            {
                this.CureentRandomBossInfo.betRate = message.betRate;
                this.CureentRandomBossInfo.betBoss = message.betBoss;
                base.DataUpdate(3);
            }
            if ((this.dictHistory != null) && (this.dictHistory.Count > 0))
            {
                using (Dictionary<ushort, BOSSHistoryVo>.ValueCollection.Enumerator enumerator = this.dictHistory.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        BOSSHistoryVo history = enumerator.Current;
                        if (message.id == history.id)
                        {
                            this.dictHistory[history.id].bet_rateNum = message.betRate;
                            this.dictHistory[history.id].list_betBoss = message.betBoss;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh RightInfo from the detail reply; it becomes rightInfo immediately, but
        /// dictRightInfo gets it only if the id is new.
        /// </summary>
        public void SetRightInfo(SummonBossMoreInfoMsg_47_6 message)
        {
            this.rightInfo = new RightInfo();
            this.rightInfo.id = message.id;
            this.rightInfo.boss_time = message.countdown;
            this.rightInfo.boss_hp = message.bossHpRate;
            this.rightInfo.mapId = message.map;
            this.rightInfo.fail_reward = message.comfortReward;
            this.rightInfo.win_reward = message.reward;
            this.rightInfo.list_boss = message.bossList;
            this.rightInfo.list_betMoney = message.priceList;
            if (!this.dictRightInfo.ContainsKey(message.id))
            {
                this.dictRightInfo.Add(message.id, this.rightInfo);
            }
            base.DataUpdate(4);
        }

        /// <summary>
        /// Adds the reply's type to the matching boss's rewardState and makes that boss current.
        /// The entry is changed in place, so the list sees it too; Convert.ToByte throws if the sum
        /// exceeds 255, e.g. state 0 and type 1 give 1.
        /// </summary>
        public void GetRewardChangeState(SummonBossGetRewardMsg_47_5 message)
        {
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if (boss.id == message.id)
                {
                    boss.rewardState = Convert.ToByte((boss.rewardState + message.type));
                    this.CureentRandomBossInfo = boss;
                    break;
                }
            }
            this.rewardType = message.type;
            base.DataUpdate(5);
        }

        /// <summary>
        /// Queues reward items for the alert view. The indexer throws if no detail reply was stored
        /// for this id, so SetRightInfo must have run for it first.
        /// </summary>
        public void OpenCommonNewItemsAlertView(ushort id, ushort rewardType)
        {
            RightInfo info = this.dictRightInfo[id];
            PCustomDataType.PRandomBoss vo = null;
            foreach (PCustomDataType.PRandomBoss boss in this.List_RandomBossInfo)
            {
                if (boss.id == id)
                {
                    vo = boss;
                    break;
                }
            }
            if ((info != null) && (vo != null))
            {
                // Type 1 uses win_reward times betRate. Otherwise fail_reward is multiplied by
                // betRate times the count of bet bosses, minus one boss when the guess was right:
                // betRate 2 with 3 bet bosses gives 4 when correct and 6 when not.
                if (rewardType == 1)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(info.win_reward, vo.betRate);
                }
                else if (this.IsGuessOK())
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(info.fail_reward, (vo.betRate * (Convert.ToUInt32(vo.betBoss.Count) - 1)));
                }
                else
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(info.fail_reward, (vo.betRate * Convert.ToUInt32(vo.betBoss.Count)));
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }

        /// <summary>
        /// True when any bet boss equals the current boss's bornBoss; an empty bet list gives
        /// false.
        /// </summary>
        public bool IsGuessOK()
        {
            for (int i = 0; i < this.CureentRandomBossInfo.betBoss.Count; i++)
            {
                if (this.CureentRandomBossInfo.betBoss[i] == this.CureentRandomBossInfo.bornBoss)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prefers the first boss in state 2, then the first state-1 boss with no bet placed, and
        /// falls back to the id field.
        /// </summary>
        public ushort SelectedBossId()
        {
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                PCustomDataType.PRandomBoss boss = this.List_RandomBossInfo[i];
                if (boss.bossState == 2)
                {
                    return boss.id;
                }
            }
            for (int j = 0; j < this.List_RandomBossInfo.Count; j++)
            {
                PCustomDataType.PRandomBoss boss = this.List_RandomBossInfo[j];
                if ((boss.bossState == 1) && (boss.betRate == 0))
                {
                    return boss.id;
                }
            }
            return this.id;
        }

        public bool isShowBossIcon()
        {
            if (this.List_RandomBossInfo == null)
            {
                return false;
            }
            int timestamp = ServerTime.Instance.Timestamp;
            // The timestamp is shifted and reduced modulo 0x15180, so secondsOfDay is always in 0 to
            // 0x1517F and is compared against a boss's born time expressed as seconds since
            // midnight.
            int secondsOfDay = (timestamp + 0x7080) % 0x15180;
            for (int i = 0; i < this.List_RandomBossInfo.Count; i++)
            {
                // The icon shows only for a boss still in state 1 whose born time falls in the
                // half-open window (secondsOfDay, secondsOfDay + 0x708], and only if the 0x4a activity is open.
                // The first matching boss decides the result.
                if ((((secondsOfDay + 0x708) >= (((this.List_RandomBossInfo[i].bornHour * 60) * 60) + (this.List_RandomBossInfo[i].bornMin * 60))) && (secondsOfDay < (((this.List_RandomBossInfo[i].bornHour * 60) * 60) + (this.List_RandomBossInfo[i].bornMin * 60)))) && (this.List_RandomBossInfo[i].bossState == 1))
                {
                    return OpenLevelLimitManager.CheckOpenState(0x4a, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Orders by bornHour alone; minutes are not compared.
        /// </summary>
        private List<PCustomDataType.PRandomBoss> getListTimeShort(List<PCustomDataType.PRandomBoss> list)
        {
            return Enumerable.OrderBy<PCustomDataType.PRandomBoss, byte>(list, p => p.bornHour).ToList<PCustomDataType.PRandomBoss>();
        }

        /// <summary>
        /// True only if the history for the current id has a bet rate above zero.
        /// </summary>
        public bool ShowBossHistory()
        {
            if (this.dictHistory.Count > 0)
            {
                using (Dictionary<ushort, BOSSHistoryVo>.ValueCollection.Enumerator enumerator = this.dictHistory.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        BOSSHistoryVo history = enumerator.Current;
                        if ((history.bet_rateNum > 0) && (history.id == this.id))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void RequestOpenView()
        {
            // The open request carries no arguments.
            MemoryStream stream = Proto.Module_47.write_47_1();
            gameNet.send(stream);
        }

        public void RequestBet()
        {
            // Sends the bet for the current id using guessNum and list_betBoss as they stand when
            // called.
            MemoryStream stream = Proto.Module_47.write_47_2(this.id, this.guessNum, this.list_betBoss);
            gameNet.send(stream);
        }

        public void RequestReward(byte rewardType)
        {
            MemoryStream stream = Proto.Module_47.write_47_5(this.id, rewardType);
            gameNet.send(stream);
        }

        public void RequestRightInfo(ushort id)
        {
            // Requests details for the given id, which may differ from the id field.
            MemoryStream stream = Proto.Module_47.write_47_6(id);
            gameNet.send(stream);
        }

        /// <summary>
        /// Compares the current map's type and subtype against fixed values 6 and 3.
        /// </summary>
        public bool IsSummonBossMap()
        {
            return ((MapParser.Instance.MapVo.type == 6) && (MapParser.Instance.MapVo.subtype == 3));
        }
    }
}
