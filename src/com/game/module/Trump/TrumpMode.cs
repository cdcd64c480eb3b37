/*
 * Keeps the client's list of owned trumps and the main/assist team state, and answers lookups,
 * level and star text, red-dot checks and idle tip lines from that state. Server data enters
 * through SetTrumpList, updateTrumpList and AddOneTrump, which write AllTrumps, re-sort it with
 * TrumpLogic.SortTrump and notify listeners through DataUpdate using the event constants below.
 * Merges also set NeedReCheckTips, so the cached ShowTips result is recomputed on its next read.
 * UpdateNowMainTrump sets NowMainTrumpID, which the out-set and team-slot checks read. Tip
 * configuration is built on first use from the SysTipsVo table and chosen by player level.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpMode : BaseMode<TrumpMode>
    {
        public const uint TRUMP_ADD_LVL = 50;
        /// <summary>
        /// Upper bound on assist slots; GetMaxAssistCount caps its table value with this.
        /// </summary>
        public const uint MAX_ASSIST = 6;
        public const int TrumpInLingBaoNumMax = 4;
        public bool isShowRedTips = false;  //小红点-starPanel-TrumpIcon主界面点击出战法宝，该属性为true则有红点
        public bool isCanOutSet = false;  //可以出战 可激活
        public bool isTrumpTeamCanAddNewSet = false; //法宝队伍可以新增
        /// <summary>
        /// After UpdateNowMainTrump, holds only the current main trump, or the null that
        /// GetTrumpById returned for an unknown id.
        /// </summary>
        public List<TrumpVo> LingbaoList = new List<TrumpVo>();
        /// <summary>
        /// Rebuilt at the end of every SetTrumpList call, so both lists stay null until that first
        /// call.
        /// </summary>
        public List<TrumpVo> ShenShouList;
        public List<TrumpVo> NorMalList;
        public uint TeamFightPoint;

        public TrumpMode()
        {
     
        }

        #region Method
        //更新法宝红点是否显示
        public void SetTrunpCanOutSetRedTips()
        {
            // ShowBubbleEffect is raised only when the state changes from false to true, so
            // repeated calls while a trump can still be set out do not fire it again.
            if (isCanOutSet == false && GetTrumpCanOutSetState() == true)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isCanOutSet = GetTrumpCanOutSetState();
        }

        //更新出战队伍是否可上阵
        public void SetTrumpTeamState()
        {
            isTrumpTeamCanAddNewSet = GetTrumpTeamState();
        }

        //获取是否可以出战 
        public bool GetTrumpCanOutSetState()
        {
            // Zero means no main trump is active, and only then can one be set out.
            if (NowMainTrumpID == 0)
            {
                return true;
            }
            return false;
        }

        //获取是否可以再添加一个
        public bool GetTrumpTeamState()
        {
            // With no main trump there is no team to extend.
            if (NowMainTrumpID != 0)         //队伍是否没人
            {
                // lingbao is dereferenced right away, so NowMainTrumpID is expected to match an
                // entry in AllTrumps.
                TrumpVo lingbao = GetTrumpById(NowMainTrumpID);
                uint maxassist = Singleton<TrumpMode>.Instance.GetMaxAssistCount(NowMainTrumpID);
                // Two conditions must hold: a free slot under the evolution-based cap, and at
                // least one owned trump not yet in the team.
                if (lingbao.pTrump.assist.Count < maxassist) //队伍没满
                {
                    if (ReturnListCount(lingbao.pTrump.assist) > 0)  //还有法宝可以上阵
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        //返回神兽
        private List<TrumpVo> ReturnShenShouTrump()
        {
            List<TrumpVo> list = new List<TrumpVo>();
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    // Titles above LEGEND_PET_TITLE go here; equal or lower titles go to
                    // ReturnNormalTrump, so the two lists together cover AllTrumps exactly once.
                    if (AllTrumps[i].SysTrump.title > LEGEND_PET_TITLE)
                    {
                        list.Add(AllTrumps[i]);
                    }
                }
            }
            return list;
        }

        //返回法宝
        private List<TrumpVo> ReturnNormalTrump()
        {
            List<TrumpVo> list = new List<TrumpVo>();
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].SysTrump.title <= LEGEND_PET_TITLE)
                    {
                        list.Add(AllTrumps[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns 0 when the uid is not owned; otherwise the assist slot count unlocked by the
        /// trump's evolution, capped at MAX_ASSIST.
        /// </summary>
        public uint GetMaxAssistCount(uint id)
        {
            TrumpVo trumpVo = GetTrumpById(id);
            uint maxAssist = 0;
            if (trumpVo != null)
            {
                List<SysTrumpAssistSpaceVo> list = BaseDataMgr.instance.GetDataListByType<SysTrumpAssistSpaceVo>();
                // Scans the table from its last row and takes the first row whose lvl does not
                // exceed the evolution. Example: rows (lvl 0, space 2), (lvl 3, space 4), (lvl 6,
                // space 5) with evolution 4 give 4.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    SysTrumpAssistSpaceVo spaceVo = list[i];
                    if (spaceVo.lvl <= trumpVo.pTrump.evolution)
                    {
                        maxAssist = spaceVo.space;
                        break;
                    }
                }
            }
            return Math.Min(MAX_ASSIST, maxAssist);
        }


        // 格式如：100封5阶、1阶110级
        public string GetTrumplevel2(uint level)
        {
            string levelText = string.Empty;
            // Trace: 310 gives 310/150 = 2 and 310%150 = 10, so "2", word, "10", word; 300 has
            // remainder 0 and gives 300/150 - 1 = 1 with the other pair of words; 150 and below
            // print the level and a single word.
            if (level >= 151)
            {
                // Only remainders of 0 or at least 1 are possible, so exactly one of these
                // branches runs for levels of 151 and above.
                if (level % 150 >= 1)
                {
                    levelText = (level / 150) + LanguageManager.GetWord("TrumpMode_100") + (level % 150)
                        + LanguageManager.GetWord("TrumpMode_200");
                }
                else if (level % 150 == 0)
                {
                    uint levels = level / 150 - 1;
                    levelText = levels + LanguageManager.GetWord("TrumpMode_300") + LanguageManager.GetWord("TrumpMode_400");
                }
            }
            else
            {
                levelText = level + LanguageManager.GetWord("TrumpMode_500");
            }
            return levelText;
        }
        // 格式如：100封5阶、1阶110级
        public string GetTrumplevel(PCustomDataType.PTrump pTrump)
        {
            string levelText = string.Empty;
            // Same split as GetTrumplevel2 but reads the level from the PTrump and uses its own
            // set of language keys.
            if (pTrump.level >= 151)
            {
                if (pTrump.level % 150 >= 1)
                {
                    levelText = (pTrump.level / 150) + LanguageManager.GetWord("TrumpMode_600")
                        + (pTrump.level % 150) + LanguageManager.GetWord("TrumpMode_700");
                }
                else if (pTrump.level % 150 == 0)
                {
                    int level = pTrump.level / 150 - 1;
                    levelText = level + LanguageManager.GetWord("TrumpMode_800") + LanguageManager.GetWord("TrumpMode_900");
                }
            }
            else
            {
                levelText = pTrump.level + LanguageManager.GetWord("TrumpMode_1000");
            }
            return levelText;
        }

        /// <summary>
        /// Differs from GetNowQuality only at quality 14: here 14 passes the first test and returns
        /// 14, while GetNowQuality returns 0.
        /// </summary>
        public ushort GetNowQuality2(PCustomDataType.PTrump pTrump)
        {
            byte StarNum2;
            // Trace: quality 30 gives TimeStar 2 and (30-2)%14 = 0, so 0; quality 20 gives
            // TimeStar 1 and 19%14 = 5, not 0, so 20%15 = 5.
            int TimeStar = (pTrump.quality / 15);
            if (pTrump.quality <= 14)
            {
                StarNum2 = (byte)(pTrump.quality);
            }
            else if ((pTrump.quality - TimeStar) % 14 == 0)
            {
                StarNum2 = 0;
            }
            else
            {
                StarNum2 = (byte)(pTrump.quality % 15);
            }
            return StarNum2;
        }

        //得到此时的星级
        public ushort GetNowQuality(PCustomDataType.PTrump pTrump)
        {
            byte StarNum2;
            int TimeStar = (pTrump.quality / 15);
            // Trace: quality 14 fails this strict test, then TimeStar 0 and 14%14 = 0 give 0;
            // quality 13 returns 13.
            if (pTrump.quality < 14)
            {
                StarNum2 = (byte)(pTrump.quality);
            }
            else if ((pTrump.quality - TimeStar) % 14 == 0)
            {
                StarNum2 = 0;
            }
            else
            {
                StarNum2 = (byte)(pTrump.quality % 15);
            }
            return StarNum2;
        }

        /// <summary>
        /// Sorts in place by ascending key (slot position); entries with equal keys compare as 0.
        /// </summary>
        public void SortByPos(List<PKeyValue> list)
        {
            list.Sort(SortByPosFun);
        }

        private int SortByPosFun(PKeyValue a, PKeyValue b)
        {
            if (a.key == b.key)
            {
                return 0;
            }
            return a.key < b.key ? -1 : 1;
        }

        /// <summary>
        /// The assist entries are rebuilt as new PKeyValue objects, so editing the copy's key or
        /// val leaves the source set untouched; mainId and set are assigned directly.
        /// </summary>
        public PTrumpSet ClonePTrumpSet(PTrumpSet set)
        {
            PTrumpSet ret = new PTrumpSet();
            ret.mainId = set.mainId;
            ret.set = set.set;
            ret.assistList = new List<PKeyValue>();
            foreach (PKeyValue kv in set.assistList)
            {
                PKeyValue kvCopy = new PKeyValue();
                kvCopy.key = kv.key;
                kvCopy.val = kv.val;
                ret.assistList.Add(kvCopy);
            }
            return ret;
        }

        bool flag101 = false;
        /// <summary>
        /// Set by SetTrumpList and updateTrumpList when a server trump has trumpId 101; only the
        /// full rebuild in SetTrumpList resets it to false.
        /// </summary>
        public bool have101 { get { return flag101; } set { flag101 = value; } }

        public void SetRedTips()
        {
            // While the feature is closed the flag is cleared and the method returns early, so no
            // CHECK_RED_TIPS_TRUMP update is sent.
            if (!OpenLevelLimitManager.CheckOpenState(4, false))
            {
                isShowTrump = false;
                return;
            }
            bool determine = TrumpMode.Instance.ShowTips;
            // Bubble effect fires only on the false-to-true change, as in
            // SetTrunpCanOutSetRedTips.
            if (isShowTrump == false && determine == true)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;

            }
            isShowTrump = determine;
            // Listeners are notified on every pass through here, whether or not the flag changed.
            DataUpdate(CHECK_RED_TIPS_TRUMP);
        }
        public void SetCanActiveRedTips()
        {
            // Same gating and rising-edge handling as SetRedTips, applied to the can-summon flag
            // from isCanCallTrump.
            if (!OpenLevelLimitManager.CheckOpenState(4, false))
            {
                isShowTrumpCanActive = false;
                return;
            }
            bool determine = TrumpMode.Instance.isCanCallTrump;
            if (isShowTrumpCanActive == false && determine == true)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowTrumpCanActive = determine;
            DataUpdate(CHECK_RED_TIPS_TRUMP);

        }



        private bool _isShowTips;
        /// <summary>
        /// Lazily cached: TrumpLogic.checkNeedTips runs only when NeedReCheckTips is set, then the
        /// flag is cleared until a trump list update sets it again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = TrumpLogic.checkNeedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }


        /// <summary>
        /// Starts true so the first ShowTips read always computes.
        /// </summary>
        private bool _needReCheckTips = true;
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        private TrumpVo _CurrentTrump;
        /// <summary>
        /// Written only by AddOneTrump, once for each newly added trump, just before it sends
        /// NewTrump.
        /// </summary>
        public TrumpVo CurrentTrump
        {
            get { return _CurrentTrump; }
            private set { _CurrentTrump = value; }
        }

        private uint[] _UpgradedSkill ;
        public uint[] UpgradedSkill
        {
            get { return _UpgradedSkill; }
            private set { _UpgradedSkill = value; }
        }


        //我所拥有的法宝
        public List<TrumpVo> MyTrumpList = new List<TrumpVo>();
        private List<TrumpVo> _allTrumps;
        /// <summary>
        /// The getter creates the backing list on first access, so callers get a list instead of
        /// null; the private setter is the only way to replace it.
        /// </summary>
        public List<TrumpVo> AllTrumps
        {
            get { InitTrumps(); return _allTrumps; }
            private set { _allTrumps = value; }
        }

        /// <summary>
        /// SysTrumpVo table rows, loaded on the first isCanCall call and reused afterwards.
        /// </summary>
        private List<SysTrumpVo> all;
        /// <summary>
        /// Snapshot of a trump's previous data taken by updateTrumpList before the trump is
        /// overwritten; with several updates in one call it holds the last one.
        /// </summary>
        public TrumpVo trumpVoOld;
        /// <summary>
        /// 0 means no main trump; set by UpdateNowMainTrump.
        /// </summary>
        public uint NowMainTrumpID;
        public bool isShowTrump = false;
        public bool isShowTrumpCanActive = false;
        /// <summary>
        /// Built by InitConfig from SysTipsVo; stays null while that table is unavailable.
        /// </summary>
        List<TipVo> tipsConfigs;
        private bool inited = false;
        /// <summary>
        /// Separator used to split the tip table's content and tips strings.
        /// </summary>
        private char[] spl = new char[] { '|' };
        public float nextSpeak = 0f;

        #region 常亮
        /// <summary>
        /// Event ids passed to DataUpdate and DataUpdateWithParam so listeners can tell which
        /// change happened.
        /// </summary>
        public static int UPDATE_TRUMP_TEAM_INFO3 = 53;  //更新法宝队伍信息
        public static int UPDATE_TRUMP_TEAM_INFO2 = 54;  //更新法宝队伍信息
        public static int UPDATE_TRUMP_TEAM_INFO = 55;  //更新法宝队伍信息
        public static int CHECK_TRUMP_RED_POINT = 100;
        public static int CHECK_TRUMP_ACTIVE_RED_POINT = 101;

        public static int CHECK_CAN_OUT_SET = 132;  //激活设置
        public static int CHECK_TRUMP_CAN_OUTSET_RED_POINT = 133;   //更新法宝激活红点 
        public static int SHOP_TRUMP_MODEL = 201;

        public static int CLOSE_TRUMP_MODEL = 202;

        public static int CHECK_RED_TIPS_TRUMP = 300;

        public static int SET_NOW_MAIN_TRUMP = 52;
        public const int TrumpList = 1;
        public const int NewTrump = 2;
        public const int UpdatedTrump = 3;
        public const int UpEvloveTrump = 4;
        public const int UpQualityTrump = 5;
        public const int SkillUpgrade = 6;
        public const int LevelUpgrade = 10;
        public const int UpdateRebirthSkill = 11;      // 更新法宝法术怒技能
        [Obsolete("use CommonEnum->PetTitleConst")]
        public readonly byte LEGEND_PET_TITLE = 4;      // 传说法宝Type界限

        #endregion

        /// <summary>
        /// True when an owned trump of title 4 or below can upgrade or evolve, or when a table
        /// trump of that title is not owned yet but can be obtained, with table id 999 excluded
        /// from the second check.
        /// </summary>
        public bool ShowNarmalhhhd()
        {

            foreach (TrumpVo trumpVo in TrumpMode.Instance.GetAllTrump())
            {
                if (TrumpLogic.CanUpgradeOrTopo(trumpVo.pTrump) || TrumpLogic.CanEvolve(trumpVo.pTrump))
                {
                    if (trumpVo.SysTrump.title <= 4)
                    {
                        return true;
                    }

                }
            }
            foreach (SysTrumpVo trumpVoa in TrumpLogic.SysTrumps)
            {
                if (trumpVoa.title <= 4)
                {
                    if (!TrumpLogic.IsOwn(trumpVoa) && TrumpLogic.CanOwn(trumpVoa))
                    {
                        if(trumpVoa.id == 999)
                            continue;
                        return true;
                    }
                }

            }

            return false;
        }


        /// <summary>
        /// Same two passes as ShowNarmalhhhd but only for title 5, and without the id 999
        /// exclusion.
        /// </summary>
        public bool ShowSpecialhhhd()
        {

            foreach (TrumpVo trumpVo in TrumpMode.Instance.GetAllTrump())
            {
                if (TrumpLogic.CanUpgradeOrTopo(trumpVo.pTrump) || TrumpLogic.CanEvolve(trumpVo.pTrump))
                {
                    if (trumpVo.SysTrump.title == 5)
                    {
                        return true;
                    }

                }
            }
            foreach (SysTrumpVo trumpVoa in TrumpLogic.SysTrumps)
            {
                if (trumpVoa.title == 5)
                {
                    if (!TrumpLogic.IsOwn(trumpVoa) && TrumpLogic.CanOwn(trumpVoa))
                    {
                        return true;
                    }
                }

            }

            return false;
        }




        /// <summary>
        /// 是否可以召唤神兽
        /// </summary>
        public bool isCanCallTrump
        {
            get { return isCanCall(); }
        }
        private bool isCanCall()
        {
            // The first call loads the table and then runs the check as well.
            if (all == null)
            {
                all = BaseDataMgr.instance.GetDataListByType<SysTrumpVo>();
            }
            if (all != null)
            {
                foreach (SysTrumpVo v in all)
                {
                    // 是否拥有神兽
                    // 是否满足召唤条件
                    // 是不是蛋
                    if (!TrumpLogic.IsOwn(v) && TrumpLogic.CanOwn(v) && v.id != 999)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list holding the same TrumpVo references, so callers can add, remove or
        /// reorder without touching AllTrumps.
        /// </summary>
        public List<TrumpVo> GetAllLingBao()
        {
            List<TrumpVo> tmpLingbao = new List<TrumpVo>();
            int count = AllTrumps.Count;
            for (int i = 0; i < count; i++)
            {
                TrumpVo v = AllTrumps[i];
                tmpLingbao.Add(v);
            }
            return tmpLingbao;
        }

        /// <summary>
        /// Matching goes through List.IndexOf, so it follows PKeyValue's equality; only the first
        /// match is removed.
        /// </summary>
        public void RemoveFromList(List<PKeyValue> list, PKeyValue kv)
        {
            if (list == null)
            {
                return;
            }
            int index = list.IndexOf(kv);
            if (index != -1)
            {
                list.RemoveAt(index);
            }
        }

        /// <summary>
        /// Removes the first entry whose val, the trump uid, equals id, and stops there.
        /// </summary>
        public void RemoveFromList(List<PKeyValue> list, uint id)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].val == id)
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Entries are looked up by key, the slot position; FindFromList below matches on val, the
        /// trump uid, instead.
        /// </summary>
        public PKeyValue FindFromListByPos(List<PKeyValue> list, uint pos)
        {
            if (list == null)
            {
                return null;
            }
            foreach (PKeyValue kv in list)
            {
                if (kv.key == pos)
                {
                    return kv;
                }
            }
            return null;
        }

        public PKeyValue FindFromList(List<PKeyValue> list, uint id)
        {
            if (list == null)
            {
                return null;
            }
            foreach (PKeyValue kv in list)
            {
                if (kv.val == id)
                {
                    return kv;
                }
            }
            return null;
        }

        /// <summary>
        /// Shallow copy of AllTrumps in its current sorted order.
        /// </summary>
        public List<TrumpVo> GetAllTrump(bool HaveTiangong = false)
        {
            List<TrumpVo> trumps = new List<TrumpVo>();
            int count = AllTrumps.Count;
            for (int i = 0; i < count; i++)
            {
                TrumpVo v = AllTrumps[i];
                trumps.Add(v);
            }
            return trumps;
        }

        public void UpdateTrumpTeamInfo(TrumpAdjustAssistMsg_38_7 msg)
        {
            TrumpVo lingbao = null;
            // The new assist list is stored on both the server record and the view object so both
            // stay in step; with no matching main id, listeners receive null.
            foreach (TrumpVo v in AllTrumps)
            {
                if (v.Id == msg.mainId)
                {
                    v.pTrump.assist = msg.assist;
                    v.assist = msg.assist;
                    lingbao = v;
                }
            }
            DataUpdateWithParam(UPDATE_TRUMP_TEAM_INFO, lingbao);
        }

        public void SetTrumpList(List<PCustomDataType.PTrump> trumps, bool isUpdate)
        {
            // Ensures the backing list exists before a merge or rebuild.
            InitTrumps();
            if (isUpdate)
            {
                updateTrumpList(trumps);
            }
            else
            {
                // Full rebuild: the same list instance is cleared and refilled, so references held
                // elsewhere see the new contents.
                AllTrumps.Clear();
                have101 = false;
                foreach (PCustomDataType.PTrump trump in trumps)
                {
                    if (trump.trumpId == 101)
                    {
                        have101 = true;
                    }
                    AllTrumps.Add(TrumpLogic.CreateTrumpVo(trump));
                }
                AllTrumps.Sort(TrumpLogic.SortTrump);
                DataUpdate(TrumpList);
                NeedReCheckTips = true;
            }
            // These steps run for both the merge and the rebuild paths.
            TrumpEquipMode.Instance.CheckHHHD();
            Singleton<TrumpEquipMode>.Instance.DataUpdate(UpdateRebirthSkill);

            // Derived lists are recomputed here only, so trumps added through AddOneTrump are not
            // in them until the next SetTrumpList call.
            ShenShouList = ReturnShenShouTrump();
            NorMalList = ReturnNormalTrump();
        }

        public void UpdateNowMainTrump(TrumpActiveMsg_38_9 msg)
        {
            // An empty list clears the main id but leaves LingbaoList as it was.
            if (msg.trumpList.Count < 1)
            {
                NowMainTrumpID = 0;
            }
            else
            {
                // Only the first entry of the message is used as the main trump.
                NowMainTrumpID = msg.trumpList[0].id;
                LingbaoList.Clear();
                LingbaoList.Add(GetTrumpById(msg.trumpList[0].id));
            }
            DataUpdateWithParam(SET_NOW_MAIN_TRUMP, NowMainTrumpID);
        }

        /// <summary>
        /// Matches the table trumpId; GetTrumpById matches the instance Id and GetTrumpVoByTrumpID
        /// matches SysTrump.id. Each returns the first match.
        /// </summary>
        public TrumpVo GetTrumpByTrumpId(uint trumpId)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo v in AllTrumps)
                {
                    if (v.trumpId == trumpId)
                    {
                        return v;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for a missing set or mainId 0; otherwise collects the evolution of each
        /// assist trump by uid and passes them to the array overload.
        /// </summary>
        public SysTrumpAssistVo GetTrumpAssistVoByCondition(PCustomDataType.PTrumpSet set)
        {
            if (set == null || set.mainId == 0)
            {
                return null;
            }
            int[] evolutions = new int[set.assistList.Count];

            int i = 0;
            foreach (PKeyValue kv in set.assistList)
            {
                // Each assist uid must resolve through GetTrumpById, because the result is
                // dereferenced right away.
                evolutions[i] = GetTrumpById(kv.val).pTrump.evolution;
                i++;
            }

            return GetTrumpAssistVoByCondition(evolutions);
        }

        public SysTrumpAssistVo GetTrumpAssistVoByCondition(int[] evolutions)
        {
            List<SysTrumpAssistVo> assistVos = BaseDataMgr.instance.GetDataListByType<SysTrumpAssistVo>();
            // Scans the table from its last row and returns the first row whose unlock pair is
            // met, or null when none is. Example: unlock {2, 5} with evolutions {6, 3, 5} matches,
            // because two values are at least 5.
            for (int i = assistVos.Count - 1; i >= 0; i--)
            {
                SysTrumpAssistVo assistVo = assistVos[i];
                uint[] unlock = assistVo.unlock;
                if (CheckAssistUnlock(unlock[0], unlock[1], evolutions))
                {
                    return assistVo;
                }
            }
            return null;
        }

        /// <summary>
        /// num is the number of assists needed and evolution is the minimum evolution each one must
        /// have.
        /// </summary>
        private bool CheckAssistUnlock(uint num, uint evolution, int[] evolutions)
        {
            int count = 0;
            foreach (int val in evolutions)
            {
                if (val >= evolution)
                {
                    count++;
                }
                // The check runs inside the loop, so an empty array returns false even when num is
                // 0.
                if (count >= num)
                {
                    return true;
                }
            }
            return false;
        }

        public int ReturnListCount(List<uint> list)
        {
            if (AllTrumps == null)
            {
                return 0;
            }
            // Trace: 8 owned trumps, one with table id 999 and 3 assists gives 8 - 1 - 1 - 3 = 3.
            int count = AllTrumps.Count - 1;//扣除主战法宝
            foreach (TrumpVo trump in AllTrumps)
            {
                if (trump.SysTrump.id == 999)
                {
                    count--;
                }
            }
            count = count - list.Count;
            return count;
        }

        public TrumpVo GetTrumpById(uint uid)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo v in AllTrumps)
                {
                    if (v.Id == uid)
                    {
                        return v;
                    }
                }
            }
            return null;
        }


        public TrumpVo GetTrumpVoByTrumpID(uint trumpid)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo v in AllTrumps)
                {
                    if (v.SysTrump.id == trumpid)
                    {
                        return v;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sums fight over all owned trumps into a ulong.
        /// </summary>
        public ulong GetAllTrumpFight()
        {
            ulong totalFight = 0;
            if (AllTrumps != null)
            {
                foreach (TrumpVo v in AllTrumps)
                {
                    totalFight = totalFight + v.fight;
                }
            }
            return totalFight;
        }

        /// <summary>
        /// Index into the sorted AllTrumps, or -1; any later sort can change it.
        /// </summary>
        public int GetTrumpIndexById(uint uid)
        {
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].Id == uid)
                    {
                        return i;
                    }
                }

            }
            return -1;
        }

        public TrumpVo GetFightPetVo()
        {
            return null;
        }

        private PPet GetFightPet()
        {
            return null;
        }

        /// <summary>
        /// Creates the list only if it is missing, so an existing collection is never replaced.
        /// </summary>
        private void InitTrumps()
        {
            if (_allTrumps == null)
            {
                _allTrumps = new List<TrumpVo>();
            }
        }

        public void AddOneTrump(List<TrumpVo> trumps)
        {
            InitTrumps();
            // Added trumps are sorted in with the rest, and TrumpList is sent once before any
            // NewTrump events.
            AllTrumps.AddRange(trumps);
            AllTrumps.Sort(TrumpLogic.SortTrump);
            DataUpdate(TrumpList);
            foreach (TrumpVo v in trumps)
            {
                // Listeners handling NewTrump read CurrentTrump, so it is set before each
                // notification.
                CurrentTrump = v;
                DataUpdate(NewTrump);
            }
        }

        public void updateTrumpList(List<PCustomDataType.PTrump> turmpList)
        {
            bool isUpdateTrump = false;
            bool isUpdateEvolveTrump = false;
            bool isUpdateQualityTrump = false;
            foreach (PCustomDataType.PTrump newTrump in turmpList)
            {
                if (newTrump.trumpId == 101)
                {
                    have101 = true;
                }
                // Incoming entries are matched to owned ones by trumpId, not by instance id.
                TrumpVo v = GetTrumpByTrumpId(newTrump.trumpId);
                if (v == null)
                {
                    v = TrumpLogic.CreateTrumpVo(newTrump);
                    // Checked before the Add, so this runs only when the very first trump arrives
                    // into an empty collection.
                    if (AllTrumps.Count == 0)
                    {
                        LingBaoGroupMode.Instance.FirstGetLingBao(newTrump.id);
                        TrumpView.Instance.CloseView();
                    }          
                    AllTrumps.Add(v);
                }
                else
                {
                    // Rises in quality and evolution are tracked separately; evolution wins when
                    // both occur, because of the else-if further down.
                    if ((newTrump.quality - v.pTrump.quality) > 0)
                    {
                        isUpdateQualityTrump = true;
                    }
                    if ((newTrump.evolution - v.pTrump.evolution) > 0)
                    {
                        isUpdateEvolveTrump = true;
                    }
                    trumpVoOld = new TrumpVo();
                    // The old data is copied into trumpVoOld before v is overwritten in place, so
                    // existing references to v see the new values.
                    TrumpLogic.SetTrumpVo(v.pTrump, trumpVoOld, 0);
                    TrumpLogic.SetTrumpVo(newTrump, v, 0);
                }
                if (isUpdateTrump == false)
                {
                    // Flags UpdatedTrump when the trump open in the operation view is among the
                    // changes.
                    if (TrumpOperationView.Instance.currentTrumpVo != null && TrumpOperationView.Instance.currentTrumpVo.Id == newTrump.id)
                    {
                        isUpdateTrump = true;
                    }
                }
            }
            AllTrumps.Sort(TrumpLogic.SortTrump);
            if (isUpdateTrump)
            {
                DataUpdate(UpdatedTrump);
            }
            if (isUpdateEvolveTrump)
            {
                DataUpdate(UpEvloveTrump);
            }
            else if (isUpdateQualityTrump)
            {
                DataUpdate(UpQualityTrump);
            }
            // TrumpList is always sent, after any more specific update event.
            DataUpdate(TrumpList);
            TrumpEquipMode.Instance.CheckHHHD();
            NeedReCheckTips = true;
        }


        public void updateTrumpRebirth(uint id, byte type)
        {

        }

        public int GetPetEquipByPos(PCustomDataType.PTrump trump, uint pos)
        {
            return -1;
        }

        public List<TrumpVo> GetMyRentTrumps(bool isRent, bool isControl = false)
        {
            List<TrumpVo> trumps = new List<TrumpVo>();
            for (int i = 0; i < AllTrumps.Count; i++)
            {
                TrumpVo v = AllTrumps[i];
                SysTrumpVo data = BaseDataMgr.instance.GetDataById<SysTrumpVo>(AllTrumps[i].trumpId);
                trumps.Add(v);
            }
            return trumps;
        }

        public void UpdateTrumpRent(uint trumpId, bool rent)
        {

        }



        /// <summary>
        /// Runs once; if the SysTipsVo table is not loaded yet, it returns without setting inited,
        /// so a later call tries again.
        /// </summary>
        public void InitConfig()
        {
            if (inited)
            {
                return;
            }
            if (BaseDataMgr.instance.GetDicByType<SysTipsVo>() == null)
            {
                return;
            }
            inited = true;

            Dictionary<uint, System.Object>.ValueCollection data = BaseDataMgr.instance.GetDicByType<SysTipsVo>().Values;
            tipsConfigs = new List<TipVo>();

            foreach (SysTipsVo vo in data)
            {
                TipVo tipVo = new TipVo();
                tipVo.startLevel = vo.lvl;
                // Empty segments are dropped, so a string like "a||b" gives two entries.
                tipVo.petWords = vo.content.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                tipVo.quoteStrings = vo.tips.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                int[] times = StringUtils.GetArrayStringToInt(vo.interval);
                // With fewer than two interval numbers, minTime and maxTime keep TipVo's defaults.
                if (times.Length >= 2)
                {
                    tipVo.minTime = times[0];
                    tipVo.maxTime = times[1];
                }
                tipsConfigs.Add(tipVo);
            }
        }

        /// <summary>
        /// Picks the config with the highest startLevel not above level; ties keep the first one
        /// seen. Example: starts {1, 10, 30} at level 15 give the 10 entry; a startLevel of 0 is
        /// never chosen because maxLevel starts at 0.
        /// </summary>
        private TipVo GetTipVoByLevel(int level)
        {
            if (tipsConfigs == null)
            {
                InitConfig();
            }
            if (tipsConfigs == null)
            {
                return null;
            }
            TipVo ret = null;
            int maxLevel = 0;

            for (int i = 0; i < tipsConfigs.Count; i++)
            {
                if (level >= tipsConfigs[i].startLevel && maxLevel < tipsConfigs[i].startLevel)
                {
                    maxLevel = tipsConfigs[i].startLevel;
                    ret = tipsConfigs[i];
                }
            }

            return ret;
        }

        public string GetPetSay()
        {
            TipVo vo = GetTipVoByLevel(MeVo.instance.Level);
            if (vo == null)
            {

                return string.Empty;
            }
            string petWord = vo.petWords[0];
            if (vo.petWords.Length > 1)
            {
                // Unity's integer Random.Range excludes its maximum, so every index from 0 to
                // Length-1 can be picked.
                petWord = vo.petWords[UnityEngine.Random.Range(0, vo.petWords.Length)];
            }
            // A chosen word of "0" yields an empty string instead.
            if (petWord == "0")
            {
                return string.Empty;
            }
            return petWord;
        }

        public int GetPetSayInternal()
        {
            TipVo vo = GetTipVoByLevel(MeVo.instance.Level);
            if (vo == null)
            {
                // Without a config the interval is 30; otherwise a random int from minTime up to
                // but not including maxTime.
                return 30;
            }
            return UnityEngine.Random.Range(vo.minTime, vo.maxTime);
        }

        public string GetQuoteString()
        {
            TipVo vo = GetTipVoByLevel(MeVo.instance.Level);
            if (vo == null)
            {
                return string.Empty;
            }
            // Falls back to the first pet word when the config has no quote strings.
            string quote = vo.quoteStrings.Length > 0 ? vo.quoteStrings[0] : vo.petWords[0];
            if (vo.quoteStrings.Length > 1)
            {
                quote = vo.quoteStrings[UnityEngine.Random.Range(0, vo.quoteStrings.Length)];
            }
            return quote;
        }

        #endregion

        public static void SetPTrumpInfo(PTrump trump, int lvl, int star)
        {

            // The level is written only for a non-null trump with a nonzero trumpId and is cast to
            // ushort, so values above 65535 wrap.
            if (trump != null && trump.trumpId != 0)
            {
                trump.level = (ushort)lvl;
            }
        }

        //判断物品是否为法宝
        public bool IsPetItem(uint goodsId)
        {
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (sysItemVo == null)
            {
                return false;
            }
            GoodsMode.GoodsType type = (GoodsMode.GoodsType)sysItemVo.type;
            byte subType = VoUtils.GetGoodsSubType(goodsId);
            // Three type and subtype pairs count as trump items; a goods id missing from the item
            // table returns false.
            if (type == GoodsMode.GoodsType.Debris && subType == 2)
            {
                return true;
            }
            else if (type == GoodsMode.GoodsType.Other && subType == 1)
            {
                return true;
            }
            else if (type == GoodsMode.GoodsType.Fabao && subType == 3)
            {
                return true;
            }
            return false;
        }

        internal bool IsLegendPet(TrumpVo item)
        {
            SysTrumpVo Sys = BaseDataMgr.instance.GetDataById<SysTrumpVo>(item.trumpId);
            // Title equal to LEGEND_PET_TITLE counts here, while ReturnShenShouTrump needs a title
            // above it, so such trumps are legend by this test yet sit in NorMalList.
            if (Sys.title >= LEGEND_PET_TITLE)
            {
                return true;
            }

            return false;
        }
    }
}
