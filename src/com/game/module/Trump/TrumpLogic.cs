/*
 * Turns server trump records (PTrump, PTrumpSetInfo, snapshots) into TrumpVo objects and works out
 * their attributes from config tables by level, quality, rebirth tier, evolution, equipment and
 * assist partners. It also answers the UI's yes/no questions (can own, summon, level up, break
 * through, evolve) that drive hint markers, and fills a few NGUI widgets. Attribute helpers sum
 * into Dictionary<PropertyConst,int> through DicAddValue, and the totals are then written back
 * with TrumpVo.setAttrByDict. State is read from shared singletons (MeVo, TrumpMode, GoodsMode,
 * BaseDataMgr) and from static lists cached here. InitConfig must run before SysTrumps is used.
 */
namespace Com.Game.Module.Trump
{
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.UICommon;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Buff;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// All members are static, so SysTrumps, AllNum and the cached exp-item list are shared by
    /// every caller for the life of the process.
    /// </summary>
    internal class TrumpLogic
    {
        public static byte TrumpSkillMaxLv = 100;
        /// <summary>
        /// Evolution cap checked by CanEvolve: a trump whose evolution is already 26 or more is
        /// never reported as evolvable.
        /// </summary>
        public static byte MaxEvlove = 26;
        public static byte MaxQuality = 15;
        public static byte MaxReborn = 20;
        /// <summary>
        /// Quality needed to open each normal skill, read 1-based by GetNormalSkillOpenCondition,
        /// so valid indexes are 1 to 3.
        /// </summary>
        public static byte[] NormalSkillOpenQuality = new byte[] { 2, 3, 3 };
        /// <summary>
        /// Compared against the player's level in TalentSkillIsOpen.
        /// </summary>
        public static uint TalentSkillOpenLv = 0;
        public const byte NormalSkillCount = 3;
        /// <summary>
        /// Upper bound applied by GetPetLearnSkillHoleCount.
        /// </summary>
        public const byte LearnSkillMax = 8;

        /// <summary>
        /// Increased once for each config row that InitConfig copies into SysTrumps.
        /// </summary>
        public static int AllNum { get; private set; }//计算数组
        /// <summary>
        /// Returns 0 for target qualities up to 5 and target minus 2 above that; for example a
        /// target of 8 needs 6.
        /// </summary>
        public static byte GetTopoNeedEvlove(byte targetQuality)
        {
            if (targetQuality <= 5)
            {
                return 0;
            }
            return (byte) (targetQuality - 2);
        }

        //突破所需的成长值
        public static byte GetTupoNeedEvo(byte targetQuality, ushort lvl)
        {
            // The requirement only applies below level 151; from 151 upward it is 0.
            if (lvl < 151)
            {
                if (targetQuality < 5)
                {
                    return 0;
                }
                // Integer division rounds down. Target 9 gives (9-3)/2 = 3, target 6 gives 1 and
                // target 5 gives 1, while anything under 5 returns 0 above.
                return (byte) ((targetQuality - 3) / 2);
            }

            return 0;
        }

        private static List<SysItemVo> _sysTrumpExpGoods;
        /// <summary>
        /// Built lazily on the first read by scanning every SysItemVo row and keeping those
        /// GoodsConst.isTrumpExpItem accepts. The list is cached from then on, so it is not rebuilt
        /// if the item table changes later.
        /// </summary>
        public static List<SysItemVo> SysTrumpExpGoods
        {
            get
            {
                if (_sysTrumpExpGoods == null)
                {
                    _sysTrumpExpGoods = new List<SysItemVo>();
                    Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysItemVo>();
                    foreach (SysItemVo item in dic.Values)
                    {
                        if (GoodsConst.isTrumpExpItem(item))
                        {
                            _sysTrumpExpGoods.Add(item);
                        }
                    }
                }
                return _sysTrumpExpGoods;
            }
        }

        /// <summary>
        /// Filled by InitConfig and null until then; GetSysTrumpVoBySoulId and checkTrumpCanSummon
        /// read it.
        /// </summary>
        public static List<SysTrumpVo> SysTrumps { get; private set; }

        /// <summary>
        /// Copies every SysTrumpVo config row into a fresh SysTrumps list, in the order the config
        /// dictionary enumerates them.
        /// </summary>
        public static void InitConfig()
        {
            SysTrumps = new List<SysTrumpVo>();
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysTrumpVo>();
            foreach (SysTrumpVo item in dic.Values)
            {
                SysTrumps.Add(item);
                AllNum ++;
            }
        }

        /// <summary>
        /// Loads another player's trump groups. Each entry goes into the group list picked by its
        /// 1-based set number, and only the first non-empty group is then registered and made
        /// current.
        /// </summary>
        public static void AddOtherTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            if (vo == null || pList == null)
                return;
            for (int i = 0; i < pList.Count; i++)
            {
                PCustomDataType.PTrumpSetInfo ptrumpSetInfo = pList[i];
                TrumpVo trumpVo = CreateTrumpVOByPTrumpSetInfo(ptrumpSetInfo);
                if (trumpVo != null)
                {
                    // Overrides the hp that CreateTrumpVOByPTrumpSetInfo copied from the record,
                    // so trumps shown for another player start at full health.
                    trumpVo.CurHp = trumpVo.Hp;
                    // set is 1-based, so set 1 fills groupTrumpList[0]; a set of 0 or one beyond
                    // the group count would index out of range.
                    vo.groupTrumpList[ptrumpSetInfo.set - 1].Add(trumpVo);
                }
            }
            //刷新字典
            for (int i = 0; i < vo.groupTrumpList.Count; i++)
            {
                List<TrumpVo> trumpList = vo.groupTrumpList[i];
                if (trumpList.Count > 0)
                {
                    foreach (TrumpVo item in trumpList)
                    {
                        vo.AddLingBaoVO(item);
                    }
                    vo.currTrumpGroup = i + 1;
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike AddOtherTrumpList, this registers every converted trump directly with the player
        /// and does not sort them into groups or touch currTrumpGroup.
        /// </summary>
        public static void AddPlayerVOTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            if (vo == null || pList == null)
                return;
            for (int i = 0; i < pList.Count; i++)
            {
                PCustomDataType.PTrumpSetInfo ptrumpSetInfo = pList[i];
                TrumpVo trumpVo = CreateTrumpVOByPTrumpSetInfo(ptrumpSetInfo);
                if (trumpVo != null)
                {
                    vo.AddLingBaoVO(trumpVo);
                }
            }
        }


        /// <summary>
        /// Builds the trump through GeneralActiveTrumpVo and then stamps its group and current hp
        /// from the record, overwriting any hp the builder set.
        /// </summary>
        public static TrumpVo CreateTrumpVOByPTrumpSetInfo(PCustomDataType.PTrumpSetInfo setInfo)
        {
            TrumpVo trumpVo = GeneralActiveTrumpVo(setInfo);
            trumpVo.group = setInfo.set;
            trumpVo.CurHp = setInfo.hp;
            return trumpVo;
        } 

        /// <summary>
        /// Linear scan over SysTrumps that returns the first row with a matching soul item id, or
        /// null when none matches; InitConfig must have run first.
        /// </summary>
        public static SysTrumpVo GetSysTrumpVoBySoulId(uint soulId)
        {
            foreach (SysTrumpVo sysVo in SysTrumps)
            {
                if (sysVo.soul_id == soulId)
                {
                    return sysVo;
                }
            }
            return null;
        }

        /// <summary>
        /// 将PTrumpSetInfo转成TrumpVo，只面向出战宝物(包括创建时给TrumpVo设置Hp)
        /// </summary>
        public static TrumpVo GeneralActiveTrumpVo(PCustomDataType.PTrumpSetInfo info)
        {
            // Copies the battle-relevant fields into a temporary PTrump so the list-based builder
            // can treat a set record like any other trump record.
            PCustomDataType.PTrump ptrump = new PCustomDataType.PTrump();
            ptrump.id = info.id;
            ptrump.trumpId = info.trumpId;
            ptrump.level = info.level;
            ptrump.name = info.name;
            ptrump.quality = info.quality;
            ptrump.skills = info.skills;
            ptrump.fightPoint = info.fightPoint;
            ptrump.evolution = info.evolution;
            TrumpVo trumpVo = new TrumpVo();
            // attr is placed on the new TrumpVo before the build, so it travels into the overload
            // below with the rest of the record.
            trumpVo.attr = info.attr;
            return GeneralActiveTrumpVo(ptrump, trumpVo, 0, true, false, 0);
        }

        /// <summary>
        /// 只面向出战宝物
        /// </summary>
        public static TrumpVo GeneralActiveTrumpVo(List<PCustomDataType.PTrump> trumpList, uint petHp = 0,bool isMine = true,bool isDead = false,uint mapId = 0)
        {
            // Passing null as the target makes the main builder create a new TrumpVo from the
            // first list entry.
            return GeneralActiveTrumpVo(null, trumpList, petHp, isMine, isDead, mapId);
        }

        /// <summary>
        /// 通过petpb创建TrumpVo(只面向出战宝物)
        /// </summary>
        /// <returns></returns>
        public static TrumpVo GeneralActiveTrumpVo(PCustomDataType.PTrump ptrump, TrumpVo vo, uint petHp = 0,bool isMine = true,bool isDead = false,uint mapId = 0)
        {
            return GeneralActiveTrumpVo(vo, new List<PCustomDataType.PTrump>() { ptrump });
        }

        /// <summary>
        /// 通过petpb创建TrumpVo(只面向出战宝物)
        /// </summary>
        /// <returns></returns>
        public static TrumpVo GeneralActiveTrumpVo(TrumpVo result, List<PCustomDataType.PTrump> trumpList, uint petHp = 0, bool isMine = true, bool isDead = false,uint mapId = 0)
        {
            // The map row is looked up by mapId, which defaults to 0, and drives both the revive
            // check and the hp rules below.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
            // A dead trump on a map whose pet_revive is 0 is not built at all, and callers receive
            // null.
            if(isDead && map.pet_revive == 0) return null;
            // The first list entry is the main trump: it either becomes a new TrumpVo or is
            // written into the TrumpVo the caller passed in.
            if (result == null)
            {
                result = CreateTrumpVo(trumpList[0]);
            }
            else
            {
                SetTrumpVo(trumpList[0], result);
            }
            //添加副类宝物属性
            List<uint> trumpIdList = new List<uint>();
            trumpIdList.Add(trumpList[0].trumpId);
            // Every entry after the first is a secondary trump. Its attributes are added onto the
            // main one, then resetHpMp is applied, and its talent skill is turned into special
            // effects on the main trump.
            for (int i = 1; i < trumpList.Count; i++)
            {
                TrumpVo trump = CreateTrumpVo(trumpList[i]);
                AddTrumpProperty(result, trump);
                trumpIdList.Add(trumpList[i].trumpId);
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                ParseSpecEffect(result, skill);
            }
            //对主类添加副类天赋技能加成属性
            for (int i = 1; i < trumpList.Count; i++)
            {
                SysTrumpVo sysvo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpList[i].trumpId);
                SysSkillBaseVo skillInfo = null;
                if (skillInfo != null && skillInfo.spcID == 11 && skillInfo.key != 0)
                {
                    AddTrumpPropertyByType(result, skillInfo.key, skillInfo.data_per, skillInfo.data_fixed);
                }
            }
            //深渊副本五行宝物血量不同
            if (map != null && map.type == 3 && map.subtype == 7 )
            {
                uint hp = Singleton<LingBaoGroupMode>.Instance.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, TrumpVo.long2int(result.Id));
                hp = Math.Min(hp, 10000);
                result.CurHp = (uint)(hp * 0.0001f * result.Hp);
            }
            else if (isDead)
            {
                result.CurHp = 0;
            }
            else if (petHp != 0)
            {
                result.CurHp = petHp;
            }
            // Called last so the saved base attributes already include every secondary trump's
            // additions.
            Singleton<BuffMode>.Instance.SaveTrumpBaseAttr(result);
            return result;
        }

        //tips宝物属性
        private static void ParseSpecEffect(TrumpVo trumpVo, SysSkillBaseVo skill)
        {
            if (skill == null)
            {
                return;
            }
            TrumpSpecialEffectVo effectVo = new TrumpSpecialEffectVo();
            switch (skill.spcID)
            {
                case 12:
                    effectVo.rate = skill.buff_condition;
                    int[] args12 = skill.buff_id;
                    if (args12.Length > 1)
                    {
                        effectVo.intArg1 = args12[0];
                        effectVo.intArg2 = args12[1];
                        effectVo.strArg = skill.name;
                    }
                    effectVo.intArg3 = skill.buff_target;
                    break;

                case 13:
                    int[] args13 = skill.spcArg;
                    if (args13.Length > 2)
                    {
                        effectVo.rate = args13[0];
                        effectVo.intArg1 = args13[1];
                        effectVo.intArg2 = args13[2];
                    }
                    break;

                case 14:
                    int[] args14 = skill.spcArg;
                    if (args14.Length > 1)
                    {
                        effectVo.rate = args14[0];
                        effectVo.intArg1 = args14[1];
                    }
                    break;

                case 15:
                    int[] args15 = skill.spcArg;
                    if (args15.Length > 4)
                    {
                        effectVo.intArg1 = args15[0];
                        effectVo.intArg2 = args15[1];
                        effectVo.intArg3 = args15[2];
                        effectVo.effects = new int[]
                        {
                            args15[3],
                            args15[4]
                        };
                    }
                    break;

                case 16:
                    effectVo.rate = skill.buff_condition;
                    int[] args16 = skill.buff_id;
                    if (args16.Length > 1)
                    {
                        effectVo.intArg1 = args16[0];
                        effectVo.intArg2 = args16[1];
                    }
                    args16 = skill.spcArg;
                    if (args16.Length > 0)
                    {
                        effectVo.intArg3 = args16[0];
                    }
                    break;

                case 17:
                    int[] args17 = skill.spcArg;
                    if (args17.Length > 3)
                    {
                        effectVo.intArg1 = args17[0];
                        effectVo.intArg2 = args17[1];
                        effectVo.intArg3 = args17[2];
                        effectVo.startEffect = args17[3];
                    }
                    break;

                case 18:
                    int[] args18 = skill.spcArg;
                    if (args18.Length > 2)
                    {
                        effectVo.intArg1 = args18[0];
                        effectVo.intArg2 = args18[1];
                        effectVo.intArg3 = args18[2];
                    }
                    break;

                case 30:
                    int[] args30 = skill.spcArg;
                    if (args30.Length > 2)
                    {
                        effectVo.intArg1 = args30[0];
                        effectVo.intArg2 = args30[1];
                        effectVo.intArg3 = args30[2];
                    }
                    break;

                case 31:
                    int[] args31 = skill.spcArg;
                    if (args31.Length > 2)
                    {
                        effectVo.intArg1 = args31[0];
                        effectVo.intArg2 = args31[1];
                        effectVo.intArg3 = args31[2];
                    }
                    break;
                case 19:
                    int[] args19 = skill.spcArg;
                    if (args19.Length > 3)
                    {
                        effectVo.rate = args19[0];
                        effectVo.intArg1 = args19[1];
                        effectVo.intArg2 = args19[2];
                        effectVo.intArg3 = args19[3];
                    }
                    break;

                case 20:
                    int[] args20 = skill.spcArg;
                    if (args20.Length > 1)
                    {
                        effectVo.intArg1 = args20[0];
                        effectVo.intArg2 = args20[1];
                    }
                    break;

                case 21:
                    int[] args21 = skill.spcArg;
                    if (args21.Length > 1)
                    {
                        effectVo.rate = args21[0];
                        effectVo.intArg1 = args21[1];
                    }
                    break;

                case 22:
                    int[] args22 = skill.spcArg;
                    if (args22.Length > 0)
                    {
                        effectVo.rate = args22[0];
                    }
                    break;

                case 23:
                    int[] args23 = skill.spcArg;
                    if (args23.Length > 1)
                    {
                        effectVo.intArg1 = args23[0];
                        effectVo.startEffect = args23[1];
                    }
                    break;

                case 24:
                    int[] args24 = skill.spcArg;
                    if (args24.Length > 0)
                    {
                        effectVo.intArg1 = args24[0];
                    }
                    break;

                case 26:
                    int[] args26 = skill.spcArg;
                    if (args26.Length > 0)
                    {
                        effectVo.intArg1 = args26[0];
                    }
                    break;

                case 27:
                    int[] args27 = skill.spcArg;
                    if (args27.Length > 1)
                    {
                        effectVo.intArg1 = args27[0];
                        effectVo.intArg2 = args27[1];
                    }
                    break;

                // This type carries no numeric arguments, only the skill id and the
                // rotationForMain flag.
                case 28:
                    effectVo.skillId = skill.id;
                    effectVo.rotationForMain = true;
                    break;

                case 25:
                    int[] args25 = skill.spcArg;
                    if (args25.Length > 1)
                    {
                        effectVo.rate = args25[0];
                        effectVo.intArg1 = args25[1];
                    }
                    break;

                case 29:
                    effectVo.intArg1 = skill.data_fixed;
                    break;
                // Type 32 writes straight onto the trump and returns without registering an
                // effect. The config value is divided by 10000 and truncated, so 25000 becomes 2
                // and anything under 10000 becomes 0.
                case 32:
                    int[] args32 = skill.spcArg;
                    if (args32.Length > 0)
                    {
                        trumpVo.addMasterMpRecover = (uint)(args32[0] / 10000.0f);
                    }
                    return;
                // Any spcID not listed leaves the trump untouched.
                default:
                    return;
            }
            // Reached only by the listed cases that break out of the switch; all of them register
            // their effect under the skill's spcID.
            SetSpecialEffect(trumpVo, effectVo, skill.spcID);
        }

        /// <summary>
        /// 天赋技能是否已经开放。需要等级超过指定等级。
        /// </summary>
        /// <returns></returns>
        public static bool TalentSkillIsOpen()
        {
            // Compares the current player's level against TalentSkillOpenLv, which is 0 as
            // declared.
            return MeVo.instance.Level >= TalentSkillOpenLv;
        }

        /// <summary>
        /// 可学习技能格子个数。根据宝物多个人境界计算
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static byte GetPetLearnSkillHoleCount(ushort title)
        {
            // Four base holes plus one for each point of title, capped at LearnSkillMax; title 2
            // gives 6 and title 5 gives min(8, 9) = 8.
            return (byte)Math.Min(LearnSkillMax, title + 4);
        }

        public static string GetPetTypeDesc(byte type)
        {
            // Only types 1 and 2 have a text; any other value gives an empty string.
            switch (type)
            {
                case 1:
                    return LanguageManager.GetWord("TrumpLogic_800");

                case 2:
                    return LanguageManager.GetWord("TrumpLogic_900");
            }
            return string.Empty;
        }

        public static string GetPetQualityDesc(byte title)
        {
            PetTitleConst petTitleEnum = (PetTitleConst)title;
            // Each known title is wrapped in NGUI colour markup ([rrggbb]text[-]); unknown titles
            // give an empty string.
            switch (petTitleEnum)
            {
                case PetTitleConst.PuTong:
                    return string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("TrumpLogic_1000"));

                case PetTitleConst.GaoJi:
                    return string.Format("[0ea4cf]{0}[-]", LanguageManager.GetWord("TrumpLogic_1100"));

                case PetTitleConst.XiYou:
                    return string.Format("[c400e1]{0}[-]", LanguageManager.GetWord("TrumpLogic_1200"));

                case PetTitleConst.ChuanShuo:
                    return string.Format("[f96900]{0}[-]", LanguageManager.GetWord("TrumpLogic_1300"));
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps one list per effect type and appends to it, so several secondary trumps with the
        /// same special type all keep their entries.
        /// </summary>
        private static void SetSpecialEffect(TrumpVo trumpVo, TrumpSpecialEffectVo specEff, int specType)
        {
            List<TrumpSpecialEffectVo> effectVos;
            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                effectVos = trumpVo.trumpSpecialEffects[specType];
            }
            else
            {
                effectVos = new List<TrumpSpecialEffectVo>();
            }
            effectVos.Add(specEff);
            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                trumpVo.trumpSpecialEffects[specType] = effectVos;
            }
            else
            {
                trumpVo.trumpSpecialEffects.Add(specType, effectVos);
            }
        }

        /// <summary>
        /// Thin forward to TrumpVo.AddAttrById, which receives the percent and fixed parts
        /// separately.
        /// </summary>
        public static void AddTrumpPropertyByType(TrumpVo vo, int type,int data_per,int data_fixed)
        {
            vo.AddAttrById(type, data_per, data_fixed);
        }

        /// <summary>
        /// Adds every attribute of the secondary trump onto the main one, then resets hp/mp so
        /// those pools follow the new totals.
        /// </summary>
        private static void AddTrumpProperty(TrumpVo result, TrumpVo item)
        {
            result.setAttrByAdd(item);
            result.resetHpMp();
        }

        /// <summary>
        /// 只面向出战宝物
        /// </summary>
        public static TrumpVo CreateTrumpVo(PCustomDataType.PTrump trump)
        {
            TrumpVo vo = new TrumpVo();
            SetTrumpVo(trump, vo);
            return vo;
        }

        /// <summary>
        /// Same as the overload above, but records the given roleId as owner instead of the current
        /// player.
        /// </summary>
        public static TrumpVo CreateTrumpVo(PCustomDataType.PTrump trump, ulong roleId)
        {
            TrumpVo vo = new TrumpVo();
            SetTrumpVo(trump, vo,roleId);
            return vo;
        }

        /// <summary>
        /// Builds a trump that exists only on the client from a config id, for example to preview a
        /// level without a server record.
        /// </summary>
        public static TrumpVo CreateTrumpVo(uint trumpId, ushort level = 1, byte evlove = 0, ushort quality = 0)
        {
            return CreateTrumpVo(CreatePTrump(trumpId, level, evlove, quality));
        }

        public static TrumpVo CreateTrumpVo(PCustomDataType.PTrumpSnapshot pTrumpShot)
        {
            PCustomDataType.PTrump ptrump = CreatePTrump(pTrumpShot);
            return CreateTrumpVo(ptrump);
        }

        /// <summary>
        /// 构造临时pb，用于经验丸等计算
        /// </summary>
        public static PCustomDataType.PTrump CreatePTrump(uint trumpId, ushort level = 1, byte evlove = 0, ushort quality = 0)
        {
            PCustomDataType.PTrump result = new PCustomDataType.PTrump();
            SysTrumpVo sysdata = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            result.name = sysdata.name;
            result.trumpId = trumpId;
            result.level = level;
            result.evolution = evlove;
            result.quality = quality;
            int[] normalSkillArr = StringUtils.GetStringToInt(sysdata.normal_skill);

            return result;
        }

        /// <summary>
        /// Keeps the snapshot's fight point, which the id-based builder does not set.
        /// </summary>
        public static PCustomDataType.PTrump CreatePTrump(PCustomDataType.PTrumpSnapshot pTrumpShot)
        {
            PCustomDataType.PTrump result = CreatePTrump(pTrumpShot.trumpId, pTrumpShot.level, pTrumpShot.evolution, pTrumpShot.quality);
            result.fightPoint = pTrumpShot.fightPoint;
            return result;
        }

        /// <summary>
        /// 将PTrump转成TrumpVo
        /// </summary>
        public static void SetTrumpVo(PCustomDataType.PTrump ptrump, TrumpVo vo, ulong roleId = 0)
        {
            if (roleId == 0)
            {
                vo.PlayerRoleId = MeVo.instance.Id;
            }
            else
            {
                vo.PlayerRoleId = roleId;
            }

            vo.Id = ptrump.id;
            vo.pTrump = ptrump;
            vo.Level = ptrump.level;
            vo.Name = ptrump.name;
            vo.assist = ptrump.assist;
            // A record without a name falls back to the config name for its trumpId.
            if (string.IsNullOrEmpty(vo.Name))
            {
                SysTrumpVo sysvo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
                vo.Name = sysvo.name;
            }
        }
        //创建技能
        public static List<TrumpNormalSkillVo> CreateTrumpNormalSkillList(PCustomDataType.PTrump ptrump)
        {
            SysTrumpVo sysdata = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
            int[] normalSkillArr = StringUtils.GetStringToInt(sysdata.normal_skill);
            List<TrumpNormalSkillVo> ret = new List<TrumpNormalSkillVo>();
            for (int i = 0; i < normalSkillArr.Length; i++)
            {
                TrumpNormalSkillVo normalSkill = new TrumpNormalSkillVo();
                if (ptrump.skills.Contains((uint)normalSkillArr[i]))
                {
                    normalSkill.id = (uint)normalSkillArr[i];
                    normalSkill.isOpen = true;
                }
                else
                {
                    normalSkill.id = (uint)normalSkillArr[i];
                    normalSkill.isOpen = false;
                }
                ret.Add(normalSkill);
            }
            return ret;
        }

        /// <summary>
        /// Rebirth skills exist only when the config has a reborn_cost above 0. Both entries are
        /// read from reborn_skill[0] and [1], so that array needs at least two ids, and both start
        /// closed.
        /// </summary>
        public static List<TrumpNormalSkillVo> CreateTrumpTransSkillList(PCustomDataType.PTrump ptrump)
        {
            List<TrumpNormalSkillVo> list = new List<TrumpNormalSkillVo>();
            SysTrumpVo sysdata = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
            if (sysdata.reborn_cost > 0)
            {
                TrumpNormalSkillVo skill = new TrumpNormalSkillVo();
                skill.id = sysdata.reborn_skill[0];
                skill.isOpen = false;
                list.Add(skill);
                skill = new TrumpNormalSkillVo();
                skill.id = sysdata.reborn_skill[1];
                skill.isOpen = false;
                list.Add(skill);
            }
            return list;
        }

        /// <summary>
        /// Accumulates into the dictionary: a missing key is added with the value, and an existing
        /// one has the value added on top.
        /// </summary>
        private static void DicAddValue(Dictionary<PropertyConst, int> dic, PropertyConst key, int value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key] = dic[key] + value;
            }
            else
            {
                dic.Add(key, value);
            }
        }

        /// <summary>
        /// 获取宝物属性(包括辅助)
        /// </summary>
        public static Dictionary<PropertyConst, int> CalcTrumpAllPropertyWithAssist(TrumpVo vo)
        {
            Dictionary<PropertyConst, int> total = new Dictionary<PropertyConst, int>();
            //宝物来源基础属性
            Dictionary<PropertyConst, int> strBase = getTrumpBasePropertyDic(vo);
            List<Dictionary<PropertyConst, int>> list = new List<Dictionary<PropertyConst, int>>();
            // Mathf.Max over a one-element array is just strBase.Count, so this walks each base
            // entry once.
            for (int i = 0; i < Mathf.Max(new int[] { strBase.Count }); i++)
            {
                if (i < strBase.Count)
                {
                    KeyValuePair<PropertyConst, int> keyValuePair = strBase.ElementAt(i);
                    DicAddValue(total, keyValuePair.Key, keyValuePair.Value);
                }
            }

            if (vo.assist != null && vo.assist.Count > 0)
            {
                for (int k = 0; k < vo.assist.Count; k++)
                {
                    TrumpVo item = Singleton<TrumpMode>.Instance.GetTrumpById(vo.assist[k]);
                    if (item == null)
                    {
                        continue;
                    }
                    Dictionary<PropertyConst, int> assistBase = getTrumpBasePropertyDic(item);
                    for (int l = 0; l < Mathf.Max(new int[] { assistBase.Count }); l++)
                    {
                        if (l < assistBase.Count)
                        {
                            KeyValuePair<PropertyConst, int> keyValuePair = assistBase.ElementAt(l);
                            DicAddValue(total, keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                }
            }

            // Despite its name, this variable holds extra hp: the second comma-separated value of
            // the current map's add_hp field, which must exist and parse as an unsigned number
            // whenever the map row is found.
            uint mapId = 0;
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            if (map != null)
            {
                mapId = uint.Parse(StringUtils.GetValueListFromString(map.add_hp, ',')[1]);
            }
            // setAttrByDict runs before the map hp is added, so the extra hp is not part of the
            // returned dictionary, only of vo.Hp.
            vo.setAttrByDict(total);
            vo.Hp += mapId;
            //基础属性计算结束

            return total;
        }

        //去掉灵符等级对宠物属性的影响
        public static Dictionary<PropertyConst, int> calcTrumpAllProperty(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> total = new Dictionary<PropertyConst, int>();
            Dictionary<PropertyConst, int> dictionary2 = new Dictionary<PropertyConst, int>();
            Dictionary<PropertyConst, int> strBase = getTrumpBasePropertyDic(trump);
            Dictionary<PropertyConst, int> equipDic = getTrumpEquipPropertyDic(trump);

            // Both dictionaries are walked together by position up to the longer count; since
            // every value is summed by key, the result is the same as adding each dictionary on
            // its own.
            for (int i = 0; i < Mathf.Max(strBase.Count, equipDic.Count); i++)
            {
                if (i < strBase.Count)
                {
                    KeyValuePair<PropertyConst, int> keyValuePair = strBase.ElementAt(i);
                    DicAddValue(total, keyValuePair.Key, keyValuePair.Value);
                }
                if (i < equipDic.Count)
                {
                    KeyValuePair<PropertyConst, int> keyValuePair = equipDic.ElementAt(i);
                    DicAddValue(total, keyValuePair.Key, keyValuePair.Value);
                }
            }
            uint mapId = 0;
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            if (map != null)
            {
                mapId = uint.Parse(StringUtils.GetValueListFromString(map.add_hp, ',')[1]);
            }
            trump.setAttrByDict(total);
            trump.Hp += mapId;
            return total;
        }
        /// <summary>
        /// 获取当前宝物基础属性字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> getTrumpBasePropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            PCustomDataType.PTrump ptrump = trump.pTrump;
            SysTrumpVo sysTrump = trump.SysTrump;
            SysTrumpRebirthVo sysTrumpRebirth = trump.SysTrumpReborn;
            int Level = ptrump.level;//当前宝物等级由外面调用决定
            // Each stat string is read as base then per-level growth, so [100, 20] at level 5
            // gives 100 + 20 * 4 = 180.
            int[] arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hp);
            propertyDic.Add(PropertyConst.hp, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            // Type 1 trumps get physical hurt and attack ranges; every other type gets the magic
            // versions instead.
            if (sysTrump.type == 1)
            {
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_p);
                propertyDic.Add(PropertyConst.hurt_p, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.att_p_min);
                propertyDic.Add(PropertyConst.att_p_min, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.att_p_max);
                propertyDic.Add(PropertyConst.att_p_max, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            }
            else
            {
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_m);
                propertyDic.Add(PropertyConst.hurt_m, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.att_m_min);
                propertyDic.Add(PropertyConst.att_m_min, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
                arrayStringToInt = StringUtils.GetStringToInt(sysTrump.att_m_max);
                propertyDic.Add(PropertyConst.att_m_max, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            }
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.def_p);
            propertyDic.Add(PropertyConst.def_p, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.def_m);
            propertyDic.Add(PropertyConst.def_m, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_fire_wall);
            propertyDic.Add(PropertyConst.hurt_fire_wall, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_thunder);
            propertyDic.Add(PropertyConst.hurt_thunder, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_ice_frost);
            propertyDic.Add(PropertyConst.hurt_ice_frost, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.def_fire_wall);
            propertyDic.Add(PropertyConst.def_fire_wall, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.def_thunder);
            propertyDic.Add(PropertyConst.def_thunder, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.def_ice_frost);
            propertyDic.Add(PropertyConst.def_ice_frost, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.hurt_final);
            propertyDic.Add(PropertyConst.hurt_final, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.ratio_fire_wall);
            propertyDic.Add(PropertyConst.ratio_fire_wall, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.ratio_ice_frost);
            propertyDic.Add(PropertyConst.ratio_ice_frost, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            arrayStringToInt = StringUtils.GetStringToInt(sysTrump.ratio_thunder);
            propertyDic.Add(PropertyConst.ratio_thunder, arrayStringToInt[0] + arrayStringToInt[1] * (Level - 1));
            //数值修正  进阶等级设置
            int row = 0;
            //进阶属性选择
            uint[][][] imgArray = sysTrump.advance;
            int tiers = 0;
            // A tier is each full 150 levels past the first band, with exact multiples of 150
            // counted in the lower band. Level 150 gives 0, 151 to 300 give 1 and 301 gives 2.
            if (ptrump.level >= 151)
            {
                if (ptrump.level % 150 == 0)
                {
                    tiers = ptrump.level / 150 - 1;
                }
                else
                {
                    tiers = ptrump.level / 150;
                }
            }
            if (tiers < 1)
            {
                // Below the first tier, the advance rows up to the record's quality are added,
                // bounded by the table length; quality 3 adds rows 0 to 2.
                for (row = 0; row < Math.Min(imgArray.Length, ptrump.quality); row++)
                {
                    foreach (uint[] attr in imgArray[row])
                    {
                        DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                    }
                }
            }
            else
            {
                ushort nowQuality = Singleton<TrumpMode>.Instance.GetNowQuality(ptrump);
                // Each completed tier adds the first 14 advance rows once more, then the rows up
                // to the current quality from TrumpMode.GetNowQuality are added on top.
                for (int index = 0; index < tiers; index++)
                {
                    for (int i = 0; i < Math.Min(imgArray.Length, 14); i++)
                    {
                        foreach (uint[] attr in imgArray[i])
                        {
                            DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                        }
                    }
                }
                for (int i = 0; i < Math.Min(imgArray.Length, nowQuality); i++)
                {
                    foreach (uint[] attr in imgArray[i])
                    {
                        DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                    }
                }
            }

            uint[][][] rebirthAttr = sysTrump.rebirth_attr;
            // Uses the same tier count as above: level 301 gives 2 rebirth rows and level 300
            // gives 1. Only entries whose third value is 1 are added.
            if (ptrump.level % 150 > 0 && ptrump.level >= 151)
            {
                int rebirthTiers = ptrump.level / 150;
                for (int index = 0; index < Math.Min(rebirthAttr.Length, rebirthTiers); index++)
                {
                    foreach (uint[] attr in rebirthAttr[index])
                    {
                        if (attr[2] == 1)
                        {
                            DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                        }
                    }
                }
            }
            else if (ptrump.level % 150 == 0 && ptrump.level >= 151)
            {
                int rebirthTiers = ptrump.level / 150 - 1;
                for (int index = 0; index < Math.Min(rebirthAttr.Length, rebirthTiers); index++)
                {
                    foreach (uint[] attr in rebirthAttr[index])
                    {
                        if (attr[2] == 1)
                        {
                            DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                        }
                    }
                }
            }


            //进阶属性选择
            imgArray = sysTrump.evolve;
            // Evolve rows are added up to the evolution count, again only for entries flagged 1 in
            // the third position.
            for (row = 0; row < Math.Min(imgArray.Length, trump.pTrump.evolution); row++)
            {
                foreach (uint[] attr in imgArray[row])
                {
                    if (attr[2] == 1)
                    {
                        DicAddValue(propertyDic, (PropertyConst)attr[0], (int)attr[1]);
                    }
                }
            }
            return propertyDic;
        }

        /// <summary>
        /// 战意组合加成计算
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetTrumpSetPropertyDic(PCustomDataType.PTrumpSet set)
        {
            Dictionary<PropertyConst, int> total = new Dictionary<PropertyConst, int>();
            TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(set.mainId);
            Dictionary<PropertyConst, int> partDic = calcTrumpAllProperty(vo);
            Dictionary<PropertyConst, int> percentAttrDic = new Dictionary<PropertyConst, int>();
            List<Dictionary<PropertyConst, int>> list = new List<Dictionary<PropertyConst, int>>();
            list.Add(partDic);
            int maxCount = partDic.Count;
            int[] values = new int[set.assistList.Count];
            int i = 0;
            foreach (PCustomDataType.PKeyValue assist in set.assistList)
            {
                vo = Singleton<TrumpMode>.Instance.GetTrumpById(assist.val);
                // The assist trumps' evolution levels are what GetTrumpAssistVoByCondition matches
                // the combination row against.
                values[i] = vo.pTrump.evolution;
                i++;
                partDic = calcTrumpAllProperty(vo);
                list.Add(partDic);
                if (partDic.Count > maxCount)
                {
                    maxCount = partDic.Count;
                }
            }
            SysTrumpAssistVo trumpAssistVoByCondition = Singleton<TrumpMode>.Instance.GetTrumpAssistVoByCondition(values);
            if (trumpAssistVoByCondition != null)
            {
                // Fixed assist values join the sum. Percent values go to percentAttrDic and are
                // applied after the totals.
                partDic = GetTrumpAssistPropertyDic(trumpAssistVoByCondition, ref percentAttrDic);
                list.Add(partDic);
                if (partDic.Count > maxCount)
                {
                    maxCount = partDic.Count;
                }
            }
            // Walks all the dictionaries by position up to the largest count; every entry is still
            // summed by key exactly once.
            for (i = 0; i < maxCount; i++)
            {
                foreach (Dictionary<PropertyConst, int> part in list)
                {
                    if (i < part.Count)
                    {
                        KeyValuePair<PropertyConst, int> keyValuePair = part.ElementAt(i);
                        DicAddValue(total, keyValuePair.Key, keyValuePair.Value);
                    }
                }
            }
            //再计算百分比数值
            foreach (PropertyConst key in percentAttrDic.Keys)
            {
                if (total.ContainsKey(key))
                {
                    // Percent values are in ten-thousandths, so 1500 turns a total of 2000 into
                    // 2000 * 1.15 = 2300. Percent keys with no total are ignored.
                    total[key] = (int)(total[key] * (1f + percentAttrDic[key] / 10000f));
                }
            }
            return total;
        }

        /// <summary>
        /// Each pet_attr row is read as [attribute, add type, value]. Fixed values go into the
        /// returned dictionary, percent values go into percentAttrDic, and other add types are
        /// dropped.
        /// </summary>
        private static Dictionary<PropertyConst, int> GetTrumpAssistPropertyDic(SysTrumpAssistVo vo, ref Dictionary<PropertyConst, int> percentAttrDic)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            uint[][] imgArray = vo.pet_attr;
            for (int i = 0; i < imgArray.Length; i++)
            {
                uint[] assistAttr = imgArray[i];
                PropertyConst target = (PropertyConst)((int)assistAttr[0]);
                switch ((AttrAddType)((int)assistAttr[1]))
                {
                    case  AttrAddType.Fixed:
                        DicAddValue(propertyDic, target, (int)assistAttr[2]);
                        break;
                    case  AttrAddType.Percent:
                        DicAddValue(percentAttrDic, target, (int)assistAttr[2]);
                        break;
                }
            }
            return propertyDic;
        }

        //前端去掉生命属性
        public static Dictionary<PropertyConst, int> getTrumpMarkPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            PCustomDataType.PTrump pTrump = trump.pTrump;
            return propertyDic;
        }
        /// <summary>
        /// 宝物技能加成
        /// </summary>
        public static Dictionary<PropertyConst, int> getTrumpSkillPropertyDic(TrumpVo trump, out Dictionary<PropertyConst, int> percentAttrDic)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            percentAttrDic = new Dictionary<PropertyConst, int>();
            PCustomDataType.PTrump ptrump = trump.pTrump;
            SysTrumpVo sysTrump = trump.SysTrump;

            // Checking the count first keeps the [1] index in range when the trump has fewer than
            // two rebirth skills.
            if (trump.transkillList.Count >= 2 && trump.transkillList[1].isOpen)
            {
                TrumpNormalSkillVo transskill = trump.transkillList[1];
                PropertyConst skilltype = (PropertyConst)transskill.skillInfo.key;
                if (transskill.skillInfo.data_per > 0)
                {
                    int val = transskill.skillInfo.data_per;
                    DicAddValue(percentAttrDic, skilltype, val);
                }
                else
                {
                    int val = transskill.skillInfo.data_fixed;
                    DicAddValue(propertyDic, skilltype, val);
                }
            }
            return propertyDic;
        }
        /// <summary>
        /// 获取当前宝物装备增加的属性  -- 人物装备  百分比属性
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> getTrumpEquipPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            int minLevel = int.MaxValue;
            PCustomDataType.PTrump ptrump = trump.pTrump;

            foreach (uint id in ptrump.equips)
            {
                SysItemVo equip = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                if (minLevel > equip.lvl)
                {
                    minLevel = equip.lvl;
                }
                // Each equipment attr string is read as [attribute id, value], so it needs at
                // least two numbers.
                int[] equipAttr = StringUtils.GetStringToInt(equip.attr);
                DicAddValue(propertyDic, (PropertyConst)equipAttr[0], equipAttr[1]);
            }

            //等级同步  同步 检查
            if (ptrump.equips.Count < 4)//这里由于穿戴装备是并行操作  有延迟差
            {
                minLevel = 0;
            }

            var fieldSysVos = BaseDataMgr.instance.GetDataListByType<SysPetEquipTargetVo>();
            foreach (var fieldSysVo in fieldSysVos)
            {
                if (fieldSysVo.id <= minLevel)
                {
                    DicAddValue(propertyDic, (PropertyConst) fieldSysVo.att[0], (int) fieldSysVo.att[1]);
                }
            }
            return propertyDic;
        }
        private static Dictionary<PropertyConst, int> getTrumpGuardSpritePropertyDic(TrumpVo trump, ref Dictionary<PropertyConst, int> percentAttrDic)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            Debug.Log("==========即将废弃的代码");
            return propertyDic;
        }
        /// <summary>
        /// Looks up the fetter row by the trump's config id and, for each linked trump, picks the
        /// reached step and adds that step's [attribute, mode, value]. Mode 1 goes to
        /// percentAttrDic, modes 0 and 2 go to the fixed dictionary, and other modes are ignored.
        /// </summary>
        private static Dictionary<PropertyConst, int> getTrumpFetterPropertyDic(TrumpVo trump, ref Dictionary<PropertyConst, int> percentAttrDic)
        {
            Dictionary<PropertyConst, int> propertyDic = new Dictionary<PropertyConst, int>();
            PCustomDataType.PTrump ptrump = trump.pTrump;
            SysTrumpVo sysTrump = trump.SysTrump;
            SysTrumpFetter sysTrumpFetter = BaseDataMgr.instance.GetDataById<SysTrumpFetter>(sysTrump.id);
            if (sysTrumpFetter != null)
            {
                for (int i = 0; i < sysTrumpFetter.fetter_trump.Length; i++)
                {
                    uint fetterTrumpId = sysTrumpFetter.fetter_trump[i];
                    uint fetterEvolution = 0U;

                    uint[] evolution = sysTrumpFetter.evolution[i];
                    int step = -1;
                    for (int j = 0; j < evolution.Length; j++)
                    {
                        // Takes the last step whose evolution threshold is not above fetterEvolution. -1
                        // means no step is reached and nothing is added.
                        if (evolution[j] > fetterEvolution)
                        {
                            break;
                        }
                        step = j;
                    }
                    if (step != -1)
                    {
                        uint[] fetterAdd = sysTrumpFetter.fetter_add[i][step];
                        PropertyConst target = (PropertyConst)fetterAdd[0];
                        int val = (int)fetterAdd[2];
                        switch (fetterAdd[1])
                        {
                            case 0u:
                                DicAddValue(propertyDic, target, val);
                                break;
                            case 1u:
                                DicAddValue(percentAttrDic, target, val);
                                break;
                            case 2u:
                                DicAddValue(propertyDic, target, val);
                                break;
                        }
                    }
                }
            }
            return propertyDic;
        }
        /// <summary>
        /// Owned means TrumpMode holds a trump with this config id.
        /// </summary>
        public static bool IsOwn(SysTrumpVo trump)
        {
            return !(Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) == null);
        }
        /// <summary>
        /// A trump can be owned when the player does not have it yet and the bag holds at least the
        /// first compound_soul count of its soul item.
        /// </summary>
        public static bool CanOwn(SysTrumpVo trump)
        {
            if (IsOwn(trump))
            {
                return false;
            }
            int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)trump.soul_id, -1);
            int needCount = GetNeedStone(trump, 0, false);
            return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) == null && !(haveCount < needCount);
        }

        //检查是否已开放，可用于红点处理
        public static bool CanOwn2(SysTrumpVo trump)
        {
            if (!CanOwn(trump))
            {
                return false;
            }
            return trump.call_lvl <= MeVo.instance.Level;
        }

        /// <summary>
        /// Below the evolution cap, compares the soul items in the bag with the count for the next
        /// evolution step; when the table has no further step, GetNeedStone returns 0 and this
        /// reports true.
        /// </summary>
        public static bool CanEvolve(PCustomDataType.PTrump trump)
        {
            if (trump.evolution < MaxEvlove)
            {
                SysTrumpVo sysvo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
                int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysvo.soul_id, -1);
                // trumpId is a uint, so the boxed value matches the uint branch of GetNeedStone.
                int needCount = GetNeedStone(trump.trumpId, trump.evolution, true);
                return haveCount >= needCount;
            }
            return false;
        }

        public static bool CanLevelUp(PCustomDataType.PTrump trump)
        {
            // A level waiting for a breakthrough cannot be levelled, whatever gold the player has.
            if (JudgeCurNeedToPo(trump.level, trump.quality))
            {
                return false;
            }
            //不满150级情况
            if (trump.level <= 150)
            {
                // Needs a growth row for the next level, a player level above the trump's and
                // enough gold for the current row.
                return BaseDataMgr.instance.GetDataById<SysTrumpGropUp>((uint)trump.level + 1) != null
                    && MeVo.instance.Level > trump.level && MeVo.instance.gold >= BaseDataMgr.instance.GetDataById<SysTrumpGropUp>((uint)trump.level).golds;
            }
            else//超过150级情况
            {
                // Above 150 the growth table is reused per band, so level 160 reads row 10 for
                // gold and needs row 11 to exist. The player level is still compared with the full
                // trump level.
                uint petLvl = (uint)(trump.level % 150);
                return BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(petLvl + 1) != null
                    && MeVo.instance.Level > trump.level && MeVo.instance.gold >= BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(petLvl).golds;
            }
        }


        //前端去掉
        public static bool CanGropUp(PCustomDataType.PTrump trump)
        {
            // Always reports false, so it never raises a hint.
            return false;
        }

        /// <summary>
        /// When a breakthrough is due, requires the evolution needed for quality + 1 and every item
        /// count in advance_needs at the current quality. Otherwise it applies the level-up test
        /// with a player-level allowance of 50.
        /// </summary>
        public static bool CanUpgradeOrTopo(PCustomDataType.PTrump trump)
        {
            if (JudgeCurNeedToPo(trump.level, trump.quality))
            {
                if (trump.evolution < GetTupoNeedEvo((byte)(trump.quality + 1), trump.level))
                {
                    return false;
                }
                ushort nowQual = Singleton<TrumpMode>.Instance.GetNowQuality2(trump);
                // advance_needs is indexed by the quality from GetNowQuality2, and each row is
                // [item id, count]. Any item short of its count makes the whole check fail.
                uint[][] needArr = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId).advance_needs[nowQual];
                for (int j = 0; j < needArr.Length; j++)
                {
                    int needTypeCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((needArr[j][0]), -1);
                    if (needTypeCount < needArr[j][1])
                    {
                        return false;
                    }
                }
                return true;
            }
            else//不满150级情况
            {
                if (trump.level <= 150)
                {
                    return MeVo.instance.gold >= BaseDataMgr.instance.GetDataById<SysTrumpGropUp>((uint)trump.level).golds
                        && (MeVo.instance.Level + 50) > trump.level //策划的bug
                        && BaseDataMgr.instance.GetDataById<SysTrumpGropUp>((uint)trump.level + 1) != null;
                }
                else//超过150级情况
                {
                    uint petLvl = (uint)(trump.level % 150);
                    return MeVo.instance.gold >= BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(petLvl).golds
                        && (MeVo.instance.Level + 50) > trump.level //策划的bug
                        && BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(petLvl + 1) != null;
                }
            }
        }

        /// <summary>
        /// When no breakthrough is pending, level-up hints are given only while the player is level
        /// 20 or lower; a pending breakthrough is always checked in full.
        /// </summary>
        public static bool CanUpgradeOrTopoTips(PCustomDataType.PTrump trump)
        {
            if (!JudgeCurNeedToPo(trump.level, trump.quality))
            {
                if (MeVo.instance.Level > 20)
                {
                    return false;
                }
            }
            return CanUpgradeOrTopo(trump);
        }
        /// <summary>
        /// 宝物名字，神兽显示 转生+进阶 角标  角标颜色由类型决定  宝物颜色由境界决定
        /// </summary>
        /// <param name="trumpID"></param>
        /// <returns></returns>
        public static string GetPetName(uint trumpID)
        {
            SysTrumpVo sys = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpID);
            TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpID);
            int topolevel;
            if (vo != null)
            {
                topolevel = vo.pTrump.quality;
            }
            else
            {
                topolevel = 0;
            }
            string petName = GetPetName(topolevel, sys.name, sys.title);
            return petName;
        }

        /// <summary>
        /// 拿到宝物的名字（品质+颜色类型）
        /// </summary>
        /// <param name="quality"></param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string GetPetName(int quality, string name, int color)
        {
            // A quality of 3 on "Name" gives "Name+3"; 0 or below leaves the name unchanged.
            if (quality > 0)
            {
                name = name + "+" + quality;
            }
            string coloredName = ColorUtils.GetEquipColor(color, name);
            return coloredName;
        }

        /// <summary>
        /// index is 1-based: index 1 reads quality 2 and shows 20 followed by the unit word inside
        /// the template text.
        /// </summary>
        public static string GetNormalSkillOpenCondition(int index)
        {
            string word = LanguageManager.GetWord("TrumpLogic_1400");
            byte openQuality = NormalSkillOpenQuality[index - 1];
            return string.Format(word, (openQuality * 10) + LanguageManager.GetWord("TrumpLogic_1500"));
        }

        /// <summary>
        /// 获取宝物右下角的框的颜色
        /// </summary>
        /// <param name="quality"></param>
        /// <returns></returns>
        public static string GetTrumpColorBorder(int quality)
        {
            if (quality >= 6)
            {
                return "frame_item_Y";
            }
            if (quality >= 5)
            {
                return "frame_item_O";
            }
            if (quality >= 4)
            {
                return "frame_item_P";
            }
            if (quality >= 3)
            {
                return "frame_item_B";
            }
            if (quality >= 2)
            {
                return "frame_item_G";
            }
            return "frame_item_G";
        }

        /// <summary>
        /// A null skill clears both sprites and shows the lock only when isLock is set. A real
        /// skill hides the lock and loads its icon from the SkillIcon atlas with a frame coloured
        /// by the skill's colour.
        /// </summary>
        public static void setSkillItem(SysSkillBaseVo skill, GameObject go, bool isGray = false, bool isLock = false)
        {
            var icon = NGUITools.FindInChild<UISprite>(go, "icon");
            UISprite ItemSprite = NGUITools.FindInChild<UISprite>(go, "pzk");

            UISprite Lock = NGUITools.FindInChild<UISprite>(go, "lock");
            if (skill == null)
            {
                ItemSprite.spriteName = null;
                icon.spriteName = null;
                if (Lock != null)
                {
                    NGUITools.SetActive(Lock, isLock);
                }
                return;
            }
            if (Lock != null)
            {
                NGUITools.SetActive(Lock, false);
            }
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            icon.spriteName = skill.icon.ToString();
            ItemSprite.spriteName = UIUtils.getItemFrameNameByColor(skill.color);
        }

        /// <summary>
        /// 是否需要提升境界
        /// </summary>
        /// <param name="petLv"></param>
        /// <param name="petQuality"></param>
        /// <returns></returns>
        public static bool JudgeCurNeedToPo(ushort petLv, ushort petQuality)
        {
            return petLv > 0 && (petLv % 10 == 0) && petQuality < (petLv / 10);
        }

        /// <summary>
        /// Rebirth is offered at every non-zero multiple of 150, such as 150 and 300.
        /// </summary>
        public static bool TrumpCanReborn(ushort lvl)
        {
            return lvl > 0 && (lvl % 150 == 0);
        }

        #region 灵宝装备
        /// <summary>
        /// 给宝物装备9个装备，滑动穿戴 1 2 3分别表示佩戴 替换 合成并佩戴
        /// </summary>
        /// <param name="pet"></param>
        /// <param name="num">哪个位置上的装备</param>
        /// <returns></returns>
        public static int CheckEquip(PCustomDataType.PTrump pet, int num)
        {
            int needequip = GetNeedEquip(pet, num);

            if (Singleton<TrumpMode>.Instance.GetPetEquipByPos(pet, (uint)num) == needequip) //该位置已经穿上对应的装备
            {
                return needequip;
            }
            var sys = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)needequip);//对应的装备
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)needequip, -1);
            int needlevel = sys.lvl;
            if (count > 0)//直接替换
            {
                if (needlevel > pet.level)
                {
                    return 2;
                }
                return 1;
            }
            if (CanCombine((uint)sys.id) > 0)
            {
                if (needlevel > pet.level)
                {
                    return 4;
                }
                return 3;
            }
            return 0; //没有的话就去合成一个
        }

        /// <summary>
        /// 获取当前的目标装备
        /// </summary>
        /// <returns></returns>
        public static int GetNeedEquip(PCustomDataType.PTrump trump, int num)
        {
            return 0;
        }

        public static int[] GetPetNeedEquips(uint type, uint grade)
        {
            return null;
        }
        /// <summary>
        /// 装备的合成数量
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public static int CanCombine(uint equipId, bool exist = false, int neednum = 0)
        {
            SysItemVo sys = BaseDataMgr.instance.getGoodsVo(equipId);
            if (exist)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(equipId, -1);
                int cancom = CanCombine(equipId);
                // neednum must be non-zero here; the formula pairs supply it as the second number
                // of each pair.
                return (count + cancom) / neednum; //包括可以合成的数量
            }
            if (sys.formula != "[]")
            {
                int[] needstr = StringUtils.GetArrayStringToInt(sys.formula);
                int index = -1;
                // Formula numbers come in [item id, count] pairs, so the array length must be
                // even. For ingredients A needing 2 with 5 owned and B needing 3 with 3 owned, the
                // counts are 2 and 1, and 1 is returned.
                for (int rx = 0; rx < needstr.Count(); rx += 2)
                {
                    int ex = CanCombine((uint)needstr[rx], true, needstr[rx + 1]);
                    if (ex < index || index == -1) //找到级别最低的那个
                    {
                        index = ex;
                    }
                }
                return index;
            }
            return 0;
        }

        /// <summary>
        /// 获取当前的碎片
        /// </summary>
        /// <returns></returns>
        public static int GetNeedStone(object trump, uint curEvlove = 0, bool evolve = false)
        {
            SysTrumpVo sys = null;
            if (trump is SysTrumpVo)
            {
                sys = trump as SysTrumpVo;
            }
            else if (trump is uint)
            {
                sys = BaseDataMgr.instance.GetSysTrump((uint)trump);
            }
            int[] stone = sys.compound_soul;
            if (evolve)
            {
                // With compound_soul [10, 20, 30], evolution 0 needs 20, evolution 1 needs 30, and
                // evolution 2 returns 0 because no further entry exists.
                if (stone.Length <= curEvlove + 1)
                {
                    return 0;
                }
                return stone[curEvlove + 1];
            }
            
            return stone[0]; //初始数量
        }
        #endregion

        /// <summary>
        /// Comparison for List.Sort: higher level first, then higher quality, then lower title,
        /// then lower trumpId. For example a level 10 trump against a level 12 one gives 2000,
        /// which puts the level 12 one first.
        /// </summary>
        public static int SortTrump(TrumpVo a, TrumpVo b)
        {
            var trumpA = a.pTrump;
            var trumpB = b.pTrump;
            var result = (trumpB.level - trumpA.level) * 1000 + (trumpB.quality - trumpA.quality) * 10;
            return result == 0 ? ((a.SysTrump.title - b.SysTrump.title) * 10000 + (int)(a.trumpId - b.trumpId)) : result;
        }

        /// <summary>
        /// 根据宝物属性值 获取文本
        /// </summary>
        /// <param name="attrbuteType"></param>
        /// <param name="attrbuteValue"></param>
        /// <returns></returns>
        public static string GetPropertyDes(int attrbuteType, int attrbuteValue)
        {
            // Produces "attribute name+value", for example a value of 50 becomes name + "+50".
            string typeName = VoUtils.GetRoleAttr(attrbuteType);
            string des = typeName + "+" + attrbuteValue;
            return des;
        }



        /// <summary>
        /// Fills the given slots with the dungeons that drop goodsId and returns their ids. When
        /// there are none, it shows the item's use tips in noneTips if given and returns the empty
        /// or null array.
        /// </summary>
        public static int[] SetFBInfo(List<GameObject> fbList, int goodsId, UILabel noneTips = null, UIWidgetContainer.VoidDelegate onClickFunc = null, int showCopySubType = 0)
        {

            foreach (var each in fbList)
            {
                each.SetActive(false);
            }

            int[] copyIdList = Com.Game.Module.Copy.CopyMode.GetGoodsCopySource((uint)goodsId,Int32.MaxValue, showCopySubType);
            if (copyIdList == null || copyIdList.Length == 0)
            {
                if (noneTips != null)
                {
                    noneTips.text = BaseDataMgr.instance.getGoodsVo((uint)goodsId).use_tips;
                    noneTips.gameObject.SetActive(true);
                }
                return copyIdList;
            }
            else
            {
                if (noneTips != null)
                {
                    noneTips.gameObject.SetActive(false);
                }
            }
            int lockNum = 0;
            for (int i = 0; i < copyIdList.Length; i++)
            {
                // Extra slots are cloned from the first one under the same parent and get the
                // click handler; slots created earlier keep whatever handler they already had.
                if (i >= fbList.Count) //大于原有个数，则拷贝一份
                {
                    fbList.Add(NGUITools.AddChild(fbList[0].transform.parent.gameObject, fbList[0].gameObject));
                    fbList[i].transform.localScale = fbList[0].transform.localScale;
                    fbList[i].name = (i + 1).ToString();
                    (fbList[i].GetComponent<Button>()).onClick = onClickFunc;
                }
                fbList[i].SetActive(true);
                fbList[i].name = copyIdList[i].ToString();
                SysMapVo copyVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)copyIdList[i]);
                SysDungeonTreeVo parentVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)copyIdList[i]);
                // The label shows the name of the parent dungeon-tree node, so each copy id needs
                // a tree row whose parent also exists.
                parentVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)parentVo.parentId);
                NGUITools.FindInChild<UILabel>(fbList[i], "num").text = parentVo.name;
                NGUITools.FindInChild<UILabel>(fbList[i], "name").text = StringUtils.removeMiddleString(copyVo.name, ']', '[');
                var imageController = NGUITools.FindInChild<UISprite>(fbList[i], "fbicn");
                imageController.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                imageController.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)copyIdList[i]).icon)).icon.ToString();
                var tips = NGUITools.FindInChild<UILabel>(fbList[i], "tips");
                if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)copyIdList[i]))
                {
                    tips.text = LanguageManager.GetWord("TrumpLogic_700");
                    tips.color = ColorConst.RED_COLOR;
                    tips.transform.gameObject.SetActive(true);
                    lockNum++;
                }
                else
                {
                    tips.text = string.Empty;
                }
                // Once any listed dungeon is locked, listing stops after index 3. For example with
                // six sources and the third locked, four are shown and the rest stay hidden.
                if (lockNum > 0 && i >= 3)
                {
                    break;
                }
            }
            return copyIdList;
        }
        //宝物的最大经验
        public static int GetMaxExp(uint level)
        {
            // Above 150 the level wraps per band of 150, like the growth-table reads in
            // CanLevelUp.
            if (level > 150)
            {
                level = level % 150;
            }
            SysTrumpGropUp vo = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(level);

            return 0;
        }

        /// <summary>
        /// True when any owned trump can level up, break through or evolve; false before TrumpMode
        /// has loaded its trumps.
        /// </summary>
        public static bool checkNeedTips()
        {
            if (Singleton<TrumpMode>.Instance.AllTrumps == null)
            {
                return false;
            }
            List<TrumpVo> list = Singleton<TrumpMode>.Instance.GetAllTrump(false);
            foreach (var trump in list)
            {
                if (TrumpLogic.CanUpgradeOrTopo(trump.pTrump) || TrumpLogic.CanEvolve(trump.pTrump))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Filters used by the hint checks below: Normal covers titles below 4, GodPet covers
        /// titles 4 and up, All covers both.
        /// </summary>
        public enum TitleType
        {
            Normal,
            GodPet,
            All
        }

        /// <summary>
        /// True when some config trump in the chosen title range can be summoned now; false while
        /// InitConfig has not run.
        /// </summary>
        public static bool checkTrumpCanSummon(TitleType type = TitleType.All)
        {
            if (SysTrumps == null)
            {
                return false;
            }

            foreach (SysTrumpVo sysTrumpVo in SysTrumps)
            {
                if (type == TitleType.Normal && sysTrumpVo.title >= 4)
                {
                    continue;
                }
                if (type == TitleType.GodPet && sysTrumpVo.title < 4)
                {
                    continue;
                }

                if (CanOwn2(sysTrumpVo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same title filtering over owned trumps, using the tips variant, so level-up hints are
        /// limited to players at level 20 or lower. Unlike checkNeedTips, AllTrumps must already be
        /// loaded.
        /// </summary>
        public static bool checkUpgradeOrTopoTipsOrEvolveSummon(TitleType type = TitleType.All)
        {
            foreach (var trump in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (type == TitleType.Normal && trump.SysTrump.title >= 4)
                {
                    continue;
                }
                if (type == TitleType.GodPet && trump.SysTrump.title < 4)
                {
                    continue;
                }
                if (TrumpLogic.CanUpgradeOrTopoTips(trump.pTrump) || TrumpLogic.CanEvolve(trump.pTrump))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
