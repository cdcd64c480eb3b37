/*
 * Keeps the client-side state of the player's souls. Server messages fill per-repository soul
 * lists, crystal and chip counts, hunt cost and catch counters, and each change is announced
 * through BaseMode's DataUpdate with one of the UPDATE_* codes. The red-dot state comes from two
 * checks: CheckRedPoint looks for an open equip repository with free room while the bag holds an
 * equippable soul, and newHHHD looks for combinable pairs at level 10 or above. Fight point is
 * derived from per-level growth tables, and eat experience is derived from per-colour level
 * thresholds. InitConfig must run exactly once, and the combine flag is only refreshed when
 * UpdateSoulList runs.
 */
namespace Com.Game.Module.Soul
{
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;

    internal class SoulMode : BaseMode<SoulMode>
    {
        /// <summary>
        /// Event code raised by SetRedTips. Unlike the UPDATE_* codes it is static and assignable.
        /// </summary>
        public static int CHECK_RED_TIPS_SOUL = 0x19;
        /// <summary>
        /// Codes passed to DataUpdate. UPDATE_1 comes from UpdateSoulList and RemoveSoul, 17 and 18
        /// from UpdateMainSoulInfo, 8/9/10/12/13/19/21 from their single setters, and 20
        /// accompanies the crystal, chip and buhuo updates.
        /// </summary>
        public readonly int UPDATE_1;
        public readonly int UPDATE_8;
        public readonly int UPDATE_9;
        public readonly int UPDATE_10;
        public readonly int UPDATE_12;
        public readonly int UPDATE_13;
        public readonly int UPDATE_16;
        public readonly int UPDATE_17;
        public readonly int UPDATE_18;
        public readonly int UPDATE_19;
        public readonly int UPDATE_20;
        public readonly int UPDATE_21;
        public readonly int UPDATE_22;
        /// <summary>
        /// Soul lists keyed by repository number. Key 0 is read as the bag by CheckRedPoint,
        /// newHHHD and FindSoulCombine, and key 1 is the second list newHHHD compares against.
        /// </summary>
        public Dictionary<int, List<PSoul>> m_AllSoulInfo;
        public SoulGameObject[] m_EquipSoulList;
        public SoulGameObject[] m_BagSoulList;
        /// <summary>
        /// Filled only by UpdateMainSoulInfo for repositories 1 to 10. CheckRedPoint reads keys 1
        /// through Count, so the keys must run from 1 without gaps or the indexer throws.
        /// </summary>
        private Dictionary<byte, List<PSoul>> equipListInfo;
        public bool isShowSoul;
        public static int i_bagSize = 200;
        public bool isFirstOpen;
        public List<SysGuideLimitVo> VoList;
        private bool _isShowTips;
        private bool _needReCheckTips;
        public const int SoulInEquipLeft = 150;
        public const int SoulInEquipRight = 0x97;
        public const int SoulInEatViewLeft = 0x98;
        public const int SoulInEatViewRight = 0x99;
        public const int SoulInEatViewMain = 0x9b;
        public const int SoulHurtView = 0x9a;
        public int EatPos;
        public const int SoulExpType = 100;
        public const int SoulBagCapacity = 10;
        public const int SoulRoleCapacity = 8;
        public const int SoulLockCapacity = 5;
        public const int SoulMaxLvl = 10;
        public uint m_SoulCrystal;
        public uint m_SoulChip;
        /// <summary>
        /// Gets its four repository lists from InitConfig. Because those are added with Add, a
        /// second InitConfig call throws on the duplicate key.
        /// </summary>
        public Dictionary<SoulRepos, List<PSoul>> DicAllSoul;
        public byte m_curLightSoulMonster;
        public uint fightPoint;
        public SoulItem obj;
        public List<PSoul> EatList;
        public List<PSoul> BagSoulList;
        public List<PSoul> EquipSoulList;
        public int m_CatchCost;
        public ushort m_CatchSize;
        public ushort m_CatchMax;
        private static bool isInit;
        private bool isCombineTips;
        /// <summary>
        /// Stays 0 until UpdateNowHuntMonster sets it, so isShowCanHunt is true before any monster
        /// message arrives.
        /// </summary>
        private uint MustCost;

        public SoulMode()
        {
            this.UPDATE_1 = 1;
            this.UPDATE_8 = 8;
            this.UPDATE_9 = 9;
            this.UPDATE_10 = 10;
            this.UPDATE_12 = 12;
            this.UPDATE_13 = 13;
            this.UPDATE_16 = 0x10;
            this.UPDATE_17 = 0x11;
            this.UPDATE_18 = 0x12;
            this.UPDATE_19 = 0x13;
            this.UPDATE_20 = 20;
            this.UPDATE_21 = 0x15;
            this.UPDATE_22 = 0x16;
            this.m_AllSoulInfo = new Dictionary<int, List<PSoul>>();
            this.equipListInfo = new Dictionary<byte, List<PSoul>>();
            this.VoList = new List<SysGuideLimitVo>();
            this._needReCheckTips = true;
            this.DicAllSoul = new Dictionary<SoulRepos, List<PSoul>>();
            this.EatList = new List<PSoul>();
            this.BagSoulList = new List<PSoul>();
            this.EquipSoulList = new List<PSoul>();
        }

        /// <summary>
        /// When function 0xb1 is locked, the flag is cleared and no event is raised. Otherwise the
        /// bubble effect is switched on only on a false-to-true change, and CHECK_RED_TIPS_SOUL is
        /// raised every time.
        /// </summary>
        public void SetRedTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(0xb1, false))
            {
                isShowSoul = false;
            }
            else
            {
                bool showTips = ShowTips;
                if (!isShowSoul && showTips)
                {
                    Singleton<Com.Game.Module.Role.GoodsMode>.Instance.ShowBubbleEffect = true;
                }
                isShowSoul = showTips;
                base.DataUpdate(CHECK_RED_TIPS_SOUL);
            }
        }

        /// <summary>
        /// Looks up the unlock function for the repository and compares its required level with the
        /// player's level.
        /// </summary>
        public bool IsOpenedByPos(byte repos)
        {
            int soulFunIdByPos = UIGuideConst.GetSoulFunIdByPos(repos);
            int openLevel = OpenLevelLimitManager.GetOpenLevel(soulFunIdByPos);
            return (MeVo.instance.Level >= openLevel);
        }

        public bool IsOpenedByPos(byte repos, out int openLv)
        {
            bool isOpened = false;
            int soulFunIdByPos = UIGuideConst.GetSoulFunIdByPos(repos);
            openLv = OpenLevelLimitManager.GetOpenLevel(soulFunIdByPos);
            isOpened = MeVo.instance.Level >= openLv;
            return isOpened;
        }

        /// <summary>
        /// Reads guide-limit rows 0xcf to 0xd6, which is eight ids. Missing rows and rows already
        /// in VoList are skipped.
        /// </summary>
        public void GetGuideLimitList()
        {
            VoList.Clear();
            for (int i = 0xcf; i < 0xd7; i++)
            {
                SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)i);
                if ((dataById != null) && !VoList.Contains(dataById))
                {
                    VoList.Add(dataById);
                }
            }
        }

        /// <summary>
        /// isCombineTips is only as current as the last newHHHD run, which happens inside
        /// UpdateSoulList.
        /// </summary>
        public override bool ShowTips =>
            (this.CheckRedPoint() || this.isCombineTips);

        public bool iSshowHHHD =>
            (this.CheckRedPoint() || this.isCombineTips);

        /// <summary>
        /// An open repository counts as able to hold 8 souls and a locked one as 0. CheckRedPoint
        /// compares each repository's size with this value.
        /// </summary>
        private int GetEquipCanSet(byte pos) => 
            (!this.IsOpenedByPos(pos) ? 0 : 8);

        /// <summary>
        /// Returns true when some equip repository holds fewer souls than GetEquipCanSet allows and
        /// the bag has at least one soul whose soulId is not 0x65, 0x66 or 0x67. For example, an
        /// open repository 1 with 5 souls and a bag containing a soul with id 0x70 gives true. A
        /// missing bag key or an empty equipListInfo gives false.
        /// </summary>
        private bool CheckRedPoint()
        {
            if (!this.m_AllSoulInfo.ContainsKey(0))
            {
                return false;
            }
            List<PSoul> bagSouls = this.m_AllSoulInfo[0];
            List<PSoul> equipableSouls = new List<PSoul>();
            if (this.equipListInfo.Count > 0)
            {
                for (int i = 0; i < bagSouls.Count; i++)
                {
                    if (((bagSouls[i].soulId != 0x65) && (bagSouls[i].soulId != 0x66)) && (bagSouls[i].soulId != 0x67))
                    {
                        equipableSouls.Add(bagSouls[i]);
                    }
                }
                // Byte counter over keys 1..Count, matching the repository numbers
                // UpdateMainSoulInfo accepts.
                for (byte j = 1; j <= this.equipListInfo.Count; j = (byte) (j + 1))
                {
                    if ((this.equipListInfo[j].Count < this.GetEquipCanSet(j)) && (equipableSouls.Count > 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool NeedReCheckTips
        {
            get => 
                this._needReCheckTips;
            set => 
                this._needReCheckTips = value;
        }

        public void ClearEatList()
        {
            this.EatList.Clear();
        }

        /// <summary>
        /// Recomputed from EatList on every read.
        /// </summary>
        public float AddEatExp =>
            this.GetAddExp();

        /// <summary>
        /// Sets isCombineTips when a soul of level 10 or more has a partner with the same soulId
        /// and level but a different id. It checks bag against bag, bag against key 1, and key 1
        /// against bag, but not two souls both under key 1. It needs both keys 0 and 1, otherwise
        /// the flag stays false.
        /// </summary>
        private void newHHHD()
        {
            this.isCombineTips = false;
            if (this.m_AllSoulInfo.ContainsKey(0) && this.m_AllSoulInfo.ContainsKey(1))
            {
                List<PSoul> list = this.m_AllSoulInfo[0];
                foreach (PSoul bagSoul in list)
                {
                    if ((bagSoul.lvl >= 10) && (list.FindAll(o => ((o.soulId == bagSoul.soulId) && ((o.lvl == bagSoul.lvl) && (o.id != bagSoul.id)))).Count > 0))
                    {
                        this.isCombineTips = true;
                        return;
                    }
                    if (!this.isCombineTips && (bagSoul.lvl >= 10) && (this.m_AllSoulInfo[1].FindAll(o => ((o.soulId == bagSoul.soulId) && ((o.lvl == bagSoul.lvl) && (o.id != bagSoul.id)))).Count > 0))
                    {
                        this.isCombineTips = true;
                        return;
                    }
                }
                if (!this.isCombineTips)
                {
                    foreach (PSoul equippedSoul in this.m_AllSoulInfo[1])
                    {
                        if ((equippedSoul.lvl >= 10) && (list.FindAll(o => ((o.soulId == equippedSoul.soulId) && ((o.lvl == equippedSoul.lvl) && (o.id != equippedSoul.id)))).Count > 0))
                        {
                            this.isCombineTips = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repositories 1 to 10 replace their entry in equipListInfo and raise UPDATE_18 with the
        /// whole dictionary. Repository 0 becomes BagSoulList and raises UPDATE_17. Any other value
        /// is ignored.
        /// </summary>
        public void UpdateMainSoulInfo(Proto.SoulInfoMsg_81_1 msg)
        {
            if ((msg.repos >= 1) && (msg.repos <= 10))
            {
                if (this.equipListInfo.ContainsKey(msg.repos))
                {
                    this.equipListInfo[msg.repos] = msg.list;
                }
                else
                {
                    this.equipListInfo.Add(msg.repos, msg.list);
                }
                base.DataUpdateWithParam(this.UPDATE_18, this.equipListInfo);
            }
            else if (msg.repos == 0)
            {
                List<PSoul> list = msg.list;
                // Sorts msg.list itself by descending soulId, so BagSoulList and the message share
                // one list object.
                list.Sort((o1, o2) => (int) (o2.soulId - o1.soulId));
                this.BagSoulList = list;
                base.DataUpdateWithParam(this.UPDATE_17, list);
            }
        }

        /// <summary>
        /// Adds, for each soul in EatList, its accumulated experience plus its table swallow_exp.
        /// For example, a level 3 soul with thresholds 100 and 150, current exp 20 and swallow_exp
        /// 50 contributes 100+150+20+50 = 320. An empty list gives 0.
        /// </summary>
        private float GetAddExp()
        {
            float totalExp = 0f;
            if (this.EatList.Count > 0)
            {
                foreach (PSoul soul in this.EatList)
                {
                    SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(soul.soulId);
                    totalExp += this.GetSoulExp(soul) + dataById.swallow_exp;
                }
            }
            else
            {
                return 0f;
            }
            return totalExp;
        }

        /// <summary>
        /// The catch cost is the first diamond price of price row 0x127a. Each repository in
        /// DicAllSoul gets an empty list.
        /// </summary>
        public void InitConfig()
        {
            this.m_CatchCost = (int) BaseDataMgr.instance.GetDataById<SysPriceVo>(0x127au).diam[0];
            this.DicAllSoul.Add(SoulRepos.bag, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.locked, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.role, new List<PSoul>());
            this.DicAllSoul.Add(SoulRepos.Eat, new List<PSoul>());
        }

        public bool IsSoulCombine(PSoul soul) => 
            (this.FindSoulCombine(soul) != null);

        /// <summary>
        /// Needs key 0 in m_AllSoulInfo, since the indexer throws otherwise. Only the bag is
        /// searched, and the first soul with the same soulId and level but a different id is
        /// returned. Souls below level 10 never match.
        /// </summary>
        public PSoul FindSoulCombine(PSoul soul)
        {
            if (soul.lvl < 10)
            {
                return null;
            }
            List<PSoul> list = this.m_AllSoulInfo[0];
            foreach (PSoul partner in list)
            {
                if ((partner.soulId == soul.soulId) && ((partner.lvl == soul.lvl) && (partner.id != soul.id)))
                {
                    return partner;
                }
            }
            return null;
        }

        /// <summary>
        /// Null input gives an empty string. Level 10 uses format SoulMode_100 with the name. Above
        /// 10, SoulMode_200 also gets the level minus 10, so level 12 passes 2. Lower levels show
        /// the bare name.
        /// </summary>
        public static string GetSoulName(PSoul pSoul, SysSoul sysSoul)
        {
            string soulName = string.Empty;
            if ((pSoul == null) || (sysSoul == null))
            {
                return soulName;
            }
            if (pSoul.lvl == 10)
            {
                return string.Format(LanguageManager.GetWord("SoulMode_100"), sysSoul.name);
            }
            if (pSoul.lvl > 10)
            {
                return string.Format(LanguageManager.GetWord("SoulMode_200"), sysSoul.name, pSoul.lvl - 10);
            }
            return string.Format("{0}", sysSoul.name);
        }

        /// <summary>
        /// For a known repository, each incoming soul replaces the stored soul with the same id,
        /// moving it to the end, or is appended. An unknown repository adopts msg.list as it is.
        /// </summary>
        internal void UpdateSoulList(Proto.SoulInfoMsg_81_1 msg)
        {
            if (this.m_AllSoulInfo.ContainsKey(msg.repos))
            {
                List<PSoul> list = this.m_AllSoulInfo[msg.repos];
                bool found = false;
                foreach (PSoul soul in msg.list)
                {
                    found = false;
                    foreach (PSoul stored in list)
                    {
                        if (stored.id == soul.id)
                        {
                            // The list changes inside its own foreach. Breaking right after is
                            // what stops the enumerator throwing on its next step.
                            list.Remove(stored);
                            list.Add(soul);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        list.Add(soul);
                    }
                }
            }
            else
            {
                this.m_AllSoulInfo[msg.repos] = msg.list;
            }
            // isFirstOpen is never reset, so only the first call sorts, and later merges leave
            // replaced souls at the end.
            if (!this.isFirstOpen)
            {
                this.m_AllSoulInfo[msg.repos].Sort((o1, o2) => (int) (o2.soulId - o1.soulId));
                this.isFirstOpen = true;
            }
            if (msg.repos != 0)
            {
                // Computed from msg.list, the souls in this message, not from the merged
                // repository list.
                this.fightPoint = GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(msg.list), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, false, false);
            }
            // Refreshes the combine flag before views are notified through UPDATE_1.
            this.newHHHD();
            base.DataUpdateWithParam(this.UPDATE_1, msg.repos);
        }

        /// <summary>
        /// Throws if index is not a key. This call passes true as the last argument, while the
        /// fightPoint updates pass false.
        /// </summary>
        public uint GetFightPoint(int index) => 
            GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(this.m_AllSoulInfo[index]), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, false, true);

        /// <summary>
        /// Adds the fight point of each RoleMode equip position whose pos is a key in
        /// m_AllSoulInfo. Positions without a list are skipped.
        /// </summary>
        public uint GetAllFightPoint()
        {
            uint total = 0;
            foreach (PEquipPos pos in Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipPos)
            {
                if (this.m_AllSoulInfo.ContainsKey(pos.pos))
                {
                    total += GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(this.m_AllSoulInfo[pos.pos]), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, false, true);
                }
            }
            return total;
        }

        /// <summary>
        /// Needs msg.repos present. An id with no match makes Find return null, and Remove then
        /// removes nothing. After removal the list is resorted by descending soulId, and fightPoint
        /// is recomputed only for repository 1.
        /// </summary>
        internal void RemoveSoul(Proto.SoulDeleteMsg_81_2 msg)
        {
            List<PSoul> list = this.m_AllSoulInfo[msg.repos];
            foreach (uint removedId in msg.list)
            {
                list.Remove(list.Find(item => (item.id == removedId)));
            }
            list.Sort((o1, o2) => (int) (o2.soulId - o1.soulId));
            if (msg.repos == 1)
            {
                this.fightPoint = GoodsConst.CalcFightPoint(this.GetPSoulListAttrDic(list), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, false, false);
            }
            base.DataUpdateWithParam(this.UPDATE_1, msg.repos);
        }

        internal void UpdateSoulCrystal(uint num)
        {
            this.m_SoulCrystal = num;
            base.DataUpdate(this.UPDATE_20);
            base.DataUpdate(this.UPDATE_8);
        }

        /// <summary>
        /// Compares held crystals with the cost of the current hunt monster.
        /// </summary>
        public bool isShowCanHunt =>
            (this.m_SoulCrystal >= this.MustCost);

        public void UpdateNowHuntMonster(Proto.SoulMonsterMsg_81_10 msg)
        {
            SysSoulColor dataById = BaseDataMgr.instance.GetDataById<SysSoulColor>((uint) msg.id);
            this.MustCost = dataById.cost;
        }

        internal void UpdateSoluListSort()
        {
            base.DataUpdate(this.UPDATE_21);
        }

        internal void UpdateSoulChip(uint num)
        {
            this.m_SoulChip = num;
            base.DataUpdate(this.UPDATE_20);
            base.DataUpdate(this.UPDATE_9);
        }

        internal void UpdateSoulMonsterId(byte id)
        {
            this.m_curLightSoulMonster = id;
            base.DataUpdate(this.UPDATE_10);
        }

        internal void Updatebuhuo()
        {
            base.DataUpdate(this.UPDATE_20);
            base.DataUpdate(this.UPDATE_12);
        }

        internal void StopAuto()
        {
            base.DataUpdate(this.UPDATE_19);
        }

        internal void UpdateCatchTimes(Proto.SoulCatchTimesMsg_81_13 msg)
        {
            this.m_CatchSize = msg.times;
            this.m_CatchMax = msg.maxTimes;
            base.DataUpdate(this.UPDATE_13);
        }

        /// <summary>
        /// Index n reads guide-limit row 0xcf + n - 1, so index 1 is the first row
        /// GetGuideLimitList collects.
        /// </summary>
        public int GetRoleSoulHoleOpenLv(int index = 0) => 
            BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) ((0xcf + index) - 1)).lvl;

        /// <summary>
        /// Sorts by ascending color and drops the first entry. An empty table makes GetRange throw
        /// because the count would be -1.
        /// </summary>
        public List<SysSoulColor> GetSysSoulMonsterList()
        {
            List<SysSoulColor> dataListByType = BaseDataMgr.instance.GetDataListByType<SysSoulColor>();
            dataListByType.Sort((a, b) => (int) (a.color - b.color));
            return dataListByType.GetRange(1, dataListByType.Count - 1);
        }

        /// <summary>
        /// Simulates eating on mainSoul itself: its lvl and exp are changed in place and the
        /// experience absorbed is returned. It returns 0 when the main soul has no table row or no
        /// row exists for the next level.
        /// </summary>
        public uint calcExpAdd(PSoul mainSoul, PSoul eatSoul)
        {
            SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(mainSoul.soulId);
            if (dataById == null)
            {
                return 0;
            }
            if (BaseDataMgr.instance.GetSoulExpVo(dataById.color, mainSoul.lvl + 1u) == null)
            {
                return 0;
            }
            SysSoul eatData = BaseDataMgr.instance.GetDataById<SysSoul>(eatSoul.soulId);
            SysSoulExp soulExpVo = BaseDataMgr.instance.GetSoulExpVo(dataById.color, mainSoul.lvl);
            uint added = 0;
            uint i = eatData.swallow_exp + this.GetSoulExp(eatSoul);
            // Example: level 3, exp 40, threshold 100 and 90 incoming. The gap of 60 fits, giving
            // level 4 with exp 0 and 30 left. With a level 4 threshold of 150, exp becomes 30 and
            // the total returned is 90. Once no row exists for the new level, leftover experience
            // is not counted.
            while (i > 0)
            {
                uint gap = soulExpVo.exp - mainSoul.exp;
                if (gap <= i)
                {
                    mainSoul.lvl++;
                    mainSoul.exp = 0;
                    added += gap;
                    i -= gap;
                    soulExpVo = BaseDataMgr.instance.GetSoulExpVo(dataById.color, mainSoul.lvl);
                    if (soulExpVo == null)
                    {
                        break;
                    }
                    continue;
                }
                mainSoul.exp += i;
                added += i;
                i = 0;
            }
            return added;
        }

        /// <summary>
        /// Sums the colour thresholds for levels 1 to lvl-1 and adds current exp, so a level 1 soul
        /// yields just its exp.
        /// </summary>
        public uint GetSoulExp(PSoul p)
        {
            uint total = 0;
            uint level = 1;
            SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
            while (level < p.lvl)
            {
                SysSoulExp soulExpVo = BaseDataMgr.instance.GetSoulExpVo(dataById.color, level);
                total += soulExpVo.exp;
                level++;
            }
            return (total + p.exp);
        }

        /// <summary>
        /// Merges every soul's growth attributes into one property-to-value map.
        /// </summary>
        public Dictionary<PropertyConst, int> GetPSoulListAttrDic(List<PSoul> list)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            using (List<PSoul>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PSoul soul = enumerator.Current;
                    SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(soul.soulId);
                    this.GetSoulAttrDic(dataById, soul.lvl, ref dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// In each grow entry, [0][0] is the property id and [0][lv] is the value, with the level
        /// used directly as the index. The row must therefore have at least lv+1 values, and values
        /// for the same property are summed.
        /// </summary>
        public void GetSoulAttrDic(SysSoul s, int lv, ref Dictionary<PropertyConst, int> dic)
        {
            foreach (uint[][] growEntry in s.grow)
            {
                PropertyConst key = (PropertyConst) growEntry[0][0];
                int amount = (int) growEntry[0][lv];
                if (dic.ContainsKey(key))
                {
                    dic[key] += amount;
                }
                else
                {
                    dic[key] = amount;
                }
            }
        }

        public bool checkRedTips() => 
            false;

        /// <summary>
        /// Only soulId and lvl are set, with lvl set to 1.
        /// </summary>
        public PSoul BuildPSoul(SysSoul sysSoul) => 
            new PSoul { soulId = sysSoul.id, lvl = 1 };
    }
}
