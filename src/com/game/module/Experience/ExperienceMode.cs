/*
 * Holds the player's daily-activity and liveness state as sent by the server, and answers the
 * activity views' red-point, open, finished and sort questions. LivenessInfo builds Infos and
 * RewardInfo from the first full message. UpdateLivenessInfo, RewardCallback and UpdateMoney then
 * patch that state and notify listeners through DataUpdate codes, so LivenessInfo has to run
 * before them. Open flags pushed through UpdateActBtn land in experienceState, and the static
 * CheckIsOpen overloads combine those flags with the player's level. OpenExperieItem sends a
 * clicked entry to its view or scene and records the id, so the hide/show pair can toggle
 * ExperienceView around that panel.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.Adventure;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Copy;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Exploration;
using Com.Game.Module.Guild;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Summon;
using Com.Game.Module.ZeroGift;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.ContendBoss;
using com.game.module.DungeonEnter;
using com.game.module.GuildSlay;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Quiz;
using com.game.module.ResourceFight;
using com.game.module.StarMaze;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.debug;
using com.elrinia.bases.display;
using PCustomDataType;
using Proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;
using Random = UnityEngine.Random;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace com.game.module.Experience
{
    /// <summary>
    /// XLua attribute that marks the class for hotfix injection, so its methods can be replaced
    /// from Lua at runtime.
    /// </summary>
    [Hotfix]
    public class ExperienceMode : BaseMode<ExperienceMode>
    {
        /// <summary>
        /// 变更屏生星猫按钮状态
        /// </summary>
        public const int UPDATE_EXPERIENCE_BTN_STATE = 1;
        /// <summary>
        /// 变更活跃任务界面数据
        /// </summary>
        public const int UPDATE_LIVENESS = 2;
        /// <summary>
        /// 变更活跃值升级后领取界面对应的数据
        /// </summary>
        public const int UPDATE_REWARD = 3;
        /// <summary>
        /// 更新金钱
        /// </summary>
        public const int UPDATE_MONEY = 4;

        /// <summary>
        /// Update codes other views compare against (the liveness card shop refreshes on it).
        /// </summary>
        public enum Update_Type
        {
            /// <summary>
            /// Holds the same value 5 as CHECK_DAILY_RED_POINT, so a listener that compares raw
            /// ints gets the same number for both.
            /// </summary>
            Update_LivenessCard = 5
        }

        /// <summary>
        /// 检测玩家是否需要拥有日常的红点
        /// </summary>
        public const int CHECK_DAILY_RED_POINT = 5;

        /// <summary>
        /// 当前的活跃度值（通知刷新定时器）
        /// </summary>
        public ushort CurLivenessValue { get; private set; }

        /// <summary>
        /// 所有的任务信息
        /// </summary>
        public Dictionary<uint, PLiveness> Infos { get; private set; }

        /// <summary>
        /// 活跃度值领取信息
        /// </summary>
        public Dictionary<ushort, byte> RewardInfo { get; private set; }

        /// <summary>
        /// 可领取的活动度值奖励ID（弹窗展示用）
        /// </summary>
        public ushort GetRewardId { get; private set; }

        /// <summary>
        /// Boss下一次开启时间
        /// </summary>
        public string NextOpenTime_Weapon_BOSS { get; private set; }

        /// <summary>
        /// Boss下一次开启时间
        /// </summary>
        public string NextOpenTime_Fashion_BOSS { get; private set; }

        /// <summary>
        /// Boss下一次开启时间
        /// </summary>
        public string NextOpenTime_Random_BOSS { get; private set; }
        
        /// <summary>
        /// 每日活动红点
        /// </summary>
        public bool isShowDailyDuegonTips = false;

        private int StartTime;

        /// <summary>
        /// Set from outside this class; ShowTips ORs it with the activity red point.
        /// </summary>
        public bool CanGoToRedTower = false;

        /// <summary>
        /// Cached result of IsShowTips, recomputed after each liveness load, update or reward
        /// claim.
        /// </summary>
        public bool isShowRedTips;

        private bool isOpenedExperienceView;

        public override bool ShowTips
        {
            get
            {
                // ShowRedPoint reloads the activity table on every read, so this getter is not a
                // cheap field access.
                return ShowRedPoint() || CanGoToRedTower;
            }
        }

        /// <summary>
        /// Looks only at copy-type activities whose tab1 is 2. It returns true as soon as one has
        /// server info, is unlocked for the player's level and still has count below its limit. An
        /// activity with limit 0 can never pass, because count &lt; 0 is false.
        /// </summary>
        private bool CheckTrain()
        {
            List<SysDailyActivityVo> thelist = GetActListContainCopyBySubType(2);

            foreach (SysDailyActivityVo vo in thelist)
            {
                if (Infos.ContainsKey((uint)vo.id))
                {
                    PLiveness info = Infos[(uint)vo.id];
                    // Any activity with id 62 that reaches this loop also triggers the
                    // DailyDungeonMode team-copy red-tip refreshes, as a side effect of the check.
                    if (vo.id == 62)
                    {
                        DailyDungeonMode.Instance.SetTeamCopyRedTips();
                        DailyDungeonMode.Instance.SetTeamCopyTimesRedTips();
                    }
                    if (MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(vo.id) && info.count < vo.limit)//相等说明次数已经用完
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void CheckAllTrainRedTips()
        {
            // Called after each liveness load or update so the daily-dungeon red point follows the
            // latest counts.
            isShowDailyDuegonTips = CheckTrain();
        }

        private bool ShowRedPoint()
        {
            // Overwrites datasList with the full, unfiltered table on every call;
            // GameConfig.isFuncOpen is not applied here.
            datasList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            foreach (SysDailyActivityVo item in datasList)
            {
                // Open here means the level is met and experienceState holds true for the id. Id
                // 189 is skipped whatever its state.
                if (CheckIsOpen(item.id) && item.id != 189 && item.is_limit == 1)//是否是没次数的类型
                {
                    return true;
                }
            }
            return false;
        }


        public bool isFirstSignInShow = true;//第一次登录显示界面
        /// <summary>
        /// Keyed by des_priority; GetTheHigestActivity reads keys 1 to 5 from it.
        /// </summary>
        public Dictionary<int, List<SysDailyActivityVo>> ActivityDic = new Dictionary<int, List<SysDailyActivityVo>>(); //标记当前正在开放的系统
        private List<SysDailyActivityVo> datasList = new List<SysDailyActivityVo>();

        /// <summary>
        /// 筛选出显示红点的系统按钮
        /// </summary>
        /// <param name="vo">SysDailyActivityVo中存储按钮对应的ID</param>
        public void SetActivityShow(SysDailyActivityVo vo)
        {
            // The same vo object is not added twice under one priority; Contains here uses the
            // list's default equality.
            if (!ActivityDic.ContainsKey(vo.des_priority))
            {
                List<SysDailyActivityVo> volist = new List<SysDailyActivityVo>();
                volist.Add(vo);
                ActivityDic.Add(vo.des_priority, volist);
            }
            else
            {
                if (!ActivityDic[vo.des_priority].Contains(vo))
                {
                    ActivityDic[vo.des_priority].Add(vo);
                }
            }
        }

        /// <summary>
        /// Ids of panels opened from OpenExperieItem, used by the hide/show pair to recognise
        /// panels launched from ExperienceView. It only grows.
        /// </summary>
        private List<int> list_activityId = new List<int>();

        /// <summary>
        /// Returns the first vo stored under the lowest priority key from 1 to 5. With keys {3, 5}
        /// it returns ActivityDic[3][0]. Keys outside 1 to 5 are ignored, so it can return null
        /// even when ActivityDic is not empty. It also resets isFirstSignInShow to true on every
        /// call.
        /// </summary>
        private SysDailyActivityVo GetTheHigestActivity()
        {
            isFirstSignInShow = true;

            if (ActivityDic.Count > 0)
            {
                for (int i = 1; i <= 5; i++)
                {
                    if (ActivityDic.ContainsKey(i) == true)
                    {
                        return ActivityDic[i][0];
                    }
                    continue;
                }
            }
            return null;
        }


        public bool IsShowTips
        {
            get
            {
                // Zero liveness can satisfy no tier, so the table scan is skipped.
                if (CurLivenessValue <= 0)
                {
                    return false;
                }
                ls = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
                foreach (SysLivenessVo vo in ls)
                {
                    // A tier qualifies when its threshold unikey has been reached, it is not yet
                    // in RewardInfo, and the player's level is at least its lvl. Example: value
                    // 60, tiers 20/40/80, 20 already claimed, so tier 40 qualifies and the result
                    // is true. RewardInfo must already exist, which LivenessInfo ensures.
                    if (vo.unikey <= CurLivenessValue && !RewardInfo.ContainsKey(Convert.ToUInt16(vo.unikey)) && MeVo.instance.Level >= vo.lvl)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private List<SysLivenessVo> ls;


        /// <summary>
        /// Returned instead of true when the first open activity is of type 2, so outside code can
        /// turn that red point off after one showing.
        /// </summary>
        public bool onceRedPoint_XSHD = true;

        /// <summary>
        /// Only the first open activity in list order decides the result, so a later open activity
        /// of another type has no effect once a type-2 one matches.
        /// </summary>
        public bool CheckRedPoint()
        {
            if (datas == null)
            {
                // When datas is null, the filtered non-copy list is stored into datas. datas then
                // holds that list until GetActList runs again.
                datas = GetActListNotContainCopy();
            }
            foreach (SysDailyActivityVo vo in datas)
            {
                if (CheckIsOpen(vo.id))
                {
                    if (vo.type == 2)//当开启限时活动，只提示一次红点
                    {
                        return onceRedPoint_XSHD;
                    }
                    return true;
                }
            }
            return false;
        }

        //获得活动列表（去掉了关闭的内容）
        private List<SysDailyActivityVo> datas;

        /// <summary>
        /// Reloads the table each time and drops entries GameConfig.isFuncOpen rejects. It replaces
        /// datas but leaves datasNotContainCopy and datasCopy as they were.
        /// </summary>
        public List<SysDailyActivityVo> GetActList()
        {
            datas =
            RemoveCloseItem(BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>());
            return datas;
        }

        //获得不含大本营玩法的活动列表
        private List<SysDailyActivityVo> datasNotContainCopy;

        /// <summary>
        /// Builds the list once from datas and then returns the cached copy on every later call. An
        /// activity belongs here when none of its tab values is 2.
        /// </summary>
        public List<SysDailyActivityVo> GetActListNotContainCopy()
        {
            if (datasNotContainCopy != null)
            {
                return datasNotContainCopy;
            }
            if (datas == null)
            {
                datas = GetActList();
            }
            datasNotContainCopy = new List<SysDailyActivityVo>();
            foreach (SysDailyActivityVo theVo in datas)
            {
                bool isContains = false;
                // A tab can list several values; a single 2 anywhere in it moves the activity to
                // the copy list.
                foreach (uint type in theVo.tab)
                {
                    if (type == 2)
                    {
                        isContains = true;
                        break;
                    }
                }
                if (!isContains)
                {
                    datasNotContainCopy.Add(theVo);
                }
            }
            return datasNotContainCopy;
        }

        //获得含大本营玩法的活动列表
        private List<SysDailyActivityVo> datasCopy;

        /// <summary>
        /// Mirror of GetActListNotContainCopy: built once from datas, keeping activities whose tab
        /// contains 2, and cached from then on.
        /// </summary>
        public List<SysDailyActivityVo> GetActListContainCopy()
        {
            if (datasCopy != null)
            {
                return datasCopy;
            }
            if (datas == null)
            {
                datas = GetActList();
            }
            datasCopy = new List<SysDailyActivityVo>();
            foreach (SysDailyActivityVo theVo in datas)
            {
                foreach (uint type in theVo.tab)
                {
                    if (type == 2)
                    {
                        datasCopy.Add(theVo);
                        // The break stops one activity from being added twice when its tab holds 2
                        // more than once.
                        break;
                    }
                }

            }
            return datasCopy;
        }

        //拿到选择标签下的大本营玩法类型的列表
        public List<SysDailyActivityVo> GetActListContainCopyBySubType(uint subType)
        {
            List<SysDailyActivityVo> list = new List<SysDailyActivityVo>();
            List<SysDailyActivityVo> copyVos = GetActListContainCopy();
            foreach (SysDailyActivityVo vo in copyVos)
            {
                if (vo.tab1 == subType)
                {
                    list.Add(vo);
                }
            }
            return list;
        }

        /// <summary>
        /// Keeps the input order. The parameter hides the datas field, so the field is not touched
        /// here.
        /// </summary>
        public List<SysDailyActivityVo> RemoveCloseItem(List<SysDailyActivityVo> datas)
        {
            List<SysDailyActivityVo> newlist = new List<SysDailyActivityVo>();
            for (int i = 0; i < datas.Count; i++)
            {
                if (GameConfig.isFuncOpen(datas[i].id))
                {
                    newlist.Add(datas[i]);
                }
            }
            return newlist;
        }

        /// <summary>
        /// Comparison for List.Sort, applying these keys in turn: open before closed, then
        /// unfinished before finished (CheckIsEnd), then unlocked before locked. Two locked entries
        /// are ordered by open level, lower first. Next, info "0" comes before any other info, and
        /// order breaks the final tie. Example: both open and unfinished, player level 30, levels
        /// 20 and 40, so the level-20 entry sorts first.
        /// </summary>
        public int SortCompare(SysDailyActivityVo l, SysDailyActivityVo r)
        {
            //开放的优先排序
            bool lb = CheckIsOpen(l.id);
            bool rb = CheckIsOpen(r.id);
            if (lb && !rb)
            {
                return -1;
            }
            else if (!lb && rb)
            {
                return 1;
            }
            //判断次数是否完成
            bool le = CheckIsEnd(l);
            bool re = CheckIsEnd(r);
            if (le && !re)
            {
                return 1;
            }
            if (!le && re)
            {
                return -1;
            }
            //当两个条件都相等时，比较开放等级下限判断谁靠前
            int ll = OpenLevelLimitManager.GetOpenLevel(l.id);
            int rl = OpenLevelLimitManager.GetOpenLevel(r.id);
            // Only reached when open and finished states are equal. A locked entry goes after an
            // unlocked one whatever their order fields.
            if (ll > MeVo.instance.Level)
            {
                if (rl > MeVo.instance.Level)
                {
                    return ll.CompareTo(rl);
                }
                return 1;
            }
            if (rl > MeVo.instance.Level)
            {
                return -1;
            }


            // 需要判定的有的配置info字段配置成了0，最起码保证不上上过
            if (l.info == "0")
            {
                if (r.info != "0")
                {
                    return -1;
                }
            }
            else
            {
                if (r.info == "0")
                {
                    return 1;
                }
            }


            return l.order.CompareTo(r.order);
        }
        
        /// <summary>
        /// Plain ordering by order, with id as tiebreak so equal orders still sort the same way
        /// each time.
        /// </summary>
        public int SortCompareByCurrenType2(SysDailyActivityVo x,SysDailyActivityVo y)
        {
            int result = x.order.CompareTo(y.order);
            if (result == 0)
            {
                result = x.id.CompareTo(y.id);
            }
            return result;
        }

        /// <summary>
        /// Goes through the singleton instead of this, so it reads the live server data even when
        /// called on another instance. An activity with no server entry never counts as finished.
        /// </summary>
        public bool CheckIsEnd(SysDailyActivityVo vo)
        {
            //判断是否可以通过服务器数据阻断
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                if (vo.id == 62)
                {
                    DailyDungeonMode.Instance.SetTeamCopyRedTips();
                    DailyDungeonMode.Instance.SetTeamCopyTimesRedTips();
                }
                int count = info.count;
                int value = info.value;
                // A limit or max of 0 switches that check off. Example: limit 3 and count 3 means
                // finished; limit 0 and count 99 falls through to the max check.
                if (vo.limit > 0 && info.count >= vo.limit)
                {
                    //次数已经结束
                    return true;
                }
                else if (vo.max > 0 && info.value >= vo.max)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 召唤神兽BOSS
        /// </summary>
        /// <param name="list"></param>
        public void SummonBossNextTime(List<PSummonNextTime> list)
        {
            // Types other than Weapon and Fashion are ignored. A later entry of the same type
            // overwrites the earlier text.
            foreach (PSummonNextTime msg in list)
            {
                if (msg.bossType == (int)SummonView.ESummonType.Weapon)
                {
                    NextOpenTime_Weapon_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_300"), msg.hour, msg.min);
                }
                else if (msg.bossType == (int)SummonView.ESummonType.Fashion)
                {
                    NextOpenTime_Fashion_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_400"), msg.hour, msg.min);
                }
            }
        }

        /// <summary>
        /// 随机世界BOSS
        /// </summary>
        /// <param name="list"></param>
        public void BossRandomNextTime(List<PRandomBoss> list)
        {
            int now = ServerTime.Instance.Timestamp;
            // Shifts the Unix timestamp by 28800 seconds and takes the remainder of a day, giving
            // seconds since midnight in that shifted clock. Example: tick 37800 gives 10:30.
            int tick = (now + 28800) % 86400;
            int bornHour = tick / 3600;
            int bornMin = tick % 3600 / 60;
            // Expects the list in ascending time of day. The first entry later than now is shown
            // with text ExperienceMode_500. If none is later, each pass writes the first entry
            // with text ExperienceMode_600. An empty list leaves the old text in place.
            foreach (PRandomBoss msg in list)
            {
                if (bornHour < msg.bornHour || (bornHour == msg.bornHour && bornMin < msg.bornMin))
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_500"), msg.bornHour, msg.bornMin);
                    break;
                }
                else
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_600"), list[0].bornHour, list[0].bornMin);
                }
            }
        }

        //Liveness类型key,玩家活跃任务信息
        /// <summary>
        /// 初始化活跃度信息
        /// </summary>
        /// <param name="msg"></param>
        public void LivenessInfo(LivenessInfoMsg_53_1 msg)
        {
            // Replaces both dictionaries outright, so this is the full reset that
            // UpdateLivenessInfo and RewardCallback depend on.
            CurLivenessValue = msg.value;
            Infos = new Dictionary<uint, PLiveness>();
            RewardInfo = new Dictionary<ushort, byte>();
            foreach (PLiveness info in msg.info)
            {
                // Dictionary.Add throws if the message repeats an id.
                Infos.Add(info.id, info);
                if (info.id == 62)
                {
                    DailyDungeonMode.Instance.SetTeamCopyRedTips();
                    DailyDungeonMode.Instance.SetTeamCopyTimesRedTips();
                }
            }
            foreach (ushort id in msg.rewardInfo)
            {
                // The byte value is not used; presence of a key alone marks a tier as claimed.
                RewardInfo.Add(id, 1);
            }
            CheckAllTrainRedTips();
            isShowRedTips = IsShowTips;
        }

        /// <summary>
        /// 服务器推送活跃度信息更新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateLivenessInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            CurLivenessValue = msg.value;
            // Needs Infos from LivenessInfo. Only the one activity in the message changes, and
            // RewardInfo is left alone.
            if (Infos.ContainsKey(msg.info.id))
            {
                Infos[msg.info.id] = msg.info;
            }
            else
            {
                Infos.Add(msg.info.id, msg.info);
            }
            CheckAllTrainRedTips();
            if (msg.info.id == 62)
            {
                DailyDungeonMode.Instance.SetTeamCopyRedTips();
                DailyDungeonMode.Instance.SetTeamCopyTimesRedTips();
            }
            // Recomputed before the notification so UPDATE_LIVENESS listeners read the new
            // red-point state.
            isShowRedTips = IsShowTips;

            DataUpdate(UPDATE_LIVENESS);
        }

        public void UpdateMoney(uint value)
        {
            // Stores the balance on MeVo before notifying, so UPDATE_MONEY listeners read the new
            // value.
            MeVo.instance.livenessCoin = value;
            DataUpdate(UPDATE_MONEY);
        }

        /// <summary>
        /// 获取对应的活跃度奖励回调
        /// </summary>
        /// <param name="id"></param>
        public void RewardCallback(ushort id)
        {
            //GetRewardId + Update依次触发两条通知，需注意View中数据更新时序
            GetRewardId = id;
            if (!RewardInfo.ContainsKey(id))
            {
                RewardInfo.Add(id, 1);
            }
            // Takes the reward rows from the liveness table and queues them in the shared
            // new-items alert. addComplete comes after addAllGoods, once every row is queued.
            SysLivenessVo vo = BaseDataMgr.instance.GetDataById<SysLivenessVo>((uint)id);
            uint[][] rewards = vo.reward;
            Singleton<CommonNewItemsAlertView>.Instance.addAllGoods(rewards);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            DataUpdate(UPDATE_REWARD);
            // Runs after DataUpdate, so UPDATE_REWARD listeners still see the previous
            // isShowRedTips.
            isShowRedTips = IsShowTips;
        }

        /// <summary>
        /// 红点点击事件
        /// </summary>
        /// <param name="type"></param>
        public void OpenExperieItem(int type)
        {
            // Values from 10000 upward are task entries: the offset is cast to TaskType, and that
            // task is navigated to with ExperienceView closed.
            if (type >= 10000 && type <= 10000 + Enum.GetValues(typeof(TaskType)).Length)
            {
                // 任务的处理
                TaskType taskType = (TaskType)(type - 10000);
                Singleton<TaskNavigator>.Instance.OnClickTask(taskType);
                Singleton<ExperienceView>.Instance.CloseView();
            }
            else 
            {
                // Records the panel id so OpenTheViewIsHideExperView and
                // CloseTheViewIsShowExperView recognise it later. Id 117 is never recorded.
                if (!list_activityId.Contains(type) && type!= 117)
                {
                    list_activityId.Add(type);
                }
                switch (type)
                {
                    case 19:
                        //通天塔
                        Singleton<ClimbTowerView>.Instance.OpenView(false);
                        break;
                    case 138:
                        //伏妖之战
                        Singleton<TreasureRobView>.Instance.OpenView((138u), () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(42000, false);
                        });
                        break;
                    case 20:
                        //奇经八脉
                        Singleton<AdventureView>.Instance.OpenView();
                        break;
                    case 40:
                        //水晶探索
                        Singleton<ExplorationControl>.Instance.OpenView();
                        break;
                    case 45:
                        //世界BOSS
                        Singleton<AllBossView>.Instance.OpenView(AllBossView.BossViewType.WORLD_BOSS);
                        break;
                    case 47:
                        //守护圣殿
                        if (MeVo.instance.guildId > 0)
                        {
                            Singleton<GuardMainView>.Instance.OpenView();
                        }
                        else
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_100"));
                        }
                        break;
                    case 49:
                        //公会妖魔
                        if (MeVo.instance.guildId > 0)
                        {
                            // With a guild, the scene changes only while the quiz is ready or
                            // running. Without a guild, the join view opens.
                            if (Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart)
                            {
                                Singleton<MapMode>.Instance.changeScene(42000, true, 5, 1.5f);
                            }
                            else
                            {
                                MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                            }
                        }
                        else
                        {
                            Singleton<GuildJoinView>.Instance.OpenView();
                        }
                        break;
                    // Has no action, but the id has already been recorded in list_activityId.
                    case 53:
                        //离线经验
                        break;
                    case 61:
                        //竞技场
                        Singleton<PVPDuelView>.Instance.OpenView();
                        break;
                    case 62:
                        //组队副本
                        Singleton<OtherCopyView>.Instance.TeamGuideByType(OtherCopyView.OtherCopyType.team, SubTeamCopyView.SubTeamType.Team);
                        break;
                    case 74:
                        //神兽BOSS
                        Singleton<AllBossView>.Instance.OpenView(AllBossView.BossViewType.RANDOM_BOSS);
                        break;
                    case 141:
                        //魔王降临  与挑战幻境一样
                        Singleton<CommonMode>.Instance.OpenPanel(type);
                        SysGuideLimitVo vo141 = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)type);
                        SysNpcVo npcVo141 = BaseDataMgr.instance.GetDataById<SysNpcVo>(vo141.start_npc);
                        // Stays 0,0 if the NPC is not found on either path, and auto-pathing then
                        // targets that point.
                        ushort tx141 = 0;
                        ushort ty141 = 0;
                        // When the player is on the NPC's map, its live display position is scaled
                        // into tile coordinates. Otherwise the static map data is searched for an
                        // element of itemType 4 with the NPC's id.
                        if (MeVo.instance.mapId == npcVo141.mapid)
                        {
                            BaseDisplay display = new RunPathVo(npcVo141.mapid, 0, 0, npcVo141.npcId.ToString(), "n", 1).GetDisplay();
                            Transform tf = display.GoBase.transform;
                            tx141 = (ushort)(tf.position.x * 1.6070609f);
                            ty141 = (ushort)(tf.position.z * 1.6070609f);
                        }
                        else
                        {
                            SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(npcVo141.mapid);
                            // Only the first resource entry of the map is used to load its map
                            // data.
                            int[][] mapInfo = StringUtils.GetArrayStringToInt2(mapvo.resource);
                            MapDataVo vo = BaseDataMgr.instance.GetMapDataVo((uint)mapInfo[0][0]);
                            foreach (MapElementVo elementVO in vo.elements)
                            {
                                if (elementVO.itemType == 4 && elementVO.id == npcVo141.npcId)
                                {
                                    tx141 = (ushort)elementVO.tx;
                                    ty141 = (ushort)elementVO.ty;
                                    break;
                                }
                            }
                        }
                        Singleton<MainBottomView>.Instance.ShowAutoRole(npcVo141.mapid, tx141, ty141, true, true);
                        break;
                    case 158:
                        //星空迷宫
                        if (Singleton<StarMazeMode>.Instance.ShowTips)
                        {
                            //开启时打开界面
                            Singleton<StarMazeActivityView>.Instance.OpenView();
                        }
                        else
                        {
                            //未开启时提示对应玩法的规则界面
                            RulesView.instance.ShowWindow(type, null);
                        }
                        break;
                    case 181:
                        //幻境挑战
                        Singleton<TreasureRobView>.Instance.OpenView(181, () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(10000, true, 91, 61, 0, () =>
                            {
                                UIGuideConst.openByUIGuideID(181);
                            });
                        });
                        break;
                    case 188:
                        //守护盟主
                        Singleton<TreasureRobView>.Instance.OpenView(188, () =>
                        {
                            // The check runs inside the callback, when it fires, rather than when
                            // the entry is clicked.
                            if (!Singleton<GuildMode>.Instance.IsMTaskOpened)
                            {
                                MessageManager.ShowError(LanguageManager.GetWord("Common.NotActivityTime"));
                            }
                            else
                            {
                                Singleton<MapMode>.Instance.changeScene(42000, true);
                            }
                        });
                        break;
                    case 280://封印副本
                        Singleton<MainCopyView>.Instance.OpenView(MainCopyView.MainCopyType.common);
                        break;
                    case 310:
                        //新手豪礼
                        Singleton<ZeroGiftView>.Instance.OpenView();
                        break;
                    case 206:
                        // This flag blocks the entry with a notice; without it, the treasure view
                        // opens with a scene change callback.
                        if (MeVo.instance.IsSingleDog)
                        {
                            MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_400"), MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            Singleton<TreasureRobView>.Instance.OpenView(206, () =>
                            {
                                Singleton<MapMode>.Instance.changeScene(19001, true);
                            });
                        }
                        break;
                    case 331:
                        // Only the next line is conditional: ExperienceView re-opens on its RCHD
                        // tab only if already open, and the slay view opens either way.
                        if(Singleton<ExperienceView>.Instance.IsOpened)
                        Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
                        Singleton<GuildNewSlayView>.Instance.OpenTheView(true);
                        break;
                    default:
                        // Any unlisted id goes to the generic guide opener, which takes the
                        // activity id as a guide id.
                        UIGuideConst.openByUIGuideID(type);
                        break;
                }
            }
        }

        /// <summary>
        /// Server-pushed open flags per activity id, read by the static CheckIsOpen overloads.
        /// </summary>
        private Dictionary<int, bool> experienceState = new Dictionary<int, bool>();

        public void UpdateActBtn(int type, bool state)
        {
            // The indexer overwrites, so repeated pushes for one id keep only the latest state.
            experienceState[type] = state;
            if (type == 62)
            {
                DailyDungeonMode.Instance.SetTeamCopyRedTips();
                DailyDungeonMode.Instance.SetTeamCopyTimesRedTips();
            }
            // The event carries the single changed id and state, so listeners can update one
            // button instead of rebuilding all.
            DataUpdateWithParam(UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(type, state));
        }

        /// <summary>
        /// Level gate alone: true when the player's level is at least the configured open level.
        /// </summary>
        public static bool Checklevel(int id)
        {
            int clevel = OpenLevelLimitManager.GetOpenLevel(id);
            if (MeVo.instance.Level < clevel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Server flag alone, without the level check; unknown ids give false.
        /// </summary>
        public static bool CheckIsOpenSort(int id)
        {
            if (Singleton<ExperienceMode>.Instance.experienceState.ContainsKey(id))
            {
                return Singleton<ExperienceMode>.Instance.experienceState[id];
            }
            return false;
        }

        /// <summary>
        /// Needs both the level gate and a true server flag, so an id never pushed through
        /// UpdateActBtn stays closed.
        /// </summary>
        public static bool CheckIsOpen(int id)
        {
            int clevel = OpenLevelLimitManager.GetOpenLevel(id);
            if (MeVo.instance.Level < clevel)
            {
                return false;
            }
            if (Singleton<ExperienceMode>.Instance.experienceState.ContainsKey(id))
            {
                return Singleton<ExperienceMode>.Instance.experienceState[id];
            }
            return false;
        }
        /// <summary>
        /// Unlike the int overload, only type 2 activities need a server flag; any other type is
        /// open once the level gate passes.
        /// </summary>
        public static bool CheckIsOpen(SysDailyActivityVo vo)
        {
            int clevel = OpenLevelLimitManager.GetOpenLevel(vo.id);
            if (MeVo.instance.Level < clevel)
            {
                return false;
            }
            if (vo.type != 2)
            {
                return true;
            }
            if (Singleton<ExperienceMode>.Instance.experienceState.ContainsKey(vo.id))
            {
                return Singleton<ExperienceMode>.Instance.experienceState[vo.id];
            }
            return false;
        }

        /// <summary>
        /// 点击新开启的界面，将体验界面隐藏
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public bool OpenTheViewIsHideExperView(int panelId)
        {
            // Panel 305 always hides ExperienceView and returns true, without being in
            // list_activityId.
            if (panelId == 305)//一级界面
            {
                if (Singleton<ExperienceView>.Instance.IsOpened)
                {
                    // The view is deactivated rather than closed, so it keeps its state for
                    // CloseTheViewIsShowExperView to show again.
                    Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
                }
                return true;
            }
            for (int i = 0; i < list_activityId.Count; i++)
            {
                if (panelId == list_activityId[i])
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened)
                    {
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
                    }
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// 关闭界面后，显示体验界面
        /// </summary>
        /// <param name="panelId"></param>
        public void CloseTheViewIsShowExperView(int panelId)
        {
            // Counterpart of the hide method: reactivates ExperienceView if it is still open and
            // opens MoneyView in either case.
            if (panelId == 305)
            {
                if (Singleton<ExperienceView>.Instance.IsOpened)
                {
                    Singleton<ExperienceView>.Instance.gameObject.SetActive(true);
                }
                Singleton<MoneyView>.Instance.OpenView();
                return;
            }
            // Only the first match counts; MoneyView opens even when ExperienceView is no longer
            // open.
            for (int i = 0; i < list_activityId.Count; i++)
            {
                if (panelId == list_activityId[i])
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened)
                    {
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(true);
                    }
                    Singleton<MoneyView>.Instance.OpenView();
                    break;
                }
            }
        }
    }
}
