/*
 * Holds the client-side state of the guild siege activity and tells listeners what changed. Each
 * Update method stores a server message or value and calls DataUpdate with one of the byte codes,
 * so views can tell which part to refresh. The static ActState is set only by UpdateActState. It
 * drives the IsAct flags, ShowTips and the main activity button, which is refreshed through
 * ExperienceMode.UpdateActBtn with entry 287. UpdatSiegeInfo must store SiegeInfo before
 * CheckIsAttOrDef or UpdatSiegeUnion run, because both read it without a null check.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSiege
{
    public class GuildSiegeMode : BaseMode<GuildSiegeMode>
    {
        /// <summary>
        /// Mirrors the state byte sent by the server. UpdateActState casts that byte directly, so 0
        /// to 3 map to Commit, Union, Fight and End in declaration order.
        /// </summary>
        public enum ActStateType
        {
            Commit,
            Union,
            Fight,
            End
        }

        private bool _isSignPreState;

        /// <summary>
        /// Static, so the IsAct properties can read it without the singleton. It stays at End until
        /// the first state update arrives.
        /// </summary>
        public static ActStateType ActState = ActStateType.End;

        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which stored field changed.
        /// </summary>
        public const byte UPDATE_COMMIT_RANK_INFO = 1;

        public const byte UPDATE_SIEGE_INFO = 2;

        public const byte UPDATE_BATTLE_STATE_CHANGE = 3;

        public const byte UPDATE_SIEGE_UNION = 4;

        public const byte UPDATE_SIEGE_MAPINFO = 5;

        public const byte UPDATE_CAMP_NUM = 6;

        public uint ActRemainTime;

        public uint SiegeGuildId;

        public GuildSiegeCommitRankMsg_113_2 CommitRankInfo;

        public GuildSiegeSiegeInfoMsg_113_4 SiegeInfo;

        public GuildSiegeMapInfoMsg_113_6 SiegeMapInfo;

        public GuildSiegeSelfInfoMsg_113_7 SiegeSelfInfo;

        private bool HasOpen;

        public bool IsSignPreState
        {
            get
            {
                return _isSignPreState;
            }
            set
            {
                _isSignPreState = value;
            }
        }

        /// <summary>
        /// Acts only when the value changes, then refreshes the main button through ShowMainIcon,
        /// which reads IsSignPreState.
        /// </summary>
        public void UpdateDisplayState(bool isShow)
        {
            if (isShow != IsSignPreState)
            {
                IsSignPreState = isShow;
                Singleton<ExperienceMode>.Instance.UpdateActBtn(287, ShowMainIcon);
            }
        }

        public static bool IsActStart
        {
            get
            {
                // True in both Union and Fight. Commit and End count as not started.
                return ActState == ActStateType.Union || ActState == ActStateType.Fight;
            }
        }

        public static bool IsActFight
        {
            get
            {
                return ActState == ActStateType.Fight;
            }
        }

        public static bool IsActOpen
        {
            get
            {
                return ActState == ActStateType.Union;
            }
        }

        public static bool IsActUnion
        {
            get
            {
                return ActState == ActStateType.Union;
            }
        }

        public static bool IsActEnd
        {
            get
            {
                return ActState == ActStateType.End;
            }
        }

        public bool isShowBaoMing;

        public GuildSiegeCityCampNumMsg_113_9 m_CampNum;

        public override bool ShowTips
        {
            get
            {
                // Requires an active phase and a passing level-limit check for entry 287.
                return (ActState == ActStateType.Fight || ActState == ActStateType.Union) && OpenLevelLimitManager.CheckOpenState(287, false);
            }
        }

        /// <summary>
        /// Scans SiegeInfo.list for an entry whose key equals the player's guild id. An empty list
        /// returns false.
        /// </summary>
        public bool CheckIsAttOrDef()
        {
            for (int i = 0; i < SiegeInfo.list.Count; i++)
            {
                if (MeVo.instance.guildId  == SiegeInfo.list[i].key)
                {
                    return true;
                }
            }
            return false;
        }

        internal void UpdateActState(byte state, uint time, uint guildId)
        {
            // Keeps the previous state so the change notification at the end fires only when the
            // phase actually changes.
            ActStateType actStateType = ActState;
            ActState = (ActStateType)state;
            ActRemainTime = time;
            SiegeGuildId = guildId;
            // Refreshes the guild name shown on the player's map object on every state update, but
            // only when that object exists.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.SetGuildName(MeVo.instance.guildId, MeVo.instance.guildName, MeVo.instance.guildPosition);
            }
            if (IsActStart)
            {
                SysDailyActivityVo dataById = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(287u);
                // The hint view opens only if it is not already open. In Fight it opens for every
                // player. In Union it opens only for guild position 1, and isShowBaoMing is set
                // for everyone.
                if (!Singleton<ActivityOpenHintView>.Instance.IsOpened)
                {
                    if (IsActFight)
                    {
                        if (!Singleton<ActivityOpenHintView>.Instance.IsOpened)
                        {
                            Singleton<ActivityOpenHintView>.Instance.OpenTheView(dataById);
                        }
                    }
                    else
                    {
                        isShowBaoMing = true;
                        if (MeVo.instance.guildPosition == 1)
                        {
                            Singleton<ActivityOpenHintView>.Instance.OpenTheView(dataById);
                        }
                    }
                }
            }
            // A repeated Fight update with a new time stores the time and guild id but raises no
            // UPDATE_BATTLE_STATE_CHANGE.
            if (ActState != actStateType)
            {
                DataUpdate(UPDATE_BATTLE_STATE_CHANGE);
                Singleton<ExperienceMode>.Instance.UpdateActBtn(287, IsActStart);
            }
        }

        public void UpdateCampNum(GuildSiegeCityCampNumMsg_113_9 msg)
        {
            m_CampNum = msg;
            DataUpdate(UPDATE_CAMP_NUM);
        }

        internal void UpdateCommitRankInfo(GuildSiegeCommitRankMsg_113_2 msg)
        {
            CommitRankInfo = msg;
            DataUpdate(UPDATE_COMMIT_RANK_INFO);
        }

        internal void UpdatSiegeInfo(GuildSiegeSiegeInfoMsg_113_4 msg)
        {
            SiegeInfo = msg;
            DataUpdate(UPDATE_SIEGE_INFO);
        }

        public void OnGuildBattleChange(bool flag)
        {
            Singleton<ExperienceMode>.Instance.UpdateActBtn(75, ShowMainIcon);
        }

        /// <summary>
        /// True during an active phase, or during the sign-up pre-state if the same level check
        /// passes.
        /// </summary>
        public bool ShowMainIcon
        {
            get
            {
                return ShowTips || (this.IsSignPreState && OpenLevelLimitManager.CheckOpenState(287, false));
            }
        }

        public void UpdatSiegeUnion(uint union)
        {
            // Changes the stored SiegeInfo in place, so SiegeInfo must not be null.
            SiegeInfo.union = union;
            DataUpdate(UPDATE_SIEGE_UNION);
        }

        public void UpdatSiegeMapInfo(GuildSiegeMapInfoMsg_113_6 info)
        {
            SiegeMapInfo = info;
            // Sorts rankList by key in descending order because the comparator's parameters are
            // swapped: it returns the second key minus the first. For example, keys 3, 7, 5 end as
            // 7, 5, 3.
            SiegeMapInfo.rankList.Sort(delegate (PKeyString o2, PKeyString o1)
            {
                return (int)(o1.key - o2.key);
            });
            DataUpdate(UPDATE_SIEGE_MAPINFO);
        }

        public void UpdatSiegeSelfInfo(GuildSiegeSelfInfoMsg_113_7 info)
        {
            // A reward popup appears only when earlier self info exists and repu has risen, so the
            // first message shows none. For example, repu 40 followed by 55 shows goods 900013
            // with count 15.
            if (SiegeSelfInfo != null && info.repu > SiegeSelfInfo.repu)
            {
                PGoods pGoods = new PGoods();
                pGoods.goodsId = 900013u;
                pGoods.count = (ushort)(info.repu - SiegeSelfInfo.repu);
                Singleton<GetItemView>.Instance.SetPGoods(pGoods);
                Singleton<GetItemView>.Instance.OpenView();
            }
            SiegeSelfInfo = info;
            // Raises the map-info code, so UPDATE_SIEGE_MAPINFO listeners also refresh on
            // self-info changes.
            DataUpdate(UPDATE_SIEGE_MAPINFO);
        }

    }
}
