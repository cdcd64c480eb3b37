/*
 * Caches guild state taken from server replies, and sends guild requests through Module_31 writers
 * and AppNet.gameNet.send. Reply handlers (the Update and Set methods) store data and then call
 * DataUpdate with one of the UPDATE_ codes, so listeners can refresh. Paged lists for members,
 * logs and gift-box roles share one rule: a request asks for the cached page plus one, and a reply
 * is merged only when its page is exactly that value. Red-dot getters derive their state from the
 * cached messages and MeVo.instance. Some requests save state that a later handler reads, such as
 * feedType and feedLevel for the feed message and hiringCost for the fund update.
 */
using System;
using System.IO;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.effect;
using com.game.consts;
using com.game.utils;
using com.elrinia.bases.display.character;
using com.game.module.map;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;
using SysSkillBaseVo = com.game.data.SysSkillBaseVo;
using Com.Game.Module.Waiting;
using com.game.module.Experience;
using com.game.module.UI;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Reached through Singleton&lt;GuildMode&gt;.Instance. The dictionaries below are per-guild or
    /// per-type caches. The public fields hold the latest values for callers to read after a
    /// DataUpdate.
    /// </summary>
    public class GuildMode : BaseMode<GuildMode>
    {

        /// <summary>
        /// Event codes passed to DataUpdate. Every value is distinct and some numbers are skipped.
        /// They are readonly instance fields, so callers reach them through the instance.
        /// </summary>
        public readonly byte UPDATE_OTHERGUILD_LIST = 1;
        public readonly byte UPDATE_GUILD_INFO = 2;
        public readonly byte UPDATE_GUILD_MEMBERS = 3;
        public readonly byte UPDATE_LOG_LIST = 4;
        public readonly byte UPDATE_VERIFY_LIST = 5;
        public readonly byte UPDATE_GUILD_ID_CHANGED = 6;
        public readonly byte UPDATE_GUILD_LEVEL_UP = 7;
        public readonly byte UPDATE_FIND_GUILD = 9;
        public readonly byte UPDATE_GIFT_INFO = 10;
        public readonly byte UPDATE_CONTRIBUTION = 14;
        public readonly byte UPDATE_GUILD_SKILL_INFO = 15;
        public readonly byte UPDATE_GUILD_SKILL_LEARN = 16;
        public readonly byte UPDATE_DEVOTION = 17;
        public readonly byte UPDATE_QIFU = 18;
        public readonly byte UPDATE_Mail_Num = 20;
        public readonly byte UPDATE_ONEKEY_APPLY = 21;
        public readonly byte UPDATE_LUCK_DICE = 23;
        public readonly byte UPDATE_GUILD_MEMBERS2 = 24;
        public readonly byte UPDATE_DEPOT_ITEM = 25;
        public readonly byte UPDATE_DEPOT_AUCTION = 26;
        public readonly byte UPDATE_HIRING = 27;
        public readonly byte UPDATE_MEMBER_MANAGER = 28;
        public readonly byte UPDATE_DELETE_DEPOT_ITEM = 29;
        public readonly byte UPDATE_MTASK_INFO = 30;
        public readonly byte UPDATE_MTASK_SCORE = 31;
        public readonly byte UPDATE_GUILD_ANIMAL_INFO = 32;
        public readonly byte UPDATE_GUILD_DUNGE_GRAY = 33;
        public readonly byte UPDATE_GUILD_MENBER_TO_TOWER = 40;
        public readonly byte UPDATE_GUILD_LEARN_SKILL = 49;
        public readonly byte UPDATE_GUILD_RED_POINT = 50;
        public readonly byte UPDATE_BE_GUILDINVITE = 51;
        public readonly byte UPDATE_HOOK = 52;
        public readonly byte UPDATE_ANIMAL_FEED_TIME = 53;
        public readonly byte UPDATE_ANIMAL_GOODS_FEED = 54;
        public readonly byte UPDATE_STUDENT_LVL = 55;


        /// <summary>
        /// Replaced whole by SetOtherList; only the private NextPage edits its page and sum in
        /// place.
        /// </summary>
        public GuildOtherListMsg_31_8 GuildOtherList;
        /// <summary>
        /// Basic info keyed by info.id. SetGuildItem overwrites entries, and this class never
        /// removes any.
        /// </summary>
        private Dictionary<uint, GuildBasicInfoMsg_31_6> guildInfoDic = new Dictionary<uint, GuildBasicInfoMsg_31_6>();
        /// <summary>
        /// For each guild, the first member page received, with later pages appended to its list.
        /// GetGuildMembersInfo with fromFirst removes the entry so loading restarts at page 1.
        /// </summary>
        private Dictionary<uint, GuildMemberListMsg_31_7> guildMembersDic = new Dictionary<uint, GuildMemberListMsg_31_7>();
        public GuildAnimalMsg_31_63 GuildAnimalInfo;
        public ushort AnimalPrayCount;

        private List<PGuildLog> logList = new List<PGuildLog>();
        /// <summary>
        /// Null until SetVerifyList runs. VerifyFinish and UpdateClearVerifyList use it directly,
        /// so it must have been set before either is called.
        /// </summary>
        private List<PGuildApplyMember> verifyList;
        public PGuildBase findGuild;

        public List<PTrump> rentTrumps;
        public List<TrumpVo> myrentTrumps=new List<TrumpVo>();
        private int _contribution;

        public List<uint> GuildSkills;
        public uint LearnSkillId;
        public uint[] initGuildSkills = new uint[6] { 70001, 71001, 72001, 73001, 74001, 75001 };
        public List<uint> ApplyGuidIds;
        public int MenberPanalID = 1;

        private bool _isMTaskOpened = false;
        private int _mTaskTime = 0;
        private uint _mTaskScore = 0;

        /// <summary>
        /// True only when the last UpdateMTaskState reported state 1 and the open-state check for
        /// 188 passes. UpdateMTaskState pushes this value to ExperienceMode.
        /// </summary>
        public bool IsMTaskMatch
        {
            get
            {
                return IsMTaskOpened && OpenLevelLimitManager.CheckOpenState(188);
            }
        }

        public uint worshipedTime = 0u;
        public uint worshipTime = 0u;
        public uint worshipReward = 0u;
        public uint maxWorshipedTime = 3u;

        public uint active = 0u;
        public uint maxActive = 30000u;

        public ushort devoteVigour = 0;
        public ushort maxDevoteVigour = 600;

        public uint allFightPoint = 0;

        /// <summary>
        /// Replaced by UpdatePrayInfo from server values and incremented by one locally in
        /// UpdateQifu.
        /// </summary>
        public byte prayTimes = 0;
        public byte maxPrayTimes = 3;

        public byte Pos = 0;

        public bool isGuideToChat;

        public bool ShowQiFuRedPoint = false;
        public bool QiFuViewOpened = false;
        /// <summary>
        /// Robber counts keyed by npc id, filled by UpdateRobberInfo and read by GetRobberStr.
        /// </summary>
        private Dictionary<uint, GuildRobberMapInfoMsg_31_56> robberInfos = new Dictionary<uint, GuildRobberMapInfoMsg_31_56>();

        public bool RobberIsOpen = false;

        public float LastApplyRefreshTime = -10000;
        public float LastApplyClearTime = -10000;

        public bool isInApplyRefresh = false;
        public bool isInApplyClear = false;

        public GuildWelfareMsg_31_45 GiftInfo;
        public GuildShakeInfoMsg_31_47 LuckDiceInfo;
        /// <summary>
        /// Gift-box role lists keyed by their type byte. They are paged like the member cache and
        /// reset for a type by ClearMemberList.
        /// </summary>
        private Dictionary<byte, GuildBoxRoleMsg_31_53> GuildMembers = new Dictionary<byte, GuildBoxRoleMsg_31_53>();

        public const uint MONEYID_QIFU_CONSUME = 4605;
        public const uint MONEYID_QIFU_GET = 4606;

        /// <summary>
        /// Null after GetDepotInfo until UpdateDepotItems stores the reply; GetDepotItemNum reports
        /// 0 while it is null.
        /// </summary>
        public List<PGuildItem> DepotItems;
        public uint DepotAuctionId;
        /// <summary>
        /// Role ids that have been given a box. UpdatePresentBox adds to it, and ClearMemberList
        /// empties it when the GIFT list is cleared.
        /// </summary>
        public List<ulong> GrantRoles = new List<ulong>();

        /// <summary>
        /// Only UpdateContribution sets this, casting the server's uint to int.
        /// </summary>
        public int contribution
        {
            get
            {
                return _contribution;
            }
            private set
            {
                _contribution = value;

            }
        }

        /// <summary>
        /// An absolute time: UpdateMTaskState stores the server timestamp plus the remaining
        /// seconds it received.
        /// </summary>
        public int MTaskTime
        {
            get
            {
                return _mTaskTime;
            }
            private set
            {
                _mTaskTime = value;
            }
        }

        public uint MTaskScore
        {
            get
            {
                return _mTaskScore;
            }
            private set
            {
                _mTaskScore = value;
            }
        }

        public bool IsMTaskOpened
        {
            get
            {
                return _isMTaskOpened;
            }
            private set
            {
                _isMTaskOpened = value;
            }
        }

        /// <summary>
        /// Changes the flag only when the own guild's info is cached with level 2 or more and the
        /// open-state check for 215 passes. In that case the flag is true when the bag holds at
        /// least one of the checked goods. Otherwise the flag keeps its previous value.
        /// </summary>
        public void CheckAnimalFeed()
        {
            if (guildInfoDic.ContainsKey(MeVo.instance.guildId) && guildInfoDic[MeVo.instance.guildId] != null && guildInfoDic[MeVo.instance.guildId].info.lvl >= 2
                && OpenLevelLimitManager.CheckOpenState(215))
            {
                var goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100625);
                if (goodsCount > 0)
                {
                    isShowAnimalGoodsFeed = true;
                }
                else
                {
                    isShowAnimalGoodsFeed = false;
                }
            }
        }

        /// <summary>
        /// Each row is read as [property, unused, value]: item[0] becomes the key and item[2] the
        /// value, so a row {5, 0, 120} maps property 5 to 120. Dictionary.Add throws if two rows
        /// name the same property.
        /// </summary>
        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> GetAttrSetPropertyDic(uint[][] attr)
        {
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> attrSet = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            foreach (uint[] item in attr)
            {
                Assets.Scripts.com.game.consts.PropertyConst propertyType = (Assets.Scripts.com.game.consts.PropertyConst)item[0];
                attrSet.Add(propertyType, (int)item[2]);
            }
            return attrSet;
        }

        /// <summary>
        /// Properties listed in IsPercent are always treated as Percent_2, whatever type is passed.
        /// For Percent_2, a value of 1500 gives 1500 / 100 = 15. Value_0 returns the value
        /// unchanged. Any other type leaves the result 0.
        /// </summary>
        public static int GetAttrValue(uint propertyType, uint type, uint value)
        {
            int result = 0;
            string s = null;
            if (IsPercent((Assets.Scripts.com.game.consts.PropertyConst)propertyType))
                type = (uint)CalcWayType.Percent_2;
            switch (type)
            {
                case (uint)CalcWayType.Value_0:
                    result = (int)value;
                    break;
                case (uint)CalcWayType.X_One_Thousandth_1:
                    result = (int)GetAttrPercent((value / 100));
                    break;
                case (uint)CalcWayType.Percent_2:
                    result = (int)GetAttrPercent(value);
                    break;
            }
            return result;
        }

        /// <summary>
        /// True for exactly nine property types; these are always converted as percentages by
        /// GetAttrValue.
        /// </summary>
        private static bool IsPercent(Assets.Scripts.com.game.consts.PropertyConst type)
        {
            if (type == Assets.Scripts.com.game.consts.PropertyConst.hit ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.crit ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.dodge ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.flex ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.hurt_re_p ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.hurt_re_m ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.ratio_fire_wall ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.ratio_ice_frost ||
                     type == Assets.Scripts.com.game.consts.PropertyConst.ratio_thunder)
                return true;
            return false;
        }

        /// <summary>
        /// Returns 0 for 0. Every value of 1 or more returns value / 100 as a float, so 250 gives
        /// 2.5; the later branches all return that same result.
        /// </summary>
        public static float GetAttrPercent(ulong value)
        {
            if (value <= 0)
                return 0f;
            else if (value < 1)
                return 0f;
            float result = value / 100f;
            if (result % 100.0f == 0)
                return result;
            if (value % 10 == 0)
                return result;
            return result;
        }

        /// <summary>
        /// Needs both the animal check and HasFeedAnimalClick, which this class never sets itself.
        /// </summary>
        public bool FeedAnimalRedPoint
        {
            get
            {
                return CheckAnimal() && HasFeedAnimalClick;
            }
        }

        public bool RockRedPoint
        {
            get
            {
                return CheckRock();
            }
        }

        public bool GiftRedPoint
        {
            get
            {
                return CheckGift();
            }
        }

        public void updatehookRedPoint()
        {
            DataUpdate(UPDATE_HOOK);
        }

        public bool WeekBoxRedPoint
        {
            get
            {
                return CheckWeekBox();
            }
        }

        /// <summary>
        /// Clears the tip when the open-state check for 71 fails. ShowBubbleEffect is turned on
        /// only when the tip goes from false to true, so repeated calls while a skill stays
        /// learnable do not set it again.
        /// </summary>
        public void SetGuildSkillTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(71)) { isShowGuildSkillRedTips = false; return; }
            if (!isShowGuildSkillRedTips && CheckSkill())
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowGuildSkillRedTips = CheckSkill();
        }

        public bool GuildSkillRedPoint
        {
            get
            {
                return CheckSkill();
            }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool ActiveGiftRedPoint
        {
            get
            {
                return false;
            }
        }

        private bool _isShowTips = false;

        private bool _needReCheckTips = true;

        /// <summary>
        /// Caches checkNeedTips. The check runs again only after NeedReCheckTips is set to true,
        /// and reading ShowTips resets that flag to false.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = checkNeedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;
            }
        }



        /// <summary>
        /// Shown only to PRESIDENT or SITTING positions, and only while at least one application is
        /// pending.
        /// </summary>
        public bool ShowApplyTips
        {
            get
            {
                return CheckPermission() && verifyList != null && verifyList.Count > 0;
            }
        }

        public List<PGuildApplyMember> VerifyList
        {
            get
            {
                return verifyList;
            }
            set
            {
                verifyList = value;
            }
        }

        public GuildLogMsg_31_15 LogData;
        public uint hiringCost;
        public byte hiringTimes;

        private uint devotion = 0u;
        public uint totalDevotion;
        public GuildFeedAnimalTimesMsg_31_76 TimesInfo;
        public int NowFeedTime = 0;
        /// <summary>
        /// FeedGuildAnimal saves the feed type and the animal level at feed time; UpdateFeedAnimal
        /// reads both later to build its messages.
        /// </summary>
        private byte feedType = 0;
        private byte feedLevel = 0;

        public bool ShowNewMenber = false;

        private uint OroleID = 0U;
        private uint OguildId = 0U;
        public List<GuildInvitePopUpMsg_31_71> GuildInviteList = new List<GuildInvitePopUpMsg_31_71>();

        /// <summary>
        /// Setting this also copies devotion into the player's own entry in the cached own-guild
        /// member list, together with whatever totalDevotion currently holds. totalDevotion should
        /// therefore be updated before Devotion. UPDATE_DEVOTION fires even when no member list is
        /// cached.
        /// </summary>
        public uint Devotion
        {
            get
            {
                return devotion;
            }
            set
            {
                devotion = value;
                var msg = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
                if (msg != null)
                {
                    PGuildMember selfInfo = GetMember(msg.list, MeVo.instance.Id);
                    if (selfInfo != null)
                    {
                        selfInfo.devotion = devotion;
                        selfInfo.totalDevotion = totalDevotion;
                    }
                }
                DataUpdate(UPDATE_DEVOTION);
            }
        }

        public void ChangeRedPoint()
        {
            DataUpdate(UPDATE_GUILD_RED_POINT);
        }
        public void UpdateStudentLvl()
        {
            DataUpdate(UPDATE_STUDENT_LVL);
        }

        /// <summary>
        /// 检查需要显示红点吗
        /// </summary>
        public bool CheckAnimal()
        {
            // GetGuildItem returns null when the own guild is not cached, and no red dot is shown
            // then.
            GuildBasicInfoMsg_31_6 guildItem = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Needs the own guild at level 2 or more and both TimesInfo and GuildAnimalInfo
            // received. The red dot shows while the config bless for the animal's level exceeds
            // the feed times; for example, bless 5 and times 3 give true.
            if (guildItem != null && guildItem.info.lvl >= 2 && TimesInfo != null && GuildAnimalInfo != null)
            {
                var vo = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(GuildAnimalInfo.lvl);
                if (vo.bless > TimesInfo.times)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckRock()
        {
            // True while the last dice info reports a non-zero count.
            if (LuckDiceInfo != null && LuckDiceInfo.count != 0) { return true; }
            return false;
        }

        private bool CheckGift()
        {
            if (GiftInfo != null && GiftInfo.boxCount != 0) { return true; }
            return false;
        }
        private bool CheckWeekBox()
        {
            // All five must hold: giftCount non-zero, Devotion at least 50, giftState 1 and player
            // level at least 40.
            if (GiftInfo != null && GiftInfo.giftCount != 0 && Devotion >= 50 && GiftInfo.giftState == 1 && MeVo.instance.Level >= 40) { return true; }
            return false;
        }

        /// <summary>
        /// Under level 40 this is always false. For each learned skill it looks up the next id
        /// (skill id + 1). It returns true as soon as that next row's lvl is within the guild level
        /// and its need_value is within Devotion. The scan stops with false at the first skill
        /// whose next id has no config row, so skills later in the sorted list are not checked
        /// after that.
        /// </summary>
        private bool CheckSkill()
        {
            if (MeVo.instance.Level < 40) { return false; }
            if (GuildSkills != null)
            {
                for (int i = 0; i < GuildSkills.Count; i++)
                {
                    SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(GuildSkills[i] + 1);
                    if (skillVo != null)
                    {
                        if (guildInfoDic.ContainsKey(MeVo.instance.guildId) && guildInfoDic[MeVo.instance.guildId].info.lvl >= skillVo.lvl && Devotion >= skillVo.need_value)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        public List<PGuildBase> FindGuildList
        {
            get
            {
                // Builds a new list on each call, with zero or one element depending on whether
                // findGuild is set.
                List<PGuildBase> result = new List<PGuildBase>();
                if (findGuild != null)
                {
                    result.Add(findGuild);
                }
                return result;
            }
        }

        public void UpdateMemberContribute(uint guildId, ulong rid, uint contribute)
        {
            // GetGuildMembersList returns null when the guild's members are not cached, and nothing
            // is updated then.
            GuildMemberListMsg_31_7 membersMsg = Singleton<GuildMode>.Instance.GetGuildMembersList(guildId);
            List<PGuildMember> list = membersMsg != null ? membersMsg.list : null;
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == rid)
                {
                    break;
                }
            }
        }

        public void UpdateGuildLevelUp(byte newLevel)
        {
            // The own guild's basic info must already be cached; GetGuildItem returns null
            // otherwise.
            GuildBasicInfoMsg_31_6 guildInfo = GetGuildItem(MeVo.instance.guildId);
            guildInfo.info.lvl = newLevel;
            DataUpdate(UPDATE_GUILD_LEVEL_UP);
        }

        public void NotifyGuildIdChanged()
        {
            DataUpdate(UPDATE_GUILD_ID_CHANGED);
        }


        public void UpdateOnekeyApply(List<uint> guildIds)
        {
            ApplyGuidIds = guildIds;
            DataUpdate(UPDATE_ONEKEY_APPLY);
        }

        public void UpdatePrayInfo(byte cur, byte max, byte pos)
        {
            prayTimes = cur;
            maxPrayTimes = max;
            Pos = pos;
            // The byte subtraction is done in int, so cur above max gives a negative number and no
            // dot. For example, cur 1 and max 3 give 2, and the dot shows unless the pray view has
            // been opened.
            ShowQiFuRedPoint = (max - cur > 0) && (!QiFuViewOpened);
            DataUpdate(UPDATE_QIFU);
        }

        public void SetVerifyList(List<PGuildApplyMember> list)
        {
            VerifyList = list;
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void UpdateClearVerifyList()
        {
            // Clears the list in place, so anyone holding the VerifyList reference also sees it
            // empty.
            VerifyList.Clear();
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void GuildApplySucc(uint guildId)
        {
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void UpdateContribution(uint value)
        {
            contribution = (int)value;
            DataUpdate(UPDATE_CONTRIBUTION);
        }

        /// <summary>
        /// Orders skills by skill_group ascending: a skill in group 1 sorts before one in group 3.
        /// </summary>
        private int SkillListSort(uint skill1, uint skill2)
        {
            SysSkillBaseVo skill1_data = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill1);
            SysSkillBaseVo skill2_data = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill2);
            return (int)(skill1_data.skill_group - skill2_data.skill_group);
        }

        /// <summary>
        /// Keeps the caller's list object and sorts it in place, so the caller's list is reordered
        /// too.
        /// </summary>
        public void UpdateGuildSkill(List<uint> skills)
        {
            GuildSkills = skills;
            GuildSkills.Sort(SkillListSort);
            DataUpdate(UPDATE_GUILD_SKILL_INFO);
        }

        /// <summary>
        /// Builds a new list with skillId swapped for nextId, for example [10, 20] learning 10 with
        /// next 11 gives [11, 20], then sorts it. GuildSkills must already be set.
        /// </summary>
        public void UpdateLearnSkill(uint skillId, uint nextId)
        {
            LearnSkillId = nextId;
            List<uint> lists = new List<uint>();
            for (int i = 0; i < GuildSkills.Count; i++)
            {
                lists.Add(GuildSkills[i] == skillId ? nextId : GuildSkills[i]);
            }
            GuildSkills = lists;
            GuildSkills.Sort(SkillListSort);

            DataUpdate(UPDATE_GUILD_SKILL_LEARN);
        }

        /// <summary>
        /// A local increment that does not wait for server values; the next UpdatePrayInfo
        /// overwrites it.
        /// </summary>
        public void UpdateQifu()
        {
            prayTimes++;
            DataUpdate(UPDATE_QIFU);
        }

        /// <summary>
        /// The first page is stored as the object itself. After that only the next page is merged.
        /// For example, with cached page 2, a reply for page 3 is appended, while page 2 again or
        /// page 5 returns early and fires no update.
        /// </summary>
        public void SetLogList(GuildLogMsg_31_15 log)
        {
            if (LogData == null)
            {
                LogData = log;
            }
            else
            {
                if (LogData.page + 1 != log.page)
                {
                    return;
                }
                LogData.page = log.page;
                LogData.sum = log.sum;
                LogData.list.AddRange(log.list);
            }
            DataUpdate(UPDATE_LOG_LIST);
        }

        public void SetFindGuild(PGuildBase info)
        {
            findGuild = info;
            DataUpdate(UPDATE_FIND_GUILD);
        }

        public void SetOtherList(GuildOtherListMsg_31_8 list)
        {
            GuildOtherList = list;
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void VerifyFinish(ulong roleId, bool result, string name)
        {
            // Removes only the first applicant with the matching id; an unknown id leaves the list
            // unchanged.
            for (int i = 0; i < verifyList.Count; i++)
            {
                if (verifyList[i].id == roleId)
                {
                    verifyList.RemoveAt(i);
                    break;
                }
            }
            // On acceptance, reloads the own member list from page 1 so the new member appears,
            // and posts a system chat line with the applicant's name.
            if (result)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);
                string word = string.Format(LanguageManager.GetWord("GuildControl_1800"), name);

                Chat.ChatVo chat = new Chat.ChatVo();
                chat.chatType = 3;
                chat.senderId = 1;
                chat.content = word;
                chat.customIcon = "System";
                Singleton<Chat.ChatMode>.Instance.AddChatMsg(chat);
            }
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void UpdateLuckDice(GuildShakeInfoMsg_31_47 msg)
        {
            LuckDiceInfo = msg;
            DataUpdate(UPDATE_LUCK_DICE);
        }

        public void UpdateGetLuckDice(GuildShakeMsg_31_48 msg)
        {
            // LuckDiceInfo must have been set by UpdateLuckDice first. The gift alert is shown
            // only when the roll equals luckyNo.
            LuckDiceInfo.count = msg.count;
            if (msg.roll == LuckDiceInfo.luckyNo)
            {
                for (int i = 0; i < msg.gift.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.gift[i].id, msg.gift[i].count, msg.gift[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
            DataUpdate(UPDATE_LUCK_DICE);
        }

        public GuildBasicInfoMsg_31_6 GetGuildItem(uint guildId)
        {
            if (guildInfoDic.ContainsKey(guildId))
            {
                return guildInfoDic[guildId];
            }
            return null;
        }
        public void SetGuildItem(GuildBasicInfoMsg_31_6 otherItem)
        {
            // A null message is ignored. Otherwise the message replaces any entry with the same
            // info.id.
            if (otherItem != null)
            {
                guildInfoDic[otherItem.info.id] = otherItem;
                DataUpdate(UPDATE_GUILD_INFO);
            }
        }

        public GuildMemberListMsg_31_7 GetGuildMembersList(uint guildId)
        {
            if (guildMembersDic.ContainsKey(guildId))
            {
                return guildMembersDic[guildId];
            }
            return null;
        }

        /// <summary>
        /// Linear scan that returns the first member with the id, or null; the list must not be
        /// null.
        /// </summary>
        public PGuildMember GetMember(List<PGuildMember> List, ulong id)
        {
            foreach (var a in List)
            {
                if (id == a.id)
                {
                    return a;
                }
            }
            return null;
        }

        /// <summary>
        /// The first message for a guild is stored as is. Later ones merge only when their page is
        /// the cached page plus one, so a repeated page 1 returns without firing an update. For the
        /// player's own guild, the player's entry is then moved to index 0 of the whole merged
        /// list.
        /// </summary>
        public void SetGuildMembersList(GuildMemberListMsg_31_7 guildMember)
        {
            if (guildMembersDic.ContainsKey(guildMember.guildId))
            {
                if (guildMembersDic[guildMember.guildId].page + 1 != guildMember.page)
                {
                    return;
                }
                guildMembersDic[guildMember.guildId].page = guildMember.page;
                guildMembersDic[guildMember.guildId].list.AddRange(guildMember.list);
            }
            else
            {
                guildMembersDic.Add(guildMember.guildId, guildMember);
            }
            if (guildMember.guildId == MeVo.instance.guildId)
            {
                for (int i = 0; i < guildMembersDic[guildMember.guildId].list.Count; i++)
                {
                    PGuildMember member = guildMembersDic[guildMember.guildId].list[i];
                    if (member.id == MeVo.instance.Id)
                    {
                        guildMembersDic[guildMember.guildId].list.RemoveAt(i);
                        guildMembersDic[guildMember.guildId].list.Insert(0, member);
                        break;
                    }
                }
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateBuyFund(uint fund)
        {
            GuildBasicInfoMsg_31_6 curInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Changes the fund only when the own guild's info and its other block are both cached;
            // otherwise no update fires.
            if (curInfo != null && curInfo.other != null)
            {
                curInfo.other.fund = fund;
                DataUpdate(UPDATE_GUILD_INFO);
            }
        }

        /// <summary>
        /// Sums num over every depot entry with the goods id, so stacks of 3 and 5 give 8. Returns
        /// 0 when the depot has not been loaded.
        /// </summary>
        public uint GetDepotItemNum(uint goodsId)
        {
            if (DepotItems == null)
            {
                return 0;
            }
            uint total = 0;
            for (int i = 0; i < DepotItems.Count; i++)
            {
                if (DepotItems[i].goodsId == goodsId)
                {
                    total += DepotItems[i].num;
                }
            }
            return total;
        }

        /// <summary>
        /// Members with lastLogoutTime 0 sort before those with a logout time. Then disciples go
        /// last, then lower position values come first, then higher levels come first. Ties return
        /// 0.
        /// </summary>
        private int SortGuildMember(PGuildMember a, PGuildMember b)
        {
            if (a.lastLogoutTime == 0 && b.lastLogoutTime > 0)
            {
                return -1;
            }
            if (a.lastLogoutTime > 0 && b.lastLogoutTime == 0)
            {
                return 1;
            }
            if (a.position == (byte)GuildPosition.DISCIPLE && b.position != (byte)GuildPosition.DISCIPLE)
            {
                return 1;
            }
            if (a.position != (byte)GuildPosition.DISCIPLE && b.position == (byte)GuildPosition.DISCIPLE)
            {
                return -1;
            }
            if (a.position < b.position)
            {
                return -1;
            }
            if (a.position > b.position)
            {
                return 1;
            }
            if (a.lvl > b.lvl)
            {
                return -1;
            }
            if (a.lvl < b.lvl)
            {
                return 1;
            }
            return 0;
        }

        public void UpdateFeedTimes(GuildFeedAnimalTimesMsg_31_76 msg)
        {
            // CheckAnimal compares TimesInfo with the animal config, so the red dot depends on
            // this message arriving.
            TimesInfo = msg;
            NowFeedTime = msg.times;
            DataUpdate(UPDATE_ANIMAL_FEED_TIME);
        }
        /// <summary>
        /// 门派神兽信息
        /// </summary>
        public void UpdateAnimalInfo(GuildAnimalMsg_31_63 info)
        {
            GuildAnimalInfo = info;
            // The guild display is created only when the current map type is 9 and the animal
            // level is above 0.
            if (MapParser.Instance.MapVo.type == 9 && GuildAnimalInfo.lvl > 0)
            {
                DisplayCreater.CreateGuildTemperanceDisplay(GuildAnimalInfo.lvl);
            }
            DataUpdate(UPDATE_GUILD_ANIMAL_INFO);
        }

        public void UpdateFeedAnimal()
        {
            // Uses the level saved at feed time, not the current animal level, and treats feedType
            // as 1-based: type 2 reads index 1 of contribut and exp_add.
            SysGuildAnimalVo vo = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(feedLevel);
            if (vo != null && feedType <= vo.contribut.Length)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GuildMode_800"), vo.contribut[feedType - 1]));
            }
            if (vo != null && feedType <= vo.exp_add.Length)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GuildMode_900"), vo.exp_add[feedType - 1]));
            }
        }

        public void UpdateGuildPrayInfo(ushort count)
        {
            AnimalPrayCount = count;
            DataUpdate(UPDATE_GUILD_DUNGE_GRAY);
        }

        /// <summary>
        /// 创建门派
        /// </summary>
        public void CreateGuild(string name, uint icon)
        {
            MemoryStream stream = Module_31.write_31_1(name, icon);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 门派改名
        /// </summary>
        /// <param name="newName"></param>
        public void ChangeGuildName(string newName)
        {
            MemoryStream stream = Module_31.write_31_66(newName);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 解散门派
        /// </summary>
        public void DismissGuild()
        {
            MemoryStream stream = Module_31.write_31_2();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 门派管理
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="roleId"></param>
        /// <param name="pos"></param>
        public void ManageGuild(byte operation, ulong roleId, byte pos = 0)
        {
            MemoryStream stream = Module_31.write_31_3(operation, roleId, pos);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 离开门派
        /// </summary>
        public void LeaveGuild()
        {
            MemoryStream stream = Module_31.write_31_4();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 修改门派公告
        /// </summary>
        /// <param name="announcement"></param>
        public void ModifyGuildNotice(string announcement)
        {
            MemoryStream stream = Module_31.write_31_5(announcement);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求门派基础信息
        /// </summary>
        public void GetGuildBaseInfo(uint guildId)
        {
            MemoryStream stream = Module_31.write_31_6(guildId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 门派玩家信息
        /// </summary>
        /// <param name="guildId"></param>
        /// <param name="fromFirst"></param>
        public void GetGuildMembersInfo(uint guildId, bool fromFirst = false)
        {
            // fromFirst drops the cached pages so the reply starts a new cache at page 1.
            // Otherwise the request asks for the page after the cached one; for example, cached
            // page 2 gives 3. The cast to byte wraps 255 + 1 to 0.
            byte page = 1;
            if (fromFirst)
            {
                guildMembersDic.Remove(guildId);
            }
            else if (guildMembersDic.ContainsKey(guildId))
            {
                page = (byte)(guildMembersDic[guildId].page + 1);
            }
            MemoryStream stream = Module_31.write_31_7(guildId, page);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 推荐门派公会列表
        /// </summary>
        public void GetOtherGuildInfo(ushort page, bool mask)
        {
            MemoryStream stream = Module_31.write_31_8(page, mask);
            AppNet.gameNet.send(stream);
        }

        public void BuyFund()
        {
            MemoryStream stream = Module_31.write_31_60();
            AppNet.gameNet.send(stream);
        }

        private void NextPage()
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildOtherList.page = 2;
            GuildOtherList.sum = 2;
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void SendGoodsFeedAnimal()
        {
            MemoryStream stream = Module_31.write_31_77();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 查找公会
        /// </summary>
        public void FindGuildByName(string guildName)
        {
            MemoryStream stream = Module_31.write_31_9(guildName);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 查找公会
        /// </summary>
        public void FindGuildByOwner(string ownerName)
        {
            MemoryStream stream = Module_31.write_31_10(ownerName);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 查找公会
        /// </summary>
        public void FindGuildByGuildId(uint guildId)
        {
            MemoryStream stream = Module_31.write_31_20(guildId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 申请加入公会
        /// </summary>
        public void JoinGuild(uint guildId)
        {
            MemoryStream stream = Module_31.write_31_11(guildId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 查请求加入的成员
        /// </summary>
        public void VerifyGuildList()
        {
            MemoryStream stream = Module_31.write_31_12();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 清除公会加入者请求
        /// </summary>
        public void ClearVerifyList()
        {
            MemoryStream stream = Module_31.write_31_54();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 审核公会加入者
        /// </summary>
        public void Verify(ulong roleId, string roleName, bool result)
        {
            MemoryStream stream = Module_31.write_31_13(roleId, roleName, result);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 辞去职务
        /// </summary>
        public void Resign()
        {
            MemoryStream stream = Module_31.write_31_14();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 门派日志
        /// </summary>
        public void GetLogList()
        {
            // Asks for page 1 with nothing cached, else the next page after LogData.page.
            byte page = 1;
            if (LogData != null)
            {
                page = (byte)(LogData.page + 1);
            }
            MemoryStream stream = Module_31.write_31_15(page);
            AppNet.gameNet.send(stream);
        }

        public void GetMobaiReward()
        {
            MemoryStream stream = Module_31.write_31_22();
            AppNet.gameNet.send(stream);
        }

        // 门派膜拜
        public void Mobai(ulong toRoleId, byte mobaiType)
        {
            MemoryStream stream = Module_31.write_31_21();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 修改门派设置
        /// </summary>
        public void ModifySetting(ushort levelLimit, byte autoAccept, ushort lvl)
        {
            MemoryStream stream = Module_31.write_31_17(levelLimit, autoAccept, lvl);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求个人贡献
        /// </summary>
        public void RequestGuildContribution()
        {
            MemoryStream stream = Module_31.write_31_30();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求门派技能
        /// </summary>
        public void RequestSkillInfo()
        {
            MemoryStream stream = Module_31.write_31_36();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 学习门派技能
        /// </summary>
        public void LearnSkill(uint skillId)
        {
            MemoryStream stream = Module_31.write_31_37(skillId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 请求祈福信息
        /// </summary>
        public void RequestPrayInfo()
        {
            MemoryStream stream = Module_31.write_31_39();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 祈福
        /// </summary>
        /// <param name="type">1-普通 2-高级</param>
        public void Pray(byte type)
        {
            MemoryStream stream = Module_31.write_31_40(type);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 一键申请
        /// </summary>
        /// <param name="applyIds"></param>
        public void OnekeyApply(List<uint> applyIds)
        {
            MemoryStream stream = Module_31.write_31_44(applyIds);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 门派福利
        /// </summary>
        public void GetGuildGiftInfo()
        {
            MemoryStream stream = Module_31.write_31_45();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 获取分配礼盒玩家列表
        /// </summary>
        /// <param name="type"></param>
        public void GetMemberList(byte type)
        {
            // Paged separately for each type: the next page after the cached one, or 1 after
            // ClearMemberList.
            byte page = 1;
            if (GuildMembers.ContainsKey(type))
            {
                page = (byte)(GuildMembers[type].page + 1);
            }
            MemoryStream stream = Module_31.write_31_53(type, page);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 分配礼盒
        /// </summary>
        /// <param name="roleId"></param>
        public void PresentGiftBox(ulong roleId)
        {
            MemoryStream stream = Module_31.write_31_50(roleId);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 获取门派仓库信息
        /// </summary>
        public void GetDepotInfo()
        {
            // Clearing the items first means GetDepotItemNum reports 0 until the reply is stored.
            DepotItems = null;
            MemoryStream stream = Module_31.write_31_51();
            AppNet.gameNet.send(stream);
        }

        public void DepotAuctionItem(uint id, uint price)
        {
            MemoryStream stream = Module_31.write_31_52(id, price);
            AppNet.gameNet.send(stream);
        }

        public void GetRobberMapInfo(uint id)
        {
            // The request is sent only while the player is on map 42000.
            if (MeVo.instance.mapId != 42000)
            {
                return;
            }
            MemoryStream stream = Module_31.write_31_56(id);
            AppNet.gameNet.send(stream);
        }

        public void DelGuildDepotItem(uint id)
        {
            MemoryStream stream = Module_31.write_31_59(id);
            AppNet.gameNet.send(stream);
        }

        // 获取门派神兽信息
        public void GetGuildAnimalInfo()
        {
            // Skipped entirely while function 215 is closed.
            if (!GameConfig.isFuncOpen(215)) { return; }
            MemoryStream stream = Module_31.write_31_63();
            AppNet.gameNet.send(stream);
        }

        public void GetHookTime()
        {
            MemoryStream stream = Module_31.write_31_68();
            AppNet.gameNet.send(stream);
        }

        public void ShowHookBtn()
        {
            MemoryStream stream = Module_31.write_31_69();
            AppNet.gameNet.send(stream);
        }

        // 门派神兽祈福
        public void GetDungeonPray()
        {
            // Skipped entirely while function 215 is closed, as with the animal info request.
            if (!GameConfig.isFuncOpen(215)) { return; }
            MemoryStream stream = Module_31.write_31_65();
            AppNet.gameNet.send(stream);
        }

        public void FeedGuildAnimal(byte type)
        {
            // GuildAnimalInfo must be set. Type and level are saved before sending, so
            // UpdateFeedAnimal uses the values from feed time even if the animal levels up in
            // between.
            feedType = type;
            feedLevel = GuildAnimalInfo.lvl;
            MemoryStream stream = Module_31.write_31_64(type);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 邀请加入公会
        /// </summary>
        public void InviteGuild(ulong roleID)
        {
            MemoryStream stream = Module_31.write_31_70(roleID);
            AppNet.gameNet.send(stream);
        }

        public void AgreeGuild(uint guildId, uint roleId, bool isAgree)
        {
            // The uint roleId is widened to the ulong that write_31_72 writes.
            MemoryStream stream = Module_31.write_31_72(guildId, roleId, isAgree);
            AppNet.gameNet.send(stream);
        }

        public void agreeGuildFalse(GuildInvitePopUpMsg_31_71 msg)
        {
            MemoryStream stream = Module_31.write_31_72(msg.guildId, msg.roleId, false);
            AppNet.gameNet.send(stream);
        }

        public void agreeGuildTrue(GuildInvitePopUpMsg_31_71 msg)
        {
            MemoryStream stream = Module_31.write_31_72(msg.guildId, msg.roleId, true);
            AppNet.gameNet.send(stream);
        }

        private bool _ShowIvite = false;
        /// <summary>
        /// Always false while the player is in a guild; otherwise true when at least one invite is
        /// stored.
        /// </summary>
        public bool ShowIvite
        {
            get
            {
                if (MeVo.instance.guildId != 0)
                {
                    return false;
                }
                return GuildInviteList.Count > 0;
            }
        }

        public void UpdateConfirmMgr(GuildInvitePopUpMsg_31_71 msg)
        {
            string name = string.Empty;
            // Only the first invite from each guild id is stored. A second invite from the same
            // guild is ignored, with no event or message.
            var list = GuildInviteList.FindAll(o => { return o.guildId == msg.guildId; });

            if (list.Count <= 0)
            {
                GuildInviteList.Add(msg);
                DataUpdateWithParam(UPDATE_BE_GUILDINVITE, GuildInviteList);
                MessageManager.Show(LanguageManager.GetWord("GuildMode_10001"));
                name = string.Format("[5e4641]", string.Format(LanguageManager.GetWord("GuildMode_10000"), msg.guildName));
            }
        }

        public uint DelDepotItemId;

        /// <summary>
        /// DepotItems must be loaded. Removes only the first item with the id, asks the server for
        /// gift info again, and records the id before firing so listeners can read DelDepotItemId.
        /// </summary>
        public void UpdateDelDepotItem(uint id)
        {
            for (int i = 0; i < DepotItems.Count; i++)
            {
                if (DepotItems[i].id == id)
                {
                    DepotItems.RemoveAt(i);
                    break;
                }
            }
            GetGuildGiftInfo();
            DelDepotItemId = id;
            DataUpdate(UPDATE_DELETE_DEPOT_ITEM);

        }

        public void UpdateRobberInfo(GuildRobberMapInfoMsg_31_56 robberInfo)
        {
            // Inserts the message or replaces an earlier one for the same npc, then refreshes the
            // robber button in the NPC dialog.
            if (robberInfos.ContainsKey(robberInfo.npc))
            {
                robberInfos[robberInfo.npc] = robberInfo;
            }
            else
            {
                robberInfos.Add(robberInfo.npc, robberInfo);
            }
            Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.npcFunctionView.UpdateRobberButtonInfo();
        }

        /// <summary>
        /// Falls back to the GuildMode_600 text when no counts have arrived for the npc.
        /// </summary>
        public string GetRobberStr(uint npcId)
        {
            if (robberInfos.ContainsKey(npcId))
            {
                return string.Format(LanguageManager.GetWord("GuildMode_500"), robberInfos[npcId].num, robberInfos[npcId].maxNum);
            }
            return LanguageManager.GetWord("GuildMode_600");
        }

        public void UpdateDepotItems(List<PGuildItem> items)
        {
            DepotItems = items;
            DataUpdate(UPDATE_DEPOT_ITEM);
        }

        public void UpdateDepotAuction(uint id)
        {
            DepotAuctionId = id;
            DataUpdate(UPDATE_DEPOT_AUCTION);
        }

        /// <summary>
        /// Same merge rule as the member and log pages, but keyed by the list type; a reply whose
        /// page is not the next one is dropped with no event.
        /// </summary>
        public void UpdateBoxRoleList(GuildBoxRoleMsg_31_53 roleList)
        {
            if (GuildMembers.ContainsKey(roleList.type))
            {
                if (GuildMembers[roleList.type].page + 1 != roleList.page)
                {
                    return;
                }
                GuildMembers[roleList.type].page = roleList.page;
                GuildMembers[roleList.type].sum = roleList.sum;
                GuildMembers[roleList.type].list.AddRange(roleList.list);
            }
            else
            {
                GuildMembers.Add(roleList.type, roleList);
            }
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        /// <summary>
        /// After this, the next GetMemberList for the type asks for page 1. Clearing the GIFT list
        /// also forgets the roles that have been given a box.
        /// </summary>
        public void ClearMemberList(byte type)
        {
            GuildMembers.Remove(type);
            if (type == (byte)BoxRoleType.GIFT)
            {
                GrantRoles.Clear();
            }
        }

        public GuildBoxRoleMsg_31_53 GetGuildMembers(byte type)
        {
            if (GuildMembers.ContainsKey(type))
            {
                return GuildMembers[type];
            }
            return null;
        }

        /// <summary>
        /// The box count changes only when GiftInfo exists, but the role is always recorded and
        /// gift info requested again.
        /// </summary>
        public void UpdatePresentBox(GuildPresentBoxMsg_31_50 presentBox)
        {
            if (GiftInfo != null)
            {
                GiftInfo.boxCount = presentBox.restBoxCount;
            }
            GrantRoles.Add(presentBox.roleId);
            GetGuildGiftInfo();
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateGiftInfo(GuildWelfareMsg_31_45 msg)
        {
            GiftInfo = msg;
            DataUpdate(UPDATE_GIFT_INFO);
        }


        public ulong ManagerRoleId;
        public byte ManagerPos;
        public bool isShowAnimalGoodsFeed;
        public uint mailRemainNum;
        public bool isGuildApplying;
        public bool HasFeedAnimalClick;
        public bool hookRedPoint;
        public bool isShowGuildNewMenber;
        public bool isShowGuildSkillRedTips;

        /// <summary>
        /// Needs the own guild's member list in the cache, since the dictionary indexer throws
        /// otherwise. Position 0 removes the target member; any other position is assigned to them.
        /// When the new position is PRESIDENT, the player's own entry becomes SITTING.
        /// </summary>
        public void UpdateMemberManager(ulong roleId, byte pos)
        {
            ManagerRoleId = roleId;
            ManagerPos = pos;
            GuildMemberListMsg_31_7 msg = guildMembersDic[MeVo.instance.guildId];
            for (int i = 0; i < msg.list.Count; i++)
            {
                if (roleId == msg.list[i].id)
                {
                    if (pos == 0)
                    {
                        msg.list.RemoveAt(i);
                    }
                    else
                    {
                        msg.list[i].position = pos;
                    }
                }
                else if (msg.list[i].id == MeVo.instance.Id && pos == (byte)GuildPosition.PRESIDENT)
                {
                    msg.list[i].position = (byte)GuildPosition.SITTING;
                }

            }
            DataUpdate(UPDATE_MEMBER_MANAGER);

        }

        /// <summary>
        /// GiftInfo must be set. Records the new count and marks the gift as shaken before showing
        /// the received items.
        /// </summary>
        public void UpdateGetGift(GuildGetGiftMsg_31_46 msg)
        {
            GiftInfo.giftCount = msg.count;
            GiftInfo.giftState = (byte)PersonGiftState.HAS_SHAKED;
            DataUpdate(UPDATE_GIFT_INFO);
            for (int i = 0; i < msg.gift.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.gift[i].id, msg.gift[i].count, msg.gift[i].bind);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        public void GetGuildGift()
        {
            MemoryStream stream = Module_31.write_31_46();
            AppNet.gameNet.send(stream);
        }

        public void GetLuckDiceInfo()
        {
            MemoryStream stream = Module_31.write_31_47();
            AppNet.gameNet.send(stream);
        }

        public void GetLuckDice()
        {
            MemoryStream stream = Module_31.write_31_48();
            AppNet.gameNet.send(stream);
        }

        public void GuildLevelUp()
        {
            MemoryStream stream = Module_31.write_31_49();
            AppNet.gameNet.send(stream);
        }

        public void Hiring()
        {
            MemoryStream stream = Module_31.write_31_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Any position other than PRESIDENT, SITTING or ELDER gets the GuildMode_400 word.
        /// </summary>
        public string GetJobName(byte jobId)
        {
            switch (jobId)
            {
                case (byte)GuildPosition.PRESIDENT:
                    return LanguageManager.GetWord("GuildMode_100");
                case (byte)GuildPosition.SITTING:
                    return LanguageManager.GetWord("GuildMode_200");
                case (byte)GuildPosition.ELDER:
                    return LanguageManager.GetWord("GuildMode_300");
                default:
                    return LanguageManager.GetWord("GuildMode_400");
            }
        }

        /// <summary>
        /// Offline when any of days, hours, minutes or seconds is positive, so 0 days, 0 hours, 0
        /// minutes and 5 seconds shows offline. All zero shows online.
        /// </summary>
        public string GetLogoutTimeStr(TimeProp timeProp)
        {
            int year = timeProp.Days / 365;
            int month = timeProp.Days / 12;
            int day = timeProp.Days;
            int hours = timeProp.Hours;
            int minutes = timeProp.Minutes;
            int seconds = timeProp.Seconds;
            if (day + hours + minutes + seconds > 0)
            {
                return LanguageManager.GetWord("Guild.OffLine");
            }
            return LanguageManager.GetWord("Guild.OnLine");
        }

        public bool IsPosition(GuildPosition guildPosition)
        {
            return MeVo.instance.guildPosition == (byte)guildPosition;
        }

        /// <summary>
        /// True for PRESIDENT and SITTING only; ShowApplyTips relies on this.
        /// </summary>
        public bool CheckPermission()
        {
            byte pos = MeVo.instance.guildPosition;
            return pos == (byte)GuildPosition.PRESIDENT || pos == (byte)GuildPosition.SITTING;
        }

        public bool CheckPresident()
        {
            return MeVo.instance.guildPosition == (byte)GuildPosition.PRESIDENT;
        }

        /// <summary>
        /// The key ends with the numeric position, so a position of 2 looks up GuildMode_Pos2.
        /// </summary>
        public string GetPositionStr(GuildPosition pos)
        {
            return LanguageManager.GetWord("GuildMode_Pos" + (byte)pos);
        }

        /// <summary>
        /// The format key is chosen by log type, and each group of types passes different
        /// arguments. Item types look up the item name from param1. Position types turn param1 into
        /// a position name. Any type not listed passes only name1.
        /// </summary>
        public string GetLogContent(PGuildLog logItem)
        {
            OperLogType opType = (OperLogType)logItem.type;
            string logFormat = LanguageManager.GetWord("Guild.LogFormat_" + logItem.type);
            if (opType == OperLogType.TYPE_2 || opType == OperLogType.TYPE_14)
            {
                return string.Format(logFormat, logItem.name1, logItem.param1);
            }
            if (opType == OperLogType.TYPE_10 || opType == OperLogType.TYPE_11 || opType == OperLogType.TYPE_12)
            {
                return logFormat;
            }
            if (opType == OperLogType.TYPE_9 || opType == OperLogType.TYPE_6)
            {
                return string.Format(logFormat, logItem.name1, logItem.name2);
            }
            if (opType == OperLogType.TYPE_15 || opType == OperLogType.TYPE_16 || opType == OperLogType.TYPE_17)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(logItem.param1);
                return string.Format(logFormat, logItem.name1, vo.name, logItem.param2);
            }
            if (opType == OperLogType.TYPE_3)
            {
                SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(logItem.param1);
                return string.Format(logFormat, logItem.name1, logItem.name2, vo2.name, logItem.param2);
            }
            if (opType == OperLogType.TYPE_7 || opType == OperLogType.TYPE_8)
            {
                string pos = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)logItem.param1);
                return string.Format(logFormat, logItem.name1, logItem.name2, pos);
            }
            return string.Format(logFormat, logItem.name1);
        }

        /// <summary>
        /// True once the player reaches the guild view's open level and the local flag
        /// Guild_View_Has_Open is not yet set.
        /// </summary>
        private bool checkNeedTips()
        {
            int openLevel = OpenLevelLimitManager.GetOpenLevel(Singleton<GuildView>.Instance.panelID);

            if (MeVo.instance.Level >= openLevel)
            {
                bool isOpened = com.game.Public.LocalVar.LocalVarManager.GetBool("Guild_View_Has_Open");
                return !isOpened;
            }
            return false;
        }

        /// <summary>
        /// Requests members only when the player is in a guild and nothing is cached; with no
        /// cache, GetGuildMembersInfo asks for page 1.
        /// </summary>
        public void CheckMemberInfos()
        {
            if (MeVo.instance.guildId > 0 && GetGuildMembersList(MeVo.instance.guildId) == null)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
            }
        }

        /// <summary>
        /// A level counts as max when no guild level row exists for level + 1; for level 5, a
        /// missing row 6 gives true.
        /// </summary>
        public bool CheckIsMaxLevel(uint level)
        {
            var nextdata = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(level + 1);
            return nextdata == null;
        }

        public List<SysGuildListVo> GetGuildListByType(int type)
        {
            List<SysGuildListVo> result = new List<SysGuildListVo>();
            var values = BaseDataMgr.instance.GetDicByType<SysGuildListVo>().Values;
            foreach (SysGuildListVo item in values)
            {
                // Entries 13 and 14 are gated by functions 188 and 215, the same ids used by
                // IsMTaskMatch and the animal checks, instead of by their direction field.
                var func = item.direction;
                if (item.id == 13)
                {
                    func = 188;
                }
                else if (item.id == 14)
                {
                    func = 215;
                }
                if (item.type == type && GameConfig.isFuncOpen(func))
                {
                    result.Add(item);
                }
            }
            return result;
        }
        /// <summary>
        /// 获取雇佣信息
        /// </summary>
        internal void GetHiringInfo()
        {
            MemoryStream stream = Module_31.write_31_22();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 更新雇佣信息
        /// </summary>
        internal void UpdateHiringInfo(uint cost, byte times)
        {
            // Fires no event. The stored cost is what UpdateHiringSuccess later subtracts, so this
            // must arrive first.
            hiringCost = cost;
            hiringTimes = times;
        }
        /// <summary>
        /// 计算门派技能的战力值
        /// </summary>
        public uint GetGuildSkillFightPoint()
        {
            // Adds data_fixed per property key across all learned skills, so two skills with the
            // same key and 100 and 50 give 150, then converts the totals to fight power.
            if (GuildSkills == null) { return 0; }
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach (uint skillId in GuildSkills)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                PropertyConst property = (PropertyConst)vo.key;
                if (dic.ContainsKey(property))
                {
                    dic[property] += vo.data_fixed;
                }
                else
                {
                    dic.Add(property, vo.data_fixed);
                }
            }
            return GoodsConst.CalcFightPoint(dic);
        }
        /// <summary>
        /// 雇佣成功刷新资金
        /// </summary>
        internal void UpdateHiringSuccess()
        {
            // Subtracts the cost saved by UpdateHiringInfo from the cached own-guild fund, but
            // only when that info is cached; the event fires either way.
            GuildBasicInfoMsg_31_6 guildInfo = GetGuildItem(MeVo.instance.guildId);
            if (guildInfo != null && guildInfo.other != null)
            {
                guildInfo.other.fund -= hiringCost;
            }
            this.DataUpdate(Singleton<GuildMode>.Instance.UPDATE_HIRING);
        }
        /// <summary>
        /// 攻城掠地进入地图队伍
        /// </summary>
        public void FightGuildRobberForTeam(uint npcId)
        {
            MemoryStream stream = Module_31.write_31_58(npcId);
            AppNet.gameNet.send(stream);
            Singleton<MapMode>.Instance.changeScene(97100, true, npcId: npcId);
        }

        /// <summary>
        /// Stores an absolute end time. For example, timestamp 1000 and time 60 give MTaskTime
        /// 1060. The activity button is then updated with IsMTaskMatch.
        /// </summary>
        internal void UpdateMTaskState(byte state, uint time)
        {
            IsMTaskOpened = state == 1;
            MTaskTime = com.game.module.SystemData.ServerTime.Instance.Timestamp + (int)time;
            DataUpdate(UPDATE_MTASK_INFO);
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(188, IsMTaskMatch));
            Singleton<ExperienceMode>.Instance.UpdateActBtn(188, IsMTaskMatch);
        }

        internal void UpdateMTaskScore(uint score)
        {
            MTaskScore = score;
            DataUpdate(UPDATE_MTASK_SCORE);
        }

        public GuildRecomendMsg_31_23 GuildRecomendmsg;

		/// <summary>
		/// Stores the latest recommendation; ShowGuildRecomend stays true from then on, since this
		/// class never clears it.
		/// </summary>
		public void GuildRecomend(GuildRecomendMsg_31_23 GuildRecomend)
		 {
			GuildRecomendmsg = GuildRecomend;
		 }

		public bool ShowGuildRecomend
        {
            get
            {
                if (GuildRecomendmsg != null)
                { return true; }
                else
                { return false; }
            }
        }
    }
}
