/*
 * Keeps the client-side state of daily and team dungeons and tells listeners when it changes.
 * Server-message handlers (both UpdateDungeonInfo overloads, UpdateDailyInfo, UpdateTimes,
 * UpdateDungeonProcess) write fields and then broadcast through DataUpdate or DataUpdateWithParam
 * with the integer codes declared at the top. Feature open states from OpenLevelLimitManager
 * decide which map subtypes go into the static CopySubList and TeamSubList. The red-tip checks
 * then match those lists against the remaining counts in DailyDic. Static helpers at the bottom
 * classify maps and activity ids by their config rows or by fixed id sets.
 */
using UnityEngine;
using com.game.module.test;
using com.game;
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using Com.Game.Module.FiveRefine;
using Proto;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonMode : BaseMode<DailyDungeonMode>
    {
        #region data
        /// <summary>
        /// Update codes passed to DataUpdate and DataUpdateWithParam so listeners can tell which
        /// part of this state changed.
        /// </summary>
        public const int UPDATE_PROCESS = 1;
        public const int UPDATE_INFO = 2;
        public const int UPDATE_REMAIN_EXP = 3;
        public const int UPDATE_REMAIN_GOLD = 4;
        public const int UPDAYE_GUWU_INFO = 5;
        public const int UPDATE_GUWU_BUTTON = 6;
        public const int CLOSE_VIEW = 7;
        public const int UPDATE_DAILY_REWARD_SHOW = 8;
        public const int UPDATE_DAILY_BTN_SHOW = 9;
        public const int UPDAYE_DAILY_COPY_COUNT = 10;

        /// <summary>
        /// The update codes as the team copy screen names them.
        /// </summary>
        public enum Code
        {
            GetDailyReward = UPDATE_DAILY_REWARD_SHOW,
            SetBtnLabel = UPDATE_DAILY_BTN_SHOW,
            GetDailyInfo = UPDAYE_DAILY_COPY_COUNT
        }

        /// <summary>
        /// Static, so every instance shares them; they hold map subtypes of opened daily copies and
        /// opened team copies, and this class only appends to them.
        /// </summary>
        public static List<int> CopySubList = new List<int>();
        public static List<int> TeamSubList = new List<int>();

        /// <summary>
        /// The numeric value is used as an index into a config row's map_id array, so Easy picks
        /// map_id[0] and Hard picks map_id[3].
        /// </summary>
        public enum Difficulty : byte
        {
            Easy = 0,
            Normal,
            Elite,
            Hard,
            Night,
            Infermo,
            ARAF,
            Abyss,
        }

        /// <summary>
        /// Mirrors the rewardValue of the most recent progress update.
        /// </summary>
        public uint rewardGetAll = 0;
        public uint remainExp = 0;
        public uint remainGold = 0;
        /// <summary>
        /// Set by GetMapId to the difficulty index it last looked up.
        /// </summary>
        public uint currentN = 0;
        /// <summary>
        /// Current and maximum diamond and gold add counts, written by UpdateTimes and
        /// UpdateDailyInfo and cleared by SetAddCount.
        /// </summary>
        public byte diamCount = 0;
        public byte goldCount = 0;
        public byte MaxdiamCount = 0;
        public byte MaxgoldCount = 0;
        public byte AddCount = 0;


        /// <summary>
        /// The first two feed ShowCopyRedPoint; ShowTeamCopyRedTips is set only by
        /// SetTeamCopyTimesRedTips and ignores open states.
        /// </summary>
        public bool isShowDailyCopyRedTips = false;
        public bool isShowTeamCopyRedTips = false;
        public bool isShowDailyTeamCopyRedTips = false;
        public bool ShowTeamCopyRedTips = false;

        /// <summary>
        /// Last progress snapshot; null until UpdateDungeonProcess first runs, and UpdateTimes
        /// re-sends it only when present.
        /// </summary>
        public DailyDungeonProcessVo InfoVo;

        /// <summary>
        /// Open levels of watched features that were still closed at the last check; CheckOpenLevel
        /// compares the player level with the first entry.
        /// </summary>
        public List<int> OpenLevelList = new List<int>();
        /// <summary>
        /// Keyed by the entry's type byte, which the code compares with map subtypes, so each
        /// subtype keeps only its latest entry.
        /// </summary>
        public Dictionary<byte, PTypeDungeonDaily> DailyDic = new Dictionary<byte, PTypeDungeonDaily>();
        #endregion

        #region fuction

        /// <summary>
        /// The daily-team flag is not part of this result.
        /// </summary>
        public bool ShowCopyRedPoint()
        {
            return isShowDailyCopyRedTips || isShowTeamCopyRedTips;
        }

        public byte AllAddTimes
        {
            // The sum is cast to byte, so it wraps past 255: 200 + 100 gives 44.
            get { return (byte)(diamCount + goldCount); }
        }

        public bool isFullGuwu
        {
            get { return IsGuwuFull(); }
        }

        /// <summary>
        /// Returns true when both maximums are above zero and the wrapped sum still equals the
        /// plain sum.
        /// </summary>
        private bool IsGuwuFull()
        {
            if ((MaxdiamCount > 0 && MaxgoldCount > 0) && (AllAddTimes == diamCount + goldCount))
            {
                return true;                
            }
            return false;
        }

        /// <summary>
        /// Does nothing while OpenLevelList is empty; within this class the list is filled only by
        /// the sub-type scans that UpdateDungeonInfo runs.
        /// </summary>
        public void CheckOpenLevel(int level)
        {
            if(OpenLevelList.Count==0)
            {
                return;
            }

            // Once the level reaches the lowest pending open level, both scans rerun so newly
            // opened features move into the sub lists.
            if(level>=OpenLevelList[0])
            {
                GetTeamSubType();
                GetDailySubType();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Scans the team features 137, 321 and 323: each open one adds its map subtype to
        /// TeamSubList and drops its open level from OpenLevelList, and each closed one records its
        /// open level there as a pending threshold.
        /// </summary>
        void GetTeamSubType()
        {
            // The false argument is passed straight through to OpenLevelLimitManager on every
            // check in this class.
            if (OpenLevelLimitManager.CheckOpenState(137, false))
            {
                TeamSubList.Add(GetMapSubType(137));
                if(OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(137)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(137));
                }
            }
            else
            {
                // Appended on every scan while the feature stays closed, so one open level can be
                // listed more than once; Remove drops one copy at a time.
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(137));
            }

            if (OpenLevelLimitManager.CheckOpenState(321, false))
            {                
                TeamSubList.Add(GetMapSubType(321));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(321)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(321));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(321));
            }

            if (OpenLevelLimitManager.CheckOpenState(323, false))
            {                
                TeamSubList.Add(GetMapSubType(323));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(323)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(323));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(323));
            }
            // Recomputed after the list changes so the flag matches the new TeamSubList.
            SetDailyTeamCopyRedTips();
        }

        /// <summary>
        /// Does the same as GetTeamSubType for the daily features 318, 319, 320, 322, 324 and 326,
        /// appending to CopySubList instead.
        /// </summary>
        void GetDailySubType()
        {
            if (OpenLevelLimitManager.CheckOpenState(318, false))
            {                
                CopySubList.Add(GetMapSubType(318));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(318)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(318));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(318));
            }

            if (OpenLevelLimitManager.CheckOpenState(319, false))
            {                
                CopySubList.Add(GetMapSubType(319));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(319)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(319));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(319));
            }

            if (OpenLevelLimitManager.CheckOpenState(320, false))
            {                
                CopySubList.Add(GetMapSubType(320));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(320)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(320));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(320));
            }

            if (OpenLevelLimitManager.CheckOpenState(322, false))
            {                
                CopySubList.Add(GetMapSubType(322));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(322)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(322));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(322));
            }

            if (OpenLevelLimitManager.CheckOpenState(324, false))
            {                
                CopySubList.Add(GetMapSubType(324));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(324)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(324));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(324));
            }

            if (OpenLevelLimitManager.CheckOpenState(326, false))
            {                
                CopySubList.Add(GetMapSubType(326));
                if (OpenLevelList.Contains(OpenLevelLimitManager.GetOpenLevel(326)))
                {
                    OpenLevelList.Remove(OpenLevelLimitManager.GetOpenLevel(326));
                }
            }
            else
            {
                OpenLevelList.Add(OpenLevelLimitManager.GetOpenLevel(326));
            }

            // Sorting ascending puts the lowest pending open level first, which is the entry
            // CheckOpenLevel reads; entries appended later by GetTeamSubType are not sorted.
            OpenLevelList.Sort((a,b)=> { return a.CompareTo(b); });
            SetDailyCopyRedTips();
        }

        void SetDailyCopyRedTips()
        {
            isShowDailyCopyRedTips = ShowDailyTips;
        }

        void SetDailyTeamCopyRedTips()
        {
            isShowDailyTeamCopyRedTips = ShowDailyTeamCopyTips;
        }

        public void SetTeamCopyRedTips()
        {
            isShowTeamCopyRedTips = ShowTeamCopyTips;
        }

        public void SetTeamCopyTimesRedTips()
        {
            ShowTeamCopyRedTips = ShowTeamCopyTimeTips;
        }

        bool ShowDailyTips
        {
            get { return CheckDailyCopyTips(); }
        }

        bool ShowDailyTeamCopyTips
        {
            get { return CheckDailyTeamCopyTips(); }
        }

        bool ShowTeamCopyTips
        {
            get { return CheckTeamCopyTips(); }
        }

        bool ShowTeamCopyTimeTips
        {
            get { return CheckTeamCopyTimes(); }
        }

        /// <summary>
        /// True as soon as any DailyDic entry whose key is in CopySubList has a nonzero remain; an
        /// empty dictionary or list gives false.
        /// </summary>
        bool CheckDailyCopyTips()
        {
            foreach (byte key in DailyDic.Keys)
            {
                // The byte key widens to int, so it matches the int subtypes stored in the list.
                if (CopySubList.Contains(key) && DailyDic[key].remain != 0)
                {
                    return true;
                }
            }
            return false;
        }
        bool CheckDailyTeamCopyTips()
        {
            foreach (byte key in DailyDic.Keys)
            {
                if (TeamSubList.Contains(key) && DailyDic[key].remain != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares activity 62's daily limit with the count done so far, taken from ExperienceMode
        /// and treated as 0 when it has no entry; limit 3 and count 1 gives true.
        /// </summary>
        bool CheckTeamCopyTips()
        {
            int count = 0;
            // When feature 62 is closed the check stops here, before any config lookup.
            if (!OpenLevelLimitManager.CheckOpenState(62, false))
            {
                return false;                
            }

            SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(62);
            // The Infos lookup is guarded so a missing entry leaves count at 0 rather than
            // throwing.
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(62))
            {
                PLiveness pa = Singleton<ExperienceMode>.Instance.Infos[62];
                count = pa.count;
            }

            // Both ExperienceMode's own open check and a remaining count are needed for a tip.
            if (ExperienceMode.CheckIsOpen(62) && vo.limit > count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The same count-versus-limit comparison as CheckTeamCopyTips, without the open-state
        /// checks.
        /// </summary>
        bool CheckTeamCopyTimes()
        {
            int count = 0;
            SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(62);
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(62))
            {
                PLiveness pa = Singleton<ExperienceMode>.Instance.Infos[62];
                count = pa.count;
            }

            if (vo.limit > count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Zeros all four add counters so AllAddTimes becomes 0 and IsGuwuFull false; it sends no
        /// update.
        /// </summary>
        public void SetAddCount()
        {
            diamCount = 0;
            goldCount = 0;
            MaxdiamCount = 0;
            MaxgoldCount = 0;
        }

        /// <summary>
        /// Note the order of arguments: gold first, then diamond.
        /// </summary>
        public void UpdateTimes(byte golds, byte diams)
        {
            goldCount = golds;
            diamCount = diams;

            if (InfoVo != null)
            {
                // Each add is worth 10, since UPDAYE_DAILY_COPY_COUNT is 10: 2 gold plus 1 diamond
                // gives 30; the byte cast wraps above 25 adds, so 26 gives 4.
                InfoVo.addAttr = (byte)(AllAddTimes * UPDAYE_DAILY_COPY_COUNT);
                DataUpdateWithParam(UPDATE_PROCESS, InfoVo);
            }

            if (AllAddTimes >= 0)
            {
                // Listeners in both this mode and FiveRefineMode are told after the counts change.
                DataUpdate(UPDAYE_GUWU_INFO);
                //在五行地下城场景更新信息
                Singleton<FiveRefineMode>.Instance.DataUpdate(Singleton<FiveRefineMode>.Instance.UPDATE_ADDINFO);
            }
        }

        /// <summary>
        /// Copies both current and maximum counts from the server message, which are the values
        /// IsGuwuFull reads.
        /// </summary>
        public void UpdateDailyInfo(MapEmbraveInfoMsg_4_30 msg)
        {
            goldCount = msg.goldCount;
            diamCount = msg.diamCount;

            MaxdiamCount = msg.maxDiamCount;
            MaxgoldCount = msg.maxGoldCount;


            if (AllAddTimes >= 0)
            {
                DataUpdate(UPDAYE_GUWU_INFO);
                //在五行地下城场景更新信息
                Singleton<FiveRefineMode>.Instance.DataUpdate(Singleton<FiveRefineMode>.Instance.UPDATE_ADDINFO);
            }
        }

        public void UpdateDugenProcessInfo(byte addTime)
        {
        }

        /// <summary>
        /// Reads the map currently loaded by MapParser: type 5 with subtype 20.
        /// </summary>
        public bool IsExpDungeon()
        {
            return MapParser.Instance.MapVo.type == 5 && MapParser.Instance.MapVo.subtype == 20;
        }

        public bool IsGoldDungeon()
        {
            return MapParser.Instance.IsGoldCopy;
        }

        /// <summary>
        /// Looks up the activity row, records the difficulty index in currentN and returns that
        /// entry of map_id; Elite reads map_id[2], and an index past the array's end throws.
        /// </summary>
        public uint GetMapId(uint id, Difficulty type)
        {
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            currentN = (byte)type;
            return vo.map_id[(byte)type];
        }

        //是否是经验本
        public bool IsExpDungeon(uint mapId)
        {
            bool result = false;
            // Unlike IsExpDungeon(int), which compares an activity id, this uint overload searches
            // row 136's map_id list for the map, so an int argument and a uint argument of the
            // same value take different paths.
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(136u);
            for (int i = 0; i < vo.map_id.Length; i++)
            {
                if (mapId == vo.map_id[i])
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        //获取本地城难度
        public DailyDungeonMode.Difficulty GetDifficulty(uint id, uint mapId)
        {
            // Returns the index where mapId sits in the row's map_id list as a Difficulty, falling
            // back to Normal when it is absent: a match at index 3 gives Hard.
            DailyDungeonMode.Difficulty result = Difficulty.Normal;
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            for (int i = 0; i < vo.map_id.Length; i++)
            {                
                if (mapId == vo.map_id[i])
                {
                    result = (DailyDungeonMode.Difficulty)i;
                    break;
                }
            }
            return result;
        }

        //是否是金币本
        public bool IsGoldDungeon(uint mapId)
        {
            bool result = false;
            // Searches row 137's map_id list, the uint counterpart of IsGoldDungeon(int).
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(137u);
            for (int i = 0; i < vo.map_id.Length; i++)
            {
                if (mapId == vo.map_id[i])
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        //是否在日常副本中
        public bool IsDailyDungeon(uint mapId)
        {
            // A map counts as daily when it belongs to either the 136 or the 137 row.
            return IsExpDungeon(mapId) || IsGoldDungeon(mapId);
        }

        //是否是活动地图
        public bool IsDevelopCopy(SysMapVo MapVo)
        {
            // True only for type 5 maps whose subtype is from 25 to 32 inclusive.
            if (MapVo.type == 5)
            {
                if (MapVo.subtype == 25 || MapVo.subtype == 26 ||
                    MapVo.subtype == 27 || MapVo.subtype == 28 ||
                    MapVo.subtype == 29 || MapVo.subtype == 30 ||
                    MapVo.subtype == 31 || MapVo.subtype == 32)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        //是否在日常副本中
        public bool IsDailyDungeon(int id)
        {
            // Matches activity ids, not map ids; the int overload is chosen for int arguments.
            return id == 136 || id == 137 ||
                id == 320 || id == 318 ||
                id == 319 || id == 323 ||
                id == 324 || id == 321 ||
                id == 322 || id == 326;
        }

        /// <summary>
        /// Reads the current map, and uses type 2 where IsExpDungeon() uses type 5.
        /// </summary>
        public bool IsDailyDungeon()
        {
            return MapParser.Instance.MapVo.type == 2 && (MapParser.Instance.MapVo.subtype == 21 || MapParser.Instance.MapVo.subtype == 20);
        }

        /// <summary>
        /// The int overloads compare activity ids directly and read no config.
        /// </summary>
        public bool IsExpDungeon(int id)
        {
            return id == 136;
        }

        public bool IsGoldDungeon(int id)
        {
            return id == 137;
        }

        /// <summary>
        /// The daily id set without 136 and 137.
        /// </summary>
        public bool IsNeedShowOver(int id)
        {
            if (id == 318 || id == 319 ||
                id == 320 || id == 321 ||
                id == 322 || id == 323 ||
                id == 324 || id == 326)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The daily limit from the activity config row.
        /// </summary>
        public int GetTimesTotal(uint id)
        {
            return BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id).limit;
        }

        /// <summary>
        /// Builds a new snapshot on each call and replaces InfoVo with it, so UpdateTimes later
        /// refreshes the latest one.
        /// </summary>
        internal void UpdateDungeonProcess(
            byte type,
            byte wave,
            byte waveSum,
            uint rewardValue,
            uint rewardData,
            uint extraParam)
        {
            DailyDungeonProcessVo msg = new DailyDungeonProcessVo();
            msg.type = type;
            msg.wave = wave;
            msg.waveSum = waveSum;
            msg.rewardValue = rewardValue;
            msg.rewardData = rewardData;
            msg.extraParam = extraParam;
            // Kept in a field as well so it outlives the snapshot.
            rewardGetAll = rewardValue;
            // Uses the same add-count formula as UpdateTimes, so both paths give equal addAttr
            // values.
            msg.addAttr = (byte)(AllAddTimes * UPDAYE_DAILY_COPY_COUNT);
            InfoVo = msg;
            DataUpdateWithParam(UPDATE_PROCESS, InfoVo);
        }

        internal void UpdateGoldProcess()
        {
        }

        /// <summary>
        /// Returns 0 when the activity row is missing; otherwise the subtype of the first map in
        /// map_id stands for the whole activity.
        /// </summary>
        public int GetMapSubType(int id)
        {
            SysDailyActivityDungeonVo daily = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((uint)id);
            if (daily == null) return 0;
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(daily.map_id[0]);
            return mapVo.subtype;
        }

        /// <summary>
        /// Inserts or overwrites each entry by its type, updating remainExp or remainGold when the
        /// type matches the subtype of row 136 or 137.
        /// </summary>
        public void UpdateDungeonInfo(DungeonInfoDailyMsg_8_51 msg)
        {
            List<PTypeDungeonDaily> list = msg.list;
            for (int i = 0; i < list.Count; i++)
            {
                if (!DailyDic.ContainsKey(list[i].type))
                {
                    DailyDic.Add(list[i].type, list[i]);
                }
                else
                {
                    DailyDic[list[i].type] = list[i];
                }

                if (list[i].type == GetMapSubType(136))
                {
                    remainExp = list[i].remain;
                }
                else if (list[i].type == GetMapSubType(137))
                {
                    remainGold = list[i].remain;
                }
            }
            // Sent before the sub lists and red tips are recomputed, so listeners at this moment
            // still see the previous flags.
            DataUpdate(UPDAYE_DAILY_COPY_COUNT);
            // Daily runs first and sorts OpenLevelList before the team scan appends to it.
            GetDailySubType();
            GetTeamSubType();
        }

        /// <summary>
        /// Returns null both when the dictionary is empty and when the type is absent.
        /// </summary>
        public PTypeDungeonDaily GetCopyInfoByType(byte type)
        {
            if(DailyDic.Count==0)
            {
                return null;
            }
            if(DailyDic.ContainsKey(type))
            {
                return DailyDic[type];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps remain and list into a DailyDungeonInfoVo and sends it under UPDATE_INFO; when the
        /// subtype is that of row 136 or 137 it also updates the matching remain field and sends
        /// its own code first.
        /// </summary>
        internal void UpdateDungeonInfo(
            ushort remain,
            List<PDungeonDailyInfo> list,
            uint mapSubType)
        {
            DailyDungeonInfoVo info = new DailyDungeonInfoVo();
            info.remain = remain;
            info.list = list;
            // The uint subtype is compared with the int from GetMapSubType, so both widen to long
            // before comparing.
            if (mapSubType == GetMapSubType(136))
            {
                remainExp = remain;
                DataUpdateWithParam(UPDATE_REMAIN_EXP,(uint)remain);
            }
            else if (mapSubType == GetMapSubType(137))
            {
                remainGold = remain;
                DataUpdateWithParam(UPDATE_REMAIN_GOLD, (uint)remain);
            }
            DataUpdateWithParam(UPDATE_INFO, info);
        }

        /// <summary>
        /// The parameters rewardGetAll and currentN hide the fields with the same names inside this
        /// method.
        /// </summary>
        public uint GetExpDoublePrice(
            uint priceID,
            uint rewardGetAll,
            uint currentN)
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            // The currentN argument, not the field, picks the diam entry: 2 reads diam[2].
            return vo.diam[currentN];
        }
        #endregion
    }
}
