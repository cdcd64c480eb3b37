/*
 * Keeps the client's model of the player's bag and tells other feature modes when it changes.
 * Server goods lists enter through UpdateGoodsInfo and DeleteGoods. Those call AddGoods and
 * RemoveGoods, which keep four indexes in step: AllDic by instance id, CountDic with totals per
 * template goodsId, and GoodsDic or DebrisDic by category. The slot maps are rebuilt lazily when
 * their NeedUpdatePosDic flag is set. Each changed goods goes to CheckGoodsToFunction for feature
 * red tips, and its category sets a flag that checkOtherModeUpdate turns into DataUpdate events.
 * Timers and coroutines handle bag-slot unlock tips, guardian equipment expiry, off-hook auto-use
 * and auto-buying medicine when stock runs low.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.OffHook;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.consts;
using Com.Game.Module.Closet;
using com.game.module;
using com.game.module.Achievement;
using Com.Game.Module.Charger;
using com.game.module.GetTrumpEffectView;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Role.Equip;
using com.game.module.test;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.BossBook;
using game.module.Alchemy.Reborn;
using com.game.module.Bag;
using com.game.module.Constellation;
using com.game.module.Contract;
using com.game.module.FightAwake;
using com.game.module.Guide;
using Com.Game.Module.Guild;
using com.game.module.loading;
using com.game.module.NpcDialog;
using com.game.module.PrimordialSpirit;
using com.game.module.Relic;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Maid;
using Com.Game.Module.Spirit;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Trump;
using com.game.manager;
using com.game.module.Baby;
using com.game.module.Alchemy.Medicine;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Alchemy.Temper;
using Assets.Scripts.com.game.module.Shop;
using System.Linq;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.data;



namespace Com.Game.Module.Role
{
    /// <summary>
    /// Other code here sometimes reaches this same object through
    /// Singleton&lt;GoodsMode&gt;.Instance instead of this, so the class is used as a single shared
    /// instance.
    /// </summary>
    public class GoodsMode : BaseMode<GoodsMode>
    {
        /// <summary>
        /// Template ids below this value count as equipment in GetEquipListInBag, GetPGoodsByType,
        /// GetEquipListCanRebornInBag and CheckGoodsToFunction; ids at or above it are looked up as
        /// SysItemVo items.
        /// </summary>
        public readonly uint GoodsId = 100000;
        public readonly uint RefineGoodsId = 113758; //精炼幻彩石 每个品质对应一个道具id   113758+品质
        /// <summary>
        /// Only Item gets its own branch in GetPGoodsByCategory; every other value, Store included,
        /// takes the debris branch there.
        /// </summary>
        public enum BagCategory
        {
            Item = 0,
            Debris = 1,
            Store = 2,
            MaxFlag
        }

        /// <summary>
        /// Repository codes. DeleteGoods acts only on GOODS_REPOS and CHIP_REPOS, and GetReposById
        /// returns GOODS_REPOS for any id held in AllDic and 0 otherwise.
        /// </summary>
        public readonly byte GOODS_REPOS = 1;
        public readonly byte EQUIP_REPOS = 2;
        public readonly byte CHIP_REPOS = 4;

        public bool NewRedTips;

        /// <summary>
        /// Event keys passed to DataUpdate so listeners can tell which part of the bag changed;
        /// most are sent from UpdateGoodsInfo, DeleteGoods and checkOtherModeUpdate.
        /// </summary>
        public readonly int UPDATE_GOODS = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_RUNE = 3;
        public readonly int UPDATE_GRID = 4;
        public readonly int UPDATE_PET_GOODS = 5;
        public readonly int UPDATE_MEDICINE = 7;
        public readonly int UPDATE_ADD_GOODS = 8;
        public readonly int UPDATA_COMBINE = 9;
        public readonly int ITEM_USE_SUCCESS = 10;
        public readonly int UPDATE_QUICK_BUY = 12;

        public readonly int UPDATE_OTHER_GOODS = 18;
        public readonly int UPDATE_SHOUHU_EXPIRE_GOODS = 19;
        public readonly int UPDATE_FINALPOWER_CLICK = 20;
        public readonly int UPDATE_FINALPOWER_BY_BAG = 21;
        public readonly int UPDATE_FINALPOWER_BY_NEWEQUIP = 22;
        public readonly int UPDATE_FINALPOWER_BY_POLISH = 23;
        public readonly int UPDATE_FINALPOWER_BY_IDENTIFY = 24;
        public readonly int UPDATE_FINALPOWER_BY_IDENTIFY_FIVE = 25;
        public readonly int UPDATE_FINALPOWER_BY_BAG_JIANTOU = 26;

        public readonly int UPDATE_BUTANDUSEITEM = 27;

        /// <summary>
        /// Shares the value 2005 with GoodsType.BossHunPo and is sent by checkOtherModeUpdate when
        /// boss hunpo goods change.
        /// </summary>
        public readonly int UPDATE_BossHunpo = 2005;
        public uint ZhufuYouID = 0;

        /// <summary>
        /// Candidate lists for AutoButDrugs. Each id's item row has an other field that is parsed
        /// as a level, and the scan picks by that level, not by position. The numbered constants
        /// repeat the array entries one by one.
        /// </summary>
        public static readonly uint[] Auto_AddHp_Goods = new uint[] { 100129, 100128, 100127, 100126, 100125 };
        public const uint Auto_AddHp_GoodId1 = 100129;
        public const uint Auto_AddHp_GoodId2 = 100128;
        public const uint Auto_AddHp_GoodId3 = 100127;
        public const uint Auto_AddHp_GoodId4 = 100126;
        public const uint Auto_AddHp_GoodId5 = 100125;
        public static readonly uint[] Auto_AddMp_Goods = new uint[] { 100134, 100133, 100132, 100131, 100130 };
        public const uint Auto_AddMp_GoodId1 = 100134;
        public const uint Auto_AddMp_GoodId2 = 100133;
        public const uint Auto_AddMp_GoodId3 = 100132;
        public const uint Auto_AddMp_GoodId4 = 100131;
        public const uint Auto_AddMp_GoodId5 = 100130;
        private static readonly uint[] Auto_PetHp_Goods = new uint[] { 100298, 100299, 100300, 100301, 100302 };
        public const uint Auto_PetHp_GoodId1 = 100298;
        public const uint Auto_PetHp_GoodId2 = 100299;
        public const uint Auto_PetHp_GoodId3 = 100300;
        public const uint Auto_PetHp_GoodId4 = 100301;
        public const uint Auto_PetHp_GoodId5 = 100302;

        public readonly int CLOSE_MODE = 2220;
        public readonly int SHOW_MODE = 2221;
        public readonly int UPDATE_RED_POINT = 999; //红点的key值
        public readonly int UPDATE_LUNCKY_MEDCINE = 3000;
        public readonly int UPDATE_OUT_LOOK_REDTIPS = 888;

        public readonly int UPDATE_BAG_COUNT = 111;


        /// <summary>
        /// Every bag goods keyed by its instance id (PGoods.id). This is the main index; the other
        /// dictionaries are derived from it in AddGoods and RemoveGoods.
        /// </summary>
        public Dictionary<uint, PGoods> AllDic = new Dictionary<uint, PGoods>();
        /// <summary>
        /// Running total per template goodsId across all instances. getGoodsCountInBag reads it
        /// when no bind filter is given, so it must move together with AllDic.
        /// </summary>
        public Dictionary<uint, int> CountDic = new Dictionary<uint, int>();
        /// <summary>
        /// Non-debris goods by instance id; the source for rebuilding goodsPosDic.
        /// </summary>
        public Dictionary<uint, PGoods> GoodsDic = new Dictionary<uint, PGoods>();
        /// <summary>
        /// Debris and BossHunPo goods by instance id; the source for the sorted debrisPosDic.
        /// </summary>
        public Dictionary<uint, PGoods> DebrisDic = new Dictionary<uint, PGoods>();
        /// <summary>
        /// Item page slot to goods, using the server's pos. AddGoods also uses it to find which
        /// instance already occupies a slot.
        /// </summary>
        public Dictionary<int, PGoods> goodsPosDic = new Dictionary<int, PGoods>();
        /// <summary>
        /// Debris page slot to goods. Positions are assigned 1..n from the CompareDebris order, not
        /// taken from the server.
        /// </summary>
        public Dictionary<int, PGoods> debrisPosDic = new Dictionary<int, PGoods>();
        /// <summary>
        /// Dirty flags per category. A missing key counts as clean, and GetPGoodsByCategory clears
        /// the flag after a rebuild.
        /// </summary>
        public Dictionary<BagCategory, bool> NeedUpdatePosDic = new Dictionary<BagCategory, bool>();
        /// <summary>
        /// Guardian equipment waiting for an expiry check, keyed by template goodsId, so a second
        /// instance of the same template replaces the first.
        /// </summary>
        public Dictionary<uint, PGoods> shouHuItems = new Dictionary<uint, PGoods>();
        /// <summary>
        /// Goods collected while GoodsControl reports its first goods update, keyed by template id
        /// and drained by the ItemFirstTips coroutine.
        /// </summary>
        public Dictionary<uint, PGoods> ItemFirstTipsList = new Dictionary<uint, PGoods>();
        public Dictionary<uint, uint> finalPowerDic = new Dictionary<uint, uint>();
        public List<ulong> powerlist = new List<ulong>();
        public bool isUpdateFirstBag = true;
        public List<PGoods> SmeltGoodsList = new List<PGoods>();
        public uint mergeGoodsId; //合体材料道具Id
        public bool isShowSort;

        /// <summary>
        /// Indexes into the bool[] that UpdateGoodsInfo and DeleteGoods size by MaxFlag.
        /// UpdateFlagsFunc sets entries and checkOtherModeUpdate acts on them.
        /// </summary>
        public enum UpdateCode
        {
            Update_Category_All = 0,
            Update_Category_Fabao = 1,
            Update_Category_Materials = 2,
            Update_Category_Rune = 3,
            Update_Category_Medicine = 4,
            Update_Category_Consumable = 5,
            Update_Category_Other = 6,
            Update_Category_Hunpo = 7,
            Update_Category_Debris = 8,
            MaxFlag,
        }

        //道具类别
        public enum GoodsType
        {
            GiftBag = 1, //礼包
            Recovery = 2, //回复道具
            Gem = 3, //宝石
            Material = 4, //材料
            Fabao = 5, //法宝
            Consumable = 6, //消耗品
            Medicine = 7, //药
            PetEquip = 10, //宠物装备
            Tile = 11, //宠物领悟材料
            Other = 18,
            Debris = 20, //碎片
            Plant = 21, //植物材料
            Expire = 30, //限时
            ActExchange = 50, //活动兑换材料
            Money = 99, //玩家身上的货币
            Equip = 119, //装备
            BossHunPo = 2005, //boss魂魄
            Contract = 22, //签名档、称号
            MaxFlag,
        }

        /// <summary>
        /// Each getter runs a ShowShopTip method that may rescan the bag, start an auto-buy and
        /// clear its check flag. Because || stops at the first true operand, a blue shortage means
        /// the red and trump checks do not run on that read.
        /// </summary>
        public bool isShowMedCine
        {
            get { return !EnoughBlueMedcine || !EnoughRedMedcine || !enoughTrumpMedcine; }
        }

        public bool EnoughBlueMedcine
        {
            get { return ShowShopTip3(); }
        }

        public bool EnoughRedMedcine
        {
            get { return ShowShopTip(); }
        }

        public bool enoughTrumpMedcine
        {
            get { return ShowShopTip2(); }
        }

        /// <summary>
        /// Reads the CountDic total for template 100017, so any instance count above zero gives
        /// true.
        /// </summary>
        public bool BlessoilTips()
        {
            int count = getGoodsCountInBag(100017);
            return count > 0;
        }

        /// <summary>
        /// The setter stores the unlock timestamp and reschedules the bag-slot tip, unless the bag
        /// is already at CapacityMax.
        /// </summary>
        public uint bagCd
        {
            get
            {
                return _bagCd;
            }
            set
            {
                _bagCd = value;
                if (capacity >= CapacityMax) return;
                // uint minus int is computed as long, so a timestamp already in the past gives a
                // negative gap that Math.Max clamps to 0 and the tip fires at once. Example: bagCd
                // 1060 at server time 1000 waits 60 seconds.
                int between = (int) Math.Max(_bagCd - ServerTime.Instance.Timestamp, 0);
                // Cancels any earlier pending showOpenPosTips call, so setting bagCd repeatedly
                // leaves only one timer.
                vp_Timer.CancelAll("showOpenPosTips");
                vp_Timer.In(between, showOpenPosTips);
            }
        }

        private void showOpenPosTips()
        {
            CoroutineManager.StartCoroutine(HookTip(), true);
        }

        /// <summary>
        /// The bag starts at 55 slots and can reach at most 150; capacity is compared with
        /// goodsPosDic.Count to decide whether the bag is full.
        /// </summary>
        public const int CapacityStart = 55;
        public const int CapacityMax = 150;
        public bool ShowBagNoRock
        {
            get
            {
                // True once HookTip has raised isbagitem and the bag is still below its maximum
                // size.
                return isbagitem && !(capacity == CapacityMax);
            }
        }
        public int capacity = CapacityStart;
        public ulong LuckyCount;
        public ushort UseLuckyMedcineCount;
        public bool isShowLuckyMessage = false;
        uint _bagCd;
        public bool isbagitem = false;
        public bool isShowYou;
        public bool YouIsOpened = false;
        public bool ShowBubbleEffect;
        public int ClosetNum;
        bool HasNewEquip = false;
        public bool isShowCanChangeEquip = false;

        public bool isSortAfterOpenView = false;
        /// <summary>
        /// Polls once a second until no view is open, the main view is open, and no NPC dialog,
        /// guide or loading view is showing. It then waits briefly before raising isbagitem.
        /// </summary>
        IEnumerator HookTip()
        {
            while (ViewManager.HasOpen || !Singleton<MainView>.Instance.IsOpened || Singleton<NpcDialogView>.Instance.IsOpened || Singleton<GuideView>.Instance.IsOpened || Singleton<StartLoadingView>.Instance.IsOpened)
            {
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.01f);
            isbagitem = true;

        }

        public override bool ShowTips
        {
            get
                { return Singleton<FameModel>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(180, false) || Singleton<AchievementMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(283, false) || Singleton<AlchemyMode>.Instance.StrenShowTip && OpenLevelLimitManager.CheckOpenState(2, false)
                || Singleton<AlchemyMode>.Instance.CheckRefineShowTip() && OpenLevelLimitManager.CheckOpenState(124, false); }
        }

        /// <summary>
        /// Polls every 0.01 s until GoodsView is open, waits a further 0.05 s, then switches pages.
        /// page is 1-based here, while ChangePage receives it minus one.
        /// </summary>
        IEnumerator ChangepageIE(int page)
        {
            while (!Singleton<GoodsView>.Instance.IsOpened)
            {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.05f);
            Singleton<GoodsView>.Instance.ChangePage(page - 1);
        }


        public SysStrenthVo GetStrenCost(PEquipPos equipPos)
        {
            if (equipPos != null)
            {
                // The cost row id is the next strengthen level; for example, stren 4 reads
                // SysStrenthVo 5. A null position returns null.
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((ushort)(equipPos.stren + 1));
                return vo;
            }
            return null;
        }

        public int GetReposById(uint uid)
        {
            if (AllDic.ContainsKey(uid))
            {
                return GOODS_REPOS;
            }
            return 0;
        }

        public List<PGoods> GetSmeltGemListByGoodsId(uint goodsId)
        {
            // Gathers bag goods whose item type is 3 (the Gem value) and whose subtype is one of
            // the equipment's gem_type entries. It returns an empty list when the equipment has no
            // config row.
            List<PGoods> list = new List<PGoods>();
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            if (vo != null)
            {
                //喵怪开多保石容错
                int[] gemTypes = vo.gem_type;
                // gem_type is copied into a List only so that Contains can be used in the loop
                // below.
                List<int> listGemType = new List<int>();
                foreach (var subtype in gemTypes)
                {
                    listGemType.Add(subtype);
                }

                foreach (PGoods pgood in AllDic.Values)
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pgood.goodsId);
                    if (itemVo != null && itemVo.type == 3)
                    {
                        if (listGemType.Contains(itemVo.subtype))
                        {
                            list.Add(pgood);
                        } 
                    }
                }
            }
            return list;
        }
        public bool ShowHhhd
        {
            get
            {
                return ShowGo();
            }
        }
        bool ShowGo()
        {
            // The foreach returns on its first pass, so only the first equipment in AllDic
            // enumeration order is judged; an empty bag gives false.
            foreach (PGoods pGoods in GetEquipListInBag())
            {
                return ShowRule(pGoods);
            }
            return false;
        }
        bool ShowRule(PGoods good)
        {
            // Passes only equipment whose config has type 1 and color 4 or higher and that does
            // not still need identifying. Example: color-5 equipment that can be identified but is
            // not yet identified gives false.
            if (GoodsConst.IsEquip(good.goodsId) == false)
            {
                return false;
            }
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if (vo.type != 1 || vo.color < 4)
            {
                return false;
            }
            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
            {
                return false;
            }
            return true;
        }
        public List<PGoods> GetSmeltGemListById(uint uid)
        {
            // Resolves the instance to its equipment row and passes that row's id on as the
            // template id.
            PGoods pGoods = GetPGoodsById(uid);
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            return GetSmeltGemListByGoodsId((uint)vo.id);
        }
        /// <summary>
        /// 获取星盘背包中可用于重生的装备(棒子，已鉴定，金武或者后续职业的装备)
        /// by index 2 装备部位  index 3  装备
        /// </summary>
        public List<PGoods> GetEquipListCanRebornInCon()
        {
            // Takes equipment from ConstellationMode's list that is identified and has color 4 or
            // higher; unlike the bag version, there is no job check.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in Singleton<ConstellationMode>.Instance.equipList)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
                if(IdentifyPGoods.IsIdentify(good) && vo.color >= 4)
                {

                    list.Add(good);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取主角身上可用于重生的装备(棒子，已鉴定，金武或者后续职业的装备)
        /// by index 2 装备部位  index 3  装备
        /// </summary>
        public List<PGoods> GetEquipListCanRebornInMinr()
        {
            // Same filter as the constellation version, applied to the equipment listed by
            // RoleMode.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in Singleton<RoleMode>.Instance.equipList)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
                if (IdentifyPGoods.IsIdentify(good) && vo.color >= 4)
                {

                    list.Add(good);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取背包中可用于重生的装备(棒子，已鉴定，金武或者后续职业的装备)
        /// </summary>
        public List<PGoods> GetEquipListCanRebornInBag()
        {
            // Bag version: the id range limits it to equipment, and it also requires the equipment
            // job to match the player's job.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in AllDic.Values)
            {
                if(good.goodsId<GoodsId)
                { 
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
                    if (IdentifyPGoods.IsIdentify(good) && vo.color >= 4 && vo.job == MeVo.instance.job)
                    {
                        
                        list.Add(good);
                    }
                }
            }
            return list;
        }
        
        public List<PGoods> GetEquipListInBag()
        {
            // Splits the bag by id range only, without looking up config, so every template id
            // below GoodsId is included.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in AllDic.Values)
            {
                if (good.goodsId < GoodsId)
                {
                    list.Add(good);
                }
            }
            return list;
        }

        public List<PGoods> GetAllEquipsInBag()
        {
            // Uses a different test from GetEquipListInBag: any non-debris goods whose equip list
            // is not empty.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in GoodsDic.Values)
            {
                if (good.equip.Count > 0) {
                    list.Add(good);
                }
            }
            return list;
        }

		public List<PGoods> GetPGoodsByType(GoodsType type)
		{
			// Equipment ids go into the result only when Equip is requested. Other goods are
			// matched on their SysItemVo.type, which is never 119, so the two branches do not
			// overlap.
			List<PGoods> list = new List<PGoods>();
			foreach (PGoods good in AllDic.Values)
			{
				if(good.goodsId<GoodsId)
				{
					if(type==GoodsType.Equip)
					{
						list.Add(good);
					}
				}else
				{
					SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
					if (vo.type == (int)type)
					{
						list.Add(good);
					}
				}
			}
			return list;
		}

        public Dictionary<int, PGoods> GetPGoodsByCategory(BagCategory category)
        {
            // Both slot maps are rebuilt only when their category is flagged dirty; otherwise the
            // cached map is returned as it is.
            bool needUpdate = NeedUpdatePosDic.ContainsKey(category) && NeedUpdatePosDic[category];
            if (category == BagCategory.Item)
            {
                if (needUpdate)
                {
                    goodsPosDic.Clear();
                    foreach (PGoods goods in GoodsDic.Values)
                    {
                        // If two goods claim the same pos, the first one enumerated keeps the slot
                        // and the clash is logged.
                        if (goodsPosDic.ContainsKey(goods.pos))
                        {
                            Debug.LogError("GoodsDic中存在相同pos的道具 Goods1:" + goods.id + " Goods2:" + goodsPosDic[goods.pos].id);
                        }
                        else
                        {
                            goodsPosDic.Add(goods.pos, goods);
                        }
                    }
                    NeedUpdatePosDic[category] = false;
                }
                return goodsPosDic;
            }
            else
            {
                if (needUpdate)
                {
                    // Debris positions are made up: the list is sorted with CompareDebris and
                    // numbered from 1. The new pos is written back onto each PGoods. Because pos
                    // is a byte, a 256th entry would wrap to 0, and the ContainsKey guard would
                    // keep the first holder of a repeated key.
                    List<PGoods> sortList = new List<PGoods>(DebrisDic.Values);
                    //碎片排序
                    sortList.Sort((left, right) => CompareDebris(left, right));
                    debrisPosDic.Clear();
                    for (int i = 0; i < sortList.Count; i++)
                    {
                        PGoods goods = sortList[i];
                        goods.pos = (byte)(i + 1);
                        if (!debrisPosDic.ContainsKey(goods.pos))
                        {
                            debrisPosDic.Add(goods.pos, goods);
                        }
                    }
                    NeedUpdatePosDic[category] = false;
                }
                return debrisPosDic;
            }
        }

        /// <summary>
        /// Returns null for an unknown instance id.
        /// </summary>
        public PGoods GetPGoodsById(uint id)
        {
            if (AllDic.ContainsKey(id))
            {
                return AllDic[id];
            }
            return null;
        }

        /// <summary>
        /// 通过goodsId获取PGoods 多个有相同的随机其中一个
        /// </summary>
        public PGoods GetPGoodsByGoodsId(uint goodsId)
        {
            // Returns the first instance with a matching template in AllDic enumeration order, or
            // null if there is none.
            foreach (PGoods pgoods in AllDic.Values)
            {
                if (pgoods.goodsId == goodsId)
                {
                    return pgoods;
                }
            }
            return null;
        }

        public List<PGoods> GetPGoodsByTypeNew(GoodsType type)
        {
            // Unlike GetPGoodsByType, this lets VoUtils.GetGoodsType classify each goods rather
            // than splitting by id range.
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods good in AllDic.Values)
            {
                if (VoUtils.GetGoodsType(good) == type)
                {
                    list.Add(good);
                }
            }
            return list;
        }

        public List<PGoods> GetPGoodsByTypeNew(GoodsType type, byte subType)
        {
            // The medicine code calls this with Recovery and subtype 1, 4 or 5 to get the red,
            // trump and blue stocks.
            List<PGoods> list = new List<PGoods>();

            foreach (PGoods good in AllDic.Values)
            {
                if (VoUtils.GetGoodsType(good) == type && VoUtils.GetGoodsSubType(good.goodsId) == subType)
                {
                    list.Add(good);
                }
            }
            return list;
        }


        /// <summary>
        /// Sort order: composable debris comes first, then higher counts. When both or neither can
        /// be composed, the higher count comes first.
        /// </summary>
        public int CompareDebris(PGoods left, PGoods right)
        {
            // A negative result puts left first. If only left is composable the result is -1; if
            // only right is composable it is 1. Otherwise it is right.count minus left.count: left
            // 3 and right 7 gives 4, so the larger stack sorts first.
            bool isComPoste = CheckDebirsComposite(right.goodsId);
            bool isComPosteLeft = CheckDebirsComposite(left.goodsId);
            if (isComPoste != isComPosteLeft) return isComPoste ? 1 : -1;
            return right.count - left.count;
        }

        /// <summary>
        /// Undoes AddGoods for one instance id; an id not found in AllDic is ignored. The count is
        /// subtracted from CountDic, and the entry is set to 0 with a log if the total would go
        /// below zero.
        /// </summary>
        void RemoveGoods(uint id)
        {
            if (AllDic.ContainsKey(id))
            {
                PGoods goods = AllDic[id];
                // The type is taken before removal because the category branch below needs it.
                GoodsType type = VoUtils.GetGoodsType(goods);
                
                AllDic.Remove(id);
                if (CountDic.ContainsKey(goods.goodsId))
                {
                    if (CountDic[goods.goodsId] >= goods.count)
                    {
                        CountDic[goods.goodsId] -= goods.count;
                    }
                    else
                    {
                        Debug.LogError("物品数量不同步 可能存在擅自修改PGoods数量的代码 id：" + goods.id + " goodsID: " + goods.goodsId);
                        CountDic[goods.goodsId] = 0;
                    }
                }
                switch (type)
                {
                    case GoodsType.BossHunPo:
                    case GoodsType.Debris:
                        // debrisPosDic is not edited here; the dirty flag makes
                        // GetPGoodsByCategory renumber it on the next read, and reCheckDebrisTips
                        // makes ShowDebrisTips recompute.
                        DebrisDic.Remove(id);
                        NeedUpdatePosDic[BagCategory.Debris] = true;
                        reCheckDebrisTips = true;
                        break;
                    default:
                        GoodsDic.Remove(id);
                        // Removes whatever is stored at this pos in goodsPosDic, even if the slot
                        // now holds a different instance.
                        goodsPosDic.Remove(goods.pos);
                        NeedUpdatePosDic[BagCategory.Item] = true;
                        break;
                }
            }
        }

        /// <summary>
        /// isShowYou becomes true only if YouIsOpened is false, at least one template 100017 is
        /// held, equipment slot pos 1 exists and its luck is below 7; ShowBubbleEffect is raised in
        /// the same case. Every path ends with UPDATE_LUNCKY_MEDCINE.
        /// </summary>
        public void SetYouRedTips()
        {
            if (!YouIsOpened)
            {
                int count = getGoodsCountInBag(100017);
                if (count > 0)
                {
                    PEquipPos eqpos = Singleton<RoleMode>.Instance.equipPos.Find(
                        delegate (PEquipPos o)
                        {
                            return o.pos == 1;
                        }
                    );

                    if (eqpos != null)
                    {
                        if (eqpos.luck < 7)
                        {
                            ShowBubbleEffect = true;
                            isShowYou = true;
                        }
                        else
                        {
                            isShowYou = false;
                        }
                    }
                    else
                    {
                        isShowYou = false;
                    }
                }
                else
                {
                    isShowYou = false;
                }
            }
            else
            {
                isShowYou = false;
            }
            DataUpdate(UPDATE_LUNCKY_MEDCINE);
        }
        /// <summary>
        /// 是否婚需要或者是婚礼奖励的道具
        /// </summary>
        bool isMarryNeedOrReward(uint id)
        {
            // AddGoods opens the treasure popup when a new instance of one of these three
            // templates arrives.
            if ((id == 100204 || id == 100208 || id == 100212))
            {
                return true;
            }
            return false;
        }

       /// <summary>
       /// Sends one changed goods to the red-tip refresh of the feature that uses it. Rules are
       /// checked in order, and nearly every match returns, so the first matching rule wins. The
       /// guild animal check does not return, so that goods can also match a later list.
       /// </summary>
       public void CheckGoodsToFunction(PGoods good)
        {
            uint goodId = good.goodsId;

            // Identified equipment stops here before any item config lookup. HasNewEquip is read
            // by UpdateGoodsInfo after its loop.
            if (goodId < GoodsId && IdentifyPGoods.IsIdentify(good))
            {
                HasNewEquip = true;
                Singleton<RebornMode>.Instance.SetRedTips();
                return;
            }

            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
            // Goods with no item row get no feature refresh.
            if (vo == null)
            {
                return;
            }
            if (vo.type == (int)GoodsType.Money && vo.subtype == 11)
            {
                return;
            }
            if (vo.type == (int)GoodsType.Consumable && vo.subtype == 15)
            {
                SetYouRedTips();
                return;
            }
            // Type 18 equals GoodsType.Other; the closet red tip is set only while at least one of
            // this template is held.
            if (vo.type == 18 && vo.subtype == 8)
            {
                int count = getGoodsCountInBag(good.goodsId);
                if (count >= 1) {
                    Singleton<ClosetMode>.Instance.SetClosetActiveRedTips();
                }
                
                return;
            }            
			// Within this subtype, only templates 900005 and 900006 notify a mode; other templates
			// with it just return.
			if(vo.type == 18 && vo.subtype == 3)
			{
                if (good.goodsId == 900005)
                {
                    Singleton<FameModel>.Instance.DataUpdate(FameModel.CHECK_FAME_RED_POINT);
                }
                else if (good.goodsId == 900006)
                {
                    Singleton<AchievementMode>.Instance.DataUpdate(AchievementMode.CHECK_ACHIEVEMENT_RED_POINT);
                }
				return;
			}
            // The id range 100621 to 100624 includes both ends.
            if (vo.type == 18 && vo.subtype == 1 && vo.id >= 100621 && vo.id <= 100624)
            {
                Singleton<MedicineMode>.Instance.CheckPurHHHD();
                return;
            }      
            if (vo.id == 100123)
            {
                Singleton<BabyMode>.Instance.CheckBabyHHHD();
                return;
            }
            if (vo.type == 6 && vo.subtype == 15)
            {
                SetYouRedTips();
                return;
            }     
            // Recovery goods with subtypes 1 to 5 stop here; their stock is counted through the
            // ShowShopTip methods instead.
            if (vo.type == (int)GoodsType.Recovery && MedcineSubTypeList.Contains(vo.subtype))
            {
                return;
            }            
            if (isBossBookChips(vo))
            {
                Singleton<BossBookMode>.Instance.DataUpdate(BossBookMode.CHECK_RED_POINT);
                return;
            }
            if ((GoodsType)vo.type == GoodsType.Gem)
            {
                Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_RED_POINT_ALL);
                return;
            }

            // No return here, so a guild animal goods also runs through the lists below.
            if (GuildAnimalList.Contains(goodId))
            {
                Singleton<GuildMode>.Instance.CheckAnimalFeed();
            }


            if (SpiritGoodsList.Contains(goodId))
            {
                Singleton<SpiritMode>.Instance.DataUpdate(SpiritMode.CHECK_SPIRIT_RED_TIPS);
                return;
            }
            if (MaidGoodsList.Contains(goodId))
            {
                Singleton<MaidMode>.Instance.DataUpdate(MaidMode.CHECK_Maid_RED_TIPS);
                return;
            }
            if(RelicGoodsList.Contains(goodId))
            {
                Singleton<RelicMode>.Instance.DataUpdate(RelicMode.UPDATE_RELIC_RED_TIPS);
                return;
            }if(ChargerGoodsList.Contains(goodId))
            {
                Singleton<ChargerMode>.Instance.DataUpdate(Singleton<ChargerMode>.Instance.UPDATE_CHARGER_RED_POINT);
                return;
            }
            if (TemperGoodsList.Contains(goodId))
            {
                Singleton<TemperMode>.Instance.IsOpenTemper = false;
                return;
            }
            if (ClosetGoodsList.Contains(goodId)|| FabaoGoodsList.Contains(goodId))
            {
                Singleton<ClosetMode>.Instance.DataUpdate(ClosetMode.CHECK_RED_POINT);
                return;
            }
            if (FigtAwakeGoodsList.Contains(goodId))
            {
                Singleton<FightAwakeMode>.Instance.DataUpdate(FightAwakeMode.CHECK_FIGHT_AWAKE_RED_POIINT);
                return;
            }
            if (TrumpEvoGoodsList.Contains(goodId))
            {
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CHECK_TRUMP_RED_POINT);
                return;
            }
            // Trump chips refresh both the trump red point and the trump activation red point.
            if (isTrumpChips(vo))
            {
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CHECK_TRUMP_RED_POINT);
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CHECK_TRUMP_ACTIVE_RED_POINT);
                return;
            }
            if (IntensifyGoodsList.Contains(goodId))
            {
                Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_RED_POINT_ALL);
                return;
            }
            if (RefineGoodsList.Contains(goodId))
            {
                Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_RED_POINT_ALL);
                return;
            }
            if (PolishGoodsList.Contains(goodId))
            {
                Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_POLISH_RED_POINT);
                return;
            }
            if (WingGoodsList.Contains(goodId))
            {
                Singleton<WingMode>.Instance.DataUpdate(WingMode.CHECK_WING_RED_POINT);
                return;
            }
            if (MountGoodsList.Contains(goodId)||isMountChips(vo))
            {
                Singleton<MountMode>.Instance.DataUpdate(MountMode.CHECK_MOUNT_RED_POINT);
                return;
            }
		}

        /// <summary>
        /// Each chip test checks item type 20, the GoodsType.Debris value, together with a subtype:
        /// 5 for boss book, 2 for trump, 3 for closet and 4 for mount.
        /// </summary>
        public bool isBossBookChips(SysItemVo info)
        {
            if (info.type == 20 && info.subtype == 5)
            {
                return true;
            }
            return false;
        }

        public bool isTrumpChips(SysItemVo info)
        {
            if (info.type == 20 && info.subtype == 2)
            {
                return true;
            }
            return false;
        }

        public bool isClosetChips(SysItemVo info)
        {
            if (info.type == 20 && info.subtype == 3)
            {
                return true;
            }
            return false;
        }

        public bool isMountChips(SysItemVo info)
        {
            if (info.type == 20 && info.subtype == 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds or refreshes one instance in every index. For an instance already in AllDic, only
        /// the count difference goes into CountDic: an old count of 5 and a new count of 8 add 3. A
        /// new instance adds its full count, creating the CountDic entry if needed.
        /// </summary>
        void AddGoods(PGoods goods, List<uint> list)
        {
            GoodsType type = VoUtils.GetGoodsType(goods);
            
            if (AllDic.ContainsKey(goods.id))
            {
                int goodsCount = goods.count - AllDic[goods.id].count;
                CountDic[goods.goodsId] += goodsCount;
            }
            else
            {
                if (isMarryNeedOrReward(goods.goodsId) && !isShowSort)
                {
                    Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(goods.goodsId, 1);
                }

                if (!CountDic.ContainsKey(goods.goodsId))
                {
                    CountDic[goods.goodsId] = 0;
                }
                CountDic[goods.goodsId] += goods.count;
            }
            // Overwrites any earlier entry for this instance, so AllDic always holds the latest
            // object.
            AllDic[goods.id] = goods;
            switch (type)
            {
                case GoodsType.BossHunPo:
                case GoodsType.Debris:
                    DebrisDic[goods.id] = goods;
                    NeedUpdatePosDic[BagCategory.Debris] = true;
                    reCheckDebrisTips = true;
                    break;
                default:
                    GoodsDic[goods.id] = goods;

                    // If a different instance already holds this slot, it is removed from every
                    // index. Its id goes into list, which UpdateGoodsInfo checks to suppress
                    // new-item handling for goods evicted in the same batch.
                    PGoods oldGood = goodsPosDic.ContainsKey(goods.pos) ? goodsPosDic[goods.pos] : null;
                    if (null != oldGood && oldGood.id != goods.id)
                    {
                        RemoveGoods(oldGood.id);
                        list.Add(oldGood.id);
                    }

                    goodsPosDic[goods.pos] = goods;

                    NeedUpdatePosDic[BagCategory.Item] = true;
                    break;
            }
        }

        public PGoods UpdateGoodsExpire(uint id, uint expire)
        {
            // If the stored expiry has already passed and the template is not equipped, the
            // fast-equip popup is queued one second later. After that the new expiry is stored and
            // the guardian check is rescheduled. Returns null for an unknown id.
            if (AllDic.ContainsKey(id))
            {
                PGoods goods = AllDic[id];
                if (goods.expire < ServerTime.Instance.Timestamp && Singleton<RoleMode>.Instance.IsNotOnEuiped(goods.goodsId))
                {
                    Singleton<GoodsFastEquip>.Instance.AddItemsDelay(goods, 1f);
                }
                goods.expire = expire;
                RecordShouHuExpire(goods);
                return goods;
            }
            return null;
        }

        void RecordShouHuExpire(PGoods goods)
        {
            // Only ride equipment with the SHOUHUSHEN subtype is tracked.
            if (GoodsConst.IsEquip(goods.goodsId))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                if (equipVo.type == (int)EquipModelType.RIDE && equipVo.subtype == (int)EquipSubType.SHOUHUSHEN)
                {
                    if (shouHuItems.ContainsKey(goods.goodsId))
                    {
                        shouHuItems.Remove(goods.goodsId);
                    }
                    shouHuItems.Add(goods.goodsId, goods);
                    // isResetShouHuExpire makes calls within one window share a single check 0.5 s
                    // later; the coroutine clears it when it runs.
                    if (!isResetShouHuExpire)
                    {
                        isResetShouHuExpire = true;
                        vp_Timer.CancelAll("GoodsModeResetShouHuExpire");
                        vp_Timer.In(0.5f, delegate ()
                        {
                            CoroutineManager.StartCoroutine(GoodsModeResetShouHuExpire(), true);
                        }, null);
                    }
                }
            }
        }

        void ItemFirstTisp(PGoods goods)
        {
            // Records only templates 100021 and 100022, keyed by template so the newest instance
            // wins, and starts one ItemFirstTips run 0.5 s later for the batch.
            if (goods.goodsId == 100021 || goods.goodsId == 100022)
            {
                if (ItemFirstTipsList.ContainsKey(goods.goodsId))
                {
                    ItemFirstTipsList.Remove(goods.goodsId);
                }
                ItemFirstTipsList.Add(goods.goodsId, goods);
                if (!IsItemFirstTips)
                {
                    IsItemFirstTips = true;
                    vp_Timer.CancelAll("GoodsModeFirstTips");
                    vp_Timer.In(0.5f, delegate ()
                    {
                        CoroutineManager.StartCoroutine(ItemFirstTips(), true);
                    }, null);
                }
            }
        }

        public void SetCanChangeEquipRedTips()
        {
            // Recomputes isShowCanChangeEquip through CheckCanChangeEquipRedTips, then asks
            // RoleMode to recheck its red tips.
            bool canChange = CheckCanChangeEquipRedTips();
            if (!isShowCanChangeEquip && canChange)
            {
                ShowBubbleEffect = true;
            }
            Singleton<RoleMode>.Instance.DataUpdate(RoleMode.CHECK_RED_TIPS);
        }

        public void CheakAfterSortBag()
        {
            // Queues every bag equipment with EquipPutOnMode and lets it pick better equipment in
            // one pass; UpdateFinalPowerEvent calls this after a sort.
            List<PGoods> list = GetEquipListInBag();
            foreach (PGoods pgood in list)
            {
                Singleton<EquipPutOnMode>.Instance.tipsEquipNewList.Add(pgood);
            }
            Singleton<EquipPutOnMode>.Instance.CheckBetterEquipNew();
        }
        public bool CheckCanChangeEquipRedTips()
        {
            // Clears HasNewEquip and stops at the first bag equipment that CompareOnBodyEquipt
            // accepts; an empty bag gives false.
            List<PGoods> bagEquipList = GetEquipListInBag();
            HasNewEquip = false;
            if (bagEquipList.Count == 0)
            {
                isShowCanChangeEquip = false;
                return false;
            }
            for (int i = 0; i < bagEquipList.Count; i++)
            {
                if (GoodsConst.CompareOnBodyEquipt(bagEquipList[i]))
                {
                    isShowCanChangeEquip = true;
                    return true;
                }
            }
            isShowCanChangeEquip = false;
            return false;
        }

        bool isResetShouHuExpire = false;
        IEnumerator GoodsModeResetShouHuExpire()
        {
            // Yields one frame at a time until the scene has finished loading or changing.
            while (Singleton<MapMode>.Instance.IsFirstInToScene || Singleton<MapMode>.Instance.IsChangingScene)
            {
                yield return 0;
            }
            // Cleared before scanning so that guardians recorded from now on can schedule a new
            // check.
            isResetShouHuExpire = false;
            int serverTime = ServerTime.Instance.Timestamp;
            int nextTime = int.MaxValue;
            List<uint> list = null;
            // Expired entries (expire at or before now) get a time tip and are removed after the
            // loop, because the dictionary cannot change during foreach. The earliest future
            // expiry is tracked at the same time.
            foreach (PGoods goods in shouHuItems.Values)
            {
                if (goods.expire <= serverTime)
                {
                    if (list == null)
                    {
                        list = new List<uint>();
                    }
                    Singleton<GoodsAddTimeTip>.Instance.AddItems(goods);
                    list.Add(goods.goodsId);
                }
                else if (goods.expire < nextTime)
                {
                    nextTime = (int)goods.expire;
                }
            }
            if (list != null)
            {
                foreach (uint goodsId in list)
                {
                    shouHuItems.Remove(goodsId);
                }
            }
            // Example: at now 1000 with expiries 990 and 1300, the first is tipped and removed,
            // and the check runs again in 301 s. With no future expiry, nothing is rescheduled.
            if (nextTime != int.MaxValue)
            {
                float delaySec = nextTime - serverTime;
                vp_Timer.In(delaySec + 1, delegate ()
                {
                    CoroutineManager.StartCoroutine(GoodsModeResetShouHuExpire(), true);
                }, null);
            }
        }

        bool IsItemFirstTips = false;

        IEnumerator ItemFirstTips()
        {
            // Waits for the scene to settle, hands goods other than 100021 and 100022 to the
            // fast-use view, then empties the list.
            while (Singleton<MapMode>.Instance.IsFirstInToScene || Singleton<MapMode>.Instance.IsChangingScene)
            {
                yield return 0;
            }
            foreach (PGoods goods in ItemFirstTipsList.Values)
            {
                if (goods.goodsId != 100021 && goods.goodsId != 100022)
                {
                    Singleton<GoodsFastUseView>.Instance.AddItems(goods);
                }
            }
            ItemFirstTipsList.Clear();
        }

        public bool isSort;
        /// <summary>
        /// Collects ids of new equipment so that a single fight-power request covers the whole
        /// batch.
        /// </summary>
        List<uint> finalPowerListNeedClear = new List<uint>();

        /// <summary>
        /// Main handler for a server goods list. Known instances are removed and re-added, and a
        /// count of 0 leaves them removed. New instances are added with tips, auto-use and
        /// equipment checks. Per-goods feature hooks and category flags run inside the loop, and
        /// the combined notifications are sent once after it.
        /// </summary>
        public void UpdateGoodsInfo(List<PGoods> goodsInfo)
        {
            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];
            List<uint> list = new List<uint>();
            int tempCount = 0;
            foreach (PGoods goods in goodsInfo)
            {
                GoodsType type = VoUtils.GetGoodsType(goods);
                bool handled = false;
                if (AllDic.ContainsKey(goods.id))
                {
                    // preGoods is already out of every index when its count is overwritten below,
                    // so using it to carry the gain does not touch CountDic. Example: 3 becoming 5
                    // shows 2 in GetItemView.
                    PGoods preGoods = AllDic[goods.id];
                    RemoveGoods(goods.id);
                    if (goods.count != 0)
                    {
                        AddGoods(goods, list);
                        if (preGoods.count < goods.count)
                        {
                            preGoods.count = (ushort)(goods.count - preGoods.count);
                            Singleton<GetItemView>.Instance.SetPGoods(preGoods);
                            // If UseOffHook consumed the goods automatically, or the template is
                            // 100021 or 100022, no fast-use prompt is shown.
                            if (UseOffHook(goods) == false && goods.goodsId != 100021 && goods.goodsId != 100022)
                            {
                                Singleton<GoodsFastUseView>.Instance.AddItems(goods);
                            }

                        }
                    }
                    handled = true;
                    Trace(LanguageManager.GetWord("GoodsMode_200") + goods.id + " pos:" + goods.pos);
                }
                // True when an earlier AddGoods in this batch evicted this instance from its slot;
                // such goods skip the guardian record and the new-item prompts below.
                bool isAddGood = list.Contains(goods.id);

                if (!handled && !isAddGood)
                {
                    RecordShouHuExpire(goods);
                }
                // On the first goods update every goods is offered to ItemFirstTisp, which keeps
                // only the two templates it handles.
                if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
                {
                    //首单分两张表展示 码表客户端写死了100021  100022
                    ItemFirstTisp(goods);
                }
                if (!handled && goods.count > 0)
                {
                    Singleton<GetItemView>.Instance.SetPGoods(goods);
                    // A newly arrived guardian ride that is not equipped gets the fast-equip popup
                    // one second later.
                    if (type == GoodsType.Other && !isAddGood && GoodsConst.IsEquip(goods.goodsId))
                    {
                        SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                        if (equipVo.type == (int)EquipModelType.RIDE && equipVo.subtype == (int)EquipSubType.SHOUHUSHEN && Singleton<RoleMode>.Instance.IsNotOnEuiped(goods.goodsId))
                        {
                            Singleton<GoodsFastEquip>.Instance.AddItemsDelay(goods, 1f);
                        }
                    }
                    AddGoods(goods, list);
                    if (!isAddGood && UseOffHook(goods) == false && goods.goodsId != 100021 && goods.goodsId != 100022)
                    {
                        Singleton<GoodsFastUseView>.Instance.AddItems(goods);
                    }
                    Trace(LanguageManager.GetWord("GoodsMode_300") + goods.id + " pos:" + goods.pos);
                    // New equipment that fails CheckEquipIdentify is queued for the power check,
                    // unless a batch is already pending or EquipPutOnView exists and is active.
                    if (GoodsConst.IsEquip(goods.goodsId) && !Singleton<EquipPutOnMode>.Instance.CheckEquipIdentify(goods))
                    {
                        if (!isShowEquipNewTips)
                        {
                            if (Singleton<EquipPutOnView>.Instance.gameObject != null)
                            {
                                if (!Singleton<EquipPutOnView>.Instance.gameObject.activeSelf)
                                {
                                    finalPowerListNeedClear.Add(goods.id);
                                    Singleton<EquipPutOnMode>.Instance.tipsEquipNewList.Add(goods);
                                }
                            }
                            else
                            {
                                finalPowerListNeedClear.Add(goods.id);
                                Singleton<EquipPutOnMode>.Instance.tipsEquipNewList.Add(goods);
                            }

                        }
                    }
                }
                CheckGoodsToFunction(goods);
                UpdateFlagsFunc(type, updateFlags, goods);
            }

            // Sends one request per batch. isShowEquipNewTips stays true until
            // UpdateFinalPowerEvent handles the result, and while it is true later batches neither
            // queue nor request.
            if (finalPowerListNeedClear.Count > 0 && !isShowEquipNewTips)
            {
                isShowEquipNewTips = true;
                Singleton<GoodsControl>.Instance.RequestCalcFight((int)CalcFightType.GOODS_NEW, finalPowerListNeedClear);
                finalPowerListNeedClear.Clear();
            }

            // These steps run after the whole batch even when the list is empty, and UPDATE_GOODS
            // is the last event sent. isShowSort is cleared here, so it suppresses the treasure
            // popup only for a batch processed while it was set.
            isSort = false;
            Singleton<ConstellationMode>.Instance.isUpdateShowTips = true;
            Singleton<ConstellationMode>.Instance.IsShowArrow = true;
            Singleton<ConstellationMode>.Instance.SetRedTips();
            checkOtherModeUpdate(updateFlags);
            isShowSort = false;
            if (HasNewEquip)
            {
                SetCanChangeEquipRedTips();
            }
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateFinalPowerEvent()
        {
            // isShowBagFinalTips and isShowEquipTips are left as they are and fire on every call.
            // The after-sort and new-equipment flags are cleared once they have been handled.
            if (isShowBagFinalTips)
            {
                DataUpdate(UPDATE_FINALPOWER_BY_BAG);
            }

            if (isShowEquipTips)
            {
                DataUpdate(UPDATE_FINALPOWER_CLICK);
            }
            if (isShowEquipTipsAfterSort)
            {
                CheakAfterSortBag();
                isShowEquipTipsAfterSort = false;
            }
            if (isShowEquipNewTips)
            {
                Singleton<EquipPutOnMode>.Instance.CheckBetterEquipNew();
                isShowEquipNewTips = false;
            }
        }
        public void UpdatePowerPolishOridentify()
        {
            // Only the identify flag is cleared after firing; the polish and identify-five flags
            // fire on every call while set.
            if (isShowEquipPolish)
            {
                DataUpdate(UPDATE_FINALPOWER_BY_POLISH);
            }
            //强化也会进入该条件
            if (isShowEquipIdentify)
            {
                isShowEquipIdentify = false;
                DataUpdate(UPDATE_FINALPOWER_BY_IDENTIFY);
            }
            //增加换装的可能性
            if (isShowEquipIdentify5)
            {
                DataUpdate(UPDATE_FINALPOWER_BY_IDENTIFY_FIVE);
            }
        }

        public void UpdatePowerInBagEquip()
        {
            isUpdateEquipNewByPowerFin = true;
        }

        public bool isShowBagFinalTips;
        public bool isShowEquipTips = false;
        public bool isShowEquipNewTips = false;
        public bool isShowEquipTipsAfterSort = false;
        public bool isShowEquipPolish = false;
        public bool isShowEquipIdentify = false;
        public bool isShowEquipIdentify5 = false;
        public bool isUpdateEquipNewByPowerFin = false;


        /// <summary>
        /// UseOffHook sets each flag and count together with its auto-use request, and UseSuccess
        /// shows the message and resets them.
        /// </summary>
        public bool IsAutoUseOffHook_Time = false;
        public bool IsAutoUseOffHook_Vip = false;
        public bool IsAutoUseOffHook_Double = false;
        public bool IsAutoUseOffHook_Three = false;
        public int ON_HOOK_TIME_Count = 0;
        public int HOOK_VIP_Count = 0;
        public int HOOK_DOUBLE_Count = 0;
        public int HOOK_THREE_Count = 0;
        /// <summary>
        /// Auto-uses off-hook time items so that the total stays within 20 hours. Example for
        /// 100242 with remainTime 18600 s: 5 full hours plus 10 minutes round up to 6. With 30
        /// held, the count is first capped to 20, then to 20 minus 6, so 14 are used. Other
        /// templates return false at once.
        /// </summary>
        bool UseOffHook(PGoods goods)
        {
            if (goods.goodsId != 100242 && goods.goodsId != 100309 && goods.goodsId != 100310 && goods.goodsId != 100311)
            {
                return false;
            }
            RoleOffHookInfoMsg_3_57 msg = Singleton<OffHookMode>.Instance.info;
            if (msg == null)
            {
                return false;
            }

            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            // The bag count is read twice and capped at 20.
            int good_count = getGoodsCountInBag(goods.goodsId) > 20 ? 20 : getGoodsCountInBag(goods.goodsId);
            int hasMoreHour = 0;
            int good_hour = 0;
            if (goods.goodsId == 100242)
            {
                hasMoreHour = (int)(msg.remainTime) / 3600;
                good_hour = (int)(msg.remainTime - hasMoreHour * 3600) / 60;
                if (good_hour > 0)
                {
                    hasMoreHour += 1;
                }
                if (good_count > 20 - hasMoreHour)
                {
                    good_count = 20 - hasMoreHour;
                }
                if (hasMoreHour == 20)
                {
                    good_count = 0;
                }
            }
            // These templates are also capped by the current off-hook time. Example: the item
            // already adds 2 h and remainTime is 5 h 30 min, which rounds up to 6. Holding 10
            // gives 10 plus 2 above 6, so 4 are used. A negative result from these subtractions is
            // stopped by the check for a count above zero.
            if (goods.goodsId == 100309 || goods.goodsId == 100310 || goods.goodsId == 100311)
            {
                hasMoreHour = (int)(Singleton<OffHookMode>.Instance.GetItemAddRemainTime(goods.goodsId)) / 3600;
                good_hour = (int)(Singleton<OffHookMode>.Instance.GetItemAddRemainTime(goods.goodsId) - hasMoreHour * 3600) / 60;
                int cur_max_hour = (int)(msg.remainTime) / 3600;
                int cur_max_hour_minute = (int)(msg.remainTime - cur_max_hour * 3600) / 60;
                if (cur_max_hour_minute > 0)
                {
                    cur_max_hour += 1;
                }
                if (good_hour > 0)
                {
                    hasMoreHour += 1;
                }
                if (good_count > 20 - hasMoreHour)
                {
                    good_count = 20 - hasMoreHour;
                }

                //超过挂机时间 可购买的次数
                if (good_count + hasMoreHour > cur_max_hour)
                {
                    good_count = cur_max_hour - hasMoreHour;
                }
                if (cur_max_hour == hasMoreHour)
                {
                    good_count = 0;
                }
                if (hasMoreHour == 20)
                {
                    good_count = 0;
                }
            }

            if (good_count > 0)
            {
                switch (goods.goodsId)
                {
                    case 100242:
                        ON_HOOK_TIME_Count = good_count;
                        IsAutoUseOffHook_Time = true;
                        break;
                    case 100309:
                        HOOK_VIP_Count = good_count;
                        IsAutoUseOffHook_Vip = true;
                        break;
                    case 100310:
                        HOOK_DOUBLE_Count = good_count;
                        IsAutoUseOffHook_Double = true;
                        break;
                    case 100311:
                        HOOK_THREE_Count = good_count;
                        IsAutoUseOffHook_Three = true;
                        break;
                }
                // A single use and a batch use go through different GoodsControl calls.
                if (good_count == 1)
                {
                    Singleton<GoodsControl>.Instance.UseGoods(goods.id);
                }
                else
                {
                    Singleton<GoodsControl>.Instance.UseGoodsMany(goods.id, (ushort)good_count);
                }
            }
            // True means the goods was sent for automatic use, so UpdateGoodsInfo skips the
            // fast-use prompt.
            return (good_count > 0);
        }
        

        void UpdateFlagsFunc(GoodsType type, bool[] updateFlags, PGoods goods)
        {
            // GiftBag, Recovery and Consumable share the consumable flag. Contract sets
            // ContractMode's flag directly instead of an entry in the array. Pet items also set
            // the Fabao flag whatever their type.
            switch (type)
            {
                case GoodsType.Consumable:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.GiftBag:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.Material:
                    updateFlags[(int)UpdateCode.Update_Category_Materials] = true;
                    break;
                case GoodsType.Recovery:
                    updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                    break;
                case GoodsType.Gem:
                    updateFlags[(int)UpdateCode.Update_Category_Rune] = true;
                    break;
                case GoodsType.Other:
                    updateFlags[(int)UpdateCode.Update_Category_Other] = true;
                    break;
                case GoodsType.Contract:
                    Singleton<ContractMode>.Instance.IsNeedUpdateTips = true;
                    break;
                case GoodsType.BossHunPo:
                    updateFlags[(int)UpdateCode.Update_Category_Hunpo] = true;
                    break;
                case GoodsType.Debris:
                    updateFlags[(int)UpdateCode.Update_Category_Debris] = true;
                    break;
                case GoodsType.Medicine:
                    updateFlags[(int)UpdateCode.Update_Category_Medicine] = true;
                    break;
            }
            if (Singleton<TrumpMode>.Instance.IsPetItem(goods.goodsId))
            {
                updateFlags[(int)UpdateCode.Update_Category_Fabao] = true;
            }
        }

        public void DeleteGoods(List<uint> ids, byte repos)
        {
            // Deletions from any other repository are ignored.
            if (repos != GOODS_REPOS && repos != CHIP_REPOS)
            {
                return;
            }
            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];
            if (ids.Count > 0)
            {
                bool find = false;
                foreach (uint id in ids)
                {
                    if (AllDic.ContainsKey(id))
                    {
                        PGoods goods = AllDic[id];
                        Trace(LanguageManager.GetWord("GoodsMode_400") + id + " pos:" + goods.pos);
                        GoodsType type = VoUtils.GetGoodsType(goods);
                        RemoveGoods(goods.id);
                        UpdateFlagsFunc(type, updateFlags, goods);
                        find = true;
                    }
                }
                // Events are sent only if at least one id was found in AllDic. Unlike
                // UpdateGoodsInfo, UPDATE_GOODS goes out before the category events.
                if (find)
                {
                    DataUpdate(UPDATE_GOODS);
                    checkOtherModeUpdate(updateFlags);
                }
            }
        }

        /// <summary>
        /// Turns the category flags gathered during a batch into recheck flags on other modes and
        /// DataUpdate events, so each category is announced once per batch.
        /// </summary>
        void checkOtherModeUpdate(bool[] updateFlags)
        {
            if (updateFlags[(int)UpdateCode.Update_Category_Fabao])
            {
                Singleton<TrumpMode>.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_PET_GOODS);
                DataUpdate(UPDATE_OTHER_GOODS);
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Rune])
            {
                Singleton<RuneMode>.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_RUNE);
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Materials])
            {
                DataUpdate(UPDATE_GRID);
            }

            // 治疗药
            if (updateFlags[(int)UpdateCode.Update_Category_Medicine])
            {
                Singleton<MedicineMode>.Instance.checkMedicineTips();
                DataUpdate(UPDATE_MEDICINE);
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Other])
            {
                Singleton<WingMode>.Instance.NeedReCheckTips = true;
                Singleton<AlchemyMode>.Instance.NeedStrenCheckTips = true;
                Singleton<TemperMode>.Instance.NeedCheckTips = true;
                Singleton<PrimordialSpiritModel>.Instance.NeedUpdateShowTips = true;
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Hunpo])
            {
                Singleton<BossBookMode>.Instance.UpdateHhhd();
                DataUpdate(UPDATE_BossHunpo);
            }

            if (updateFlags[(int)UpdateCode.Update_Category_Debris])
            {
                Singleton<MountMode>.Instance.checkCanAcitveMountTips();
            }

        }

        public int getGoodsCountInBag(uint goodsId, int bind = -1)
        {
            // With bind below zero the cached total is returned. Otherwise instances whose bind
            // equals the given value are summed: holding 4 with bind 0 and 6 with bind 1, passing
            // 1 returns 6.
            if (bind < 0 && CountDic.ContainsKey(goodsId))
            {
                return CountDic[goodsId];
            }

            int result = 0;
            foreach (PGoods pgoods in AllDic.Values)
            {
                if (pgoods.goodsId == goodsId)
                {
                    if (pgoods.bind == bind)
                    {
                        result += pgoods.count;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Dirty flags for the three ShowShopTip checks. Each check recomputes only while its flag
        /// is set and clears the flag after every call.
        /// </summary>
        public bool checkRedMedcine = true;
        List<PGoods> BagRedMedcine = new List<PGoods>();
        List<PGoods> BagBlueMedcine = new List<PGoods>();
        List<PGoods> BagTrumpMedcine = new List<PGoods>();

        public bool checkTrumpMedcine = true;
        public bool checkBlueMedcine = true;
        public bool isSellRedMedcine;
        public bool isSellBlueMedcine;
        public bool isSellTrumpMedcine;
        bool EnoughRedMed = false;
        bool EnoughBlueMed = false;
        bool EnoughTrumpMed = false;

        public int RedMedCineCount = 0;
        public int BlueMedCineCount = 0;
        public int TrumpMedCineCount = 0;
        public bool canUseZhufu = true;
        /// <summary>
        /// Recounts only while red medicine is marked as sold; subtype 1 is red, 4 is trump and 5
        /// is blue.
        /// </summary>
        public void SetRedMedCount()
        {
            if (isSellRedMedcine)
            {
                BagRedMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 1);
                RedMedCineCount = GetCanUseCountInMedList(BagRedMedcine);
            }
        }
        public void SetTrumpMedCount()
        {
            if (isSellTrumpMedcine)
            {
                BagTrumpMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 4);
                TrumpMedCineCount = GetCanUseCountInMedList(BagTrumpMedcine);
            }

        }
        public void SetBlueMedCount()
        {
            if (isSellBlueMedcine)
            {
                BagBlueMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 5);
                BlueMedCineCount = GetCanUseCountInMedList(BagBlueMedcine);
            }


        }

        /// <summary>
        /// From level 20, fewer than 10 usable red medicines means not enough, and an auto-buy is
        /// tried. It is skipped only when the bag is full and none are held. Example: 7 usable in a
        /// 50-of-55 bag starts a buy and returns false. Below level 20 the previous result is
        /// returned.
        /// </summary>
        public bool ShowShopTip()
        {
            if (checkRedMedcine)
            {
                if (MeVo.instance.Level >= 20)
                {
                    BagRedMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 1);
                    RedMedCineCount = GetCanUseCountInMedList(BagRedMedcine);
                    if (RedMedCineCount < 10)
                    {
                        EnoughRedMed = false;
                        if (goodsPosDic.Count >= capacity && RedMedCineCount == 0)
                        {
                            EnoughRedMed = false;
                        }
                        else
                        {
                            AutoButDrugs(!EnoughRedMed, GoodsConst.AutoUseType.HP);
                        }

                    }
                    else
                    {
                        EnoughRedMed = true;
                    }
                }

            }
            checkRedMedcine = false;
            return EnoughRedMed;
        }

        public bool ShowShopTip2()
        {
            if (checkTrumpMedcine)
            {
                // The trump check also requires the player's groupTrumpList to exist.
                if (MeVo.instance.Level >= 20 && (MeVo.instance.groupTrumpList != null))
                {
                    BagTrumpMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 4);
                    TrumpMedCineCount = GetCanUseCountInMedList(BagTrumpMedcine);
                    if (TrumpMedCineCount < 10)
                    {
                        EnoughTrumpMed = false;
                        if (goodsPosDic.Count >= capacity && TrumpMedCineCount == 0)
                        {
                            EnoughTrumpMed = false;
                        }
                        else
                        {
                            AutoButDrugs(!EnoughTrumpMed, GoodsConst.AutoUseType.PetHP);
                        }

                    }
                    else
                    {
                        EnoughTrumpMed = true;
                    }
                }
            }
            checkTrumpMedcine = false;
            return EnoughTrumpMed;
        }

        public bool ShowShopTip3()
        {
            if (checkBlueMedcine)
            {
                if (MeVo.instance.Level >= 20)
                {
                    BagBlueMedcine = GetPGoodsByTypeNew(GoodsType.Recovery, 5);
                    BlueMedCineCount = GetCanUseCountInMedList(BagBlueMedcine);
                    if (BlueMedCineCount < 10)
                    {
                        EnoughBlueMed = false;
                        if (goodsPosDic.Count >= capacity && BlueMedCineCount == 0)
                        {
                            EnoughBlueMed = false;
                        }
                        else
                        {
                            AutoButDrugs(!EnoughBlueMed, GoodsConst.AutoUseType.MP);
                        }

                    }
                    else
                    {
                        EnoughBlueMed = true;
                    }
                }

            }
            checkBlueMedcine = false;
            return EnoughBlueMed;
        }
        /// <summary>
        /// Goods whose item level is above the player's level are not counted; goods with no item
        /// row are counted. Example: at level 25, 3 of level 30 and 5 of level 10 give 5.
        /// </summary>
        int GetCanUseCountInMedList(List<PGoods> list)
        {
            int result = 0;

            SysItemVo item = null;
            for (int i = 0; i < list.Count; i++)
            {
                item = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].goodsId);
                if (item != null && item.lvl > MeVo.instance.Level)
                {
                    continue;
                }
                else
                {
                    result += list[i].count;
                }
            }
            return result;
        }

        bool reCheckDebrisTips = true;
        bool showDebrisTips = false;

        /// <summary>
        /// 碎片合成提示 （背包碎片中任意一种碎片满足合成需求）
        /// </summary>
        public bool ShowDebrisTips()
        {
            // Recomputed only after AddGoods or RemoveGoods has touched debris, stopping at the
            // first stack that can be composed.
            if (reCheckDebrisTips)
            {
                reCheckDebrisTips = false;
                showDebrisTips = false;
                foreach (PGoods good in DebrisDic.Values)
                {
                    if (ShowCombinTips(good.goodsId))
                    {
                        showDebrisTips = true;
                        break;
                    }
                }
            }
            return showDebrisTips;
        }

        /// <summary>
        /// 碎片合成图标显示
        /// 总数量 / 合成数量 为整数  且 碎片ID-1 材料足够  没有达到首领碎片上限都可以合成
        /// </summary>
        public bool ShowCombinTips(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            // Closet debris whose composed item maps to a closet that isForeverCloset reports is
            // never offered; all other debris go to CheckDebirsComposite.
            if (GoodsConst.isClosetDebris(goodsId))
            {
                Dictionary<uint, uint> gDic = BaseDataMgr.instance.getCompositeRelations();
                if (gDic.ContainsKey(goodsId))
                {
                    SysItemVo composeVo = BaseDataMgr.instance.GetDataById<SysItemVo>(gDic[goodsId]);
                    uint closetId = Singleton<ClosetMode>.Instance.getClosetIdFromItemOhter(composeVo);
                    if (Singleton<ClosetMode>.Instance.isForeverCloset(closetId))
                    {
                        return false;
                    }
                }
            }
           return Singleton<GoodsMode>.Instance.CheckDebirsComposite(goodsId);
        }

        void AutoButDrugs(bool isAuto, GoodsConst.AutoUseType autoType)
        {
            List<PGoods> autoList = new List<PGoods>();
            // Selects the candidate id array and the currently held stock for the requested
            // medicine kind; the HP values are the defaults.
            uint[] goodList = Auto_AddHp_Goods;
            switch (autoType)
            {
                case GoodsConst.AutoUseType.HP:
                    goodList = Auto_AddHp_Goods;
                    autoList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsType.Recovery, 1);
                    break;
                case GoodsConst.AutoUseType.MP:
                    goodList = Auto_AddMp_Goods;
                    autoList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsType.Recovery, 5);
                    break;
                case GoodsConst.AutoUseType.PetHP:
                    goodList = Auto_PetHp_Goods;
                    autoList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsType.Recovery, 4);
                    break;
            }
            if (isAuto)
            {
                // The HP auto-buy setting controls both player HP and pet HP, and the MP setting
                // controls MP.
                if ((Singleton<SystemSettingMode>.Instance.AutoBuyHp && autoType == 0)
                    || (Singleton<SystemSettingMode>.Instance.AutoBuyMp && autoType == GoodsConst.AutoUseType.MP)
                     || (Singleton<SystemSettingMode>.Instance.AutoBuyHp && autoType == GoodsConst.AutoUseType.PetHP))
                {
                    SysItemVo autoVo = null;
                    var lvl = 0;
                    foreach (uint gid in goodList)
                    {
                        var tem = BaseDataMgr.instance.getGoodsVo(gid);
                        // int.Parse throws if a row's other field is not an integer.
                        int level = int.Parse(tem.other);
                        // Keeps the candidate with the highest parsed level strictly below the
                        // player's level; a later equal level replaces an earlier one. Example:
                        // levels 80, 60, 40, 20, 1 at player level 50 pick the level-40 item.
                        if (MeVo.instance.Level > level && lvl <= level)
                        {   
                            lvl = level;
                            if (autoList.Find(o => o.goodsId == tem.id) != null && goodsPosDic.Count >= capacity)
                            {
                                autoVo = tem;
                            }
                            else
                            {
                                autoVo = tem;
                            }
                        }
                    }

                    if (autoVo != null)
                    {
                        int hasCount = 0;
                        foreach (PGoods pg in autoList)
                        {
                            hasCount += pg.count;
                        }
                        // Buys 100 of the chosen item when the bag has a free slot or any medicine
                        // of this kind is already held.
                        if (goodsPosDic.Count < capacity || hasCount != 0)
                        {
                            Singleton<ShopMode>.Instance.AutoBuyMedcineByID((uint)autoVo.id, 100);
                        }
                    }
                }
            }
        }

        public bool CheckDebirsComposite(uint goodsId)
        {
            SysItemVo gvo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (gvo == null)
            {
                return false;
            }
            // Only debris with cost 1 can be composed.
            if (gvo.type == (int)GoodsType.Debris && gvo.cost == 1)
            {
                // Subtype 1 reads the needed count from its own formula's second number: a formula
                // that parses to [x, 10] with 12 held gives true.
                if (gvo.subtype == 1)
                {
                    int count = getGoodsCountInBag(goodsId);
                    int[] formula = StringUtils.GetArrayStringToInt(gvo.formula);//需求数量写在公式中
                    if (formula != null && formula.Length > 1)
                    {
                        int needcount = formula[1];
                        if (count >= needcount)
                        {
                            return true;
                        }
                    }

                    return false;
                }

                // Other subtypes look up the composed item through the composite relations and
                // read the needed count from the second number of that item's formula.
                Dictionary<uint, uint> cDic = BaseDataMgr.instance.getCompositeRelations();
                if (cDic == null || cDic.Count == 0)
                {
                    return false;
                }
                uint cComposeId = cDic.ContainsKey((uint)gvo.id) ? cDic[(uint)gvo.id] : 0;
                if (cComposeId == 0)
                {
                    return false;
                }
                SysItemVo composeVo = BaseDataMgr.instance.getGoodsVo(cComposeId);
                if (composeVo == null)
                {
                    return false;
                }
                int[] composeFormula = StringUtils.GetArrayStringToInt(composeVo.formula);
                int needcount2 = composeFormula[1];
                int cCount = getGoodsCountInBag(goodsId);
                if (cCount >= needcount2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///一键合成HHHD上的碎片
        /// </summary>
        public void compositeAllDebris()
        {
            // Composes every Fabao subtype 4 or Gem subtype 2 stack as many times as its count
            // allows, then reports the total.
            uint totalArtifact = 0;
            HashSet<string> combinedKeys = new HashSet<string>();
            foreach (PGoods good in AllDic.Values)
            {
                SysItemVo info = BaseDataMgr.instance.getGoodsVo(good.goodsId);
                if (info != null && (info.type == (int)GoodsType.Fabao && info.subtype == 4 || info.type == (int)GoodsType.Gem && info.subtype == 2))
                {

                    //碎片合成多元素新道具
                    Dictionary<uint, uint> cDic = BaseDataMgr.instance.getCompositeRelations();
                    if (cDic.Count == 0)
                    {
                        continue;
                    }
                    uint cComposeId = cDic.ContainsKey((uint)info.id) ? cDic[(uint)info.id] : 0;
                    if (cComposeId == 0)
                    {
                        continue;
                    }
                    SysItemVo composeVo = BaseDataMgr.instance.getGoodsVo(cComposeId);
                    if (composeVo == null)
                    {
                        continue;
                    }
                    int[] formula = StringUtils.GetArrayStringToInt(composeVo.formula);
                    int needcount = formula[1];
                    // The key joins template id and bind, so each template and bind pair is
                    // composed once even when it spans several instances.
                    if (!combinedKeys.Add(good.goodsId + "_" + good.bind))
                    {
                        continue;
                    }
                    int count = getGoodsCountInBag(good.goodsId, good.bind);
                    // count / needcount is integer division, which already floors: 25 held with 10
                    // needed gives 2 combines and adds 2 to the total.
                    float dvalue = count / needcount;
                    uint cCountUp = (uint)Math.Floor(dvalue);
                    if (cCountUp != 0)
                    {
                        totalArtifact = totalArtifact + cCountUp;
                        // The bind flag is passed on as true only when bind equals 1.
                        Singleton<GoodsControl>.Instance.combineGoods(cComposeId, (uint)dvalue, good.bind == 1 ? true : false);
                    }
                }
            }
            // The total is shown even when it is 0.
            MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_100"), totalArtifact));
        }

        public void UpdateQuickBuyInfo(GoodsBuyQuicklyMsg_5_12 msg)
        {
            // Forwards the quick-buy reply to listeners as UPDATE_QUICK_BUY.
            DataUpdate(UPDATE_QUICK_BUY);
        }

        private void Trace(string str)
        {
        }

        public void UseSuccess(uint id, ushort restCount)
        {
            // Listeners receive the used id and the remaining count first. Then each off-hook flag
            // that UseOffHook raised is reported with its count and reset.
            GoodsUseVO vo = new GoodsUseVO(id, restCount);
            DataUpdateWithParam(ITEM_USE_SUCCESS, vo);

            if (Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Time)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_500"), Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count, Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count));
                Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count = 0;
                Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Time = false;
            }
            if (Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Vip)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_600"), Singleton<GoodsMode>.Instance.HOOK_VIP_Count, Singleton<GoodsMode>.Instance.HOOK_VIP_Count));
                Singleton<GoodsMode>.Instance.HOOK_VIP_Count = 0;
                Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Vip = false;
            }
            if (Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Double)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_700"), Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count, Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count));
                Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count = 0;
                Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Double = false;
            }
            if (Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Three)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_800"), Singleton<GoodsMode>.Instance.HOOK_THREE_Count, Singleton<GoodsMode>.Instance.HOOK_THREE_Count));
                Singleton<GoodsMode>.Instance.HOOK_THREE_Count = 0;
                Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Three = false;
            }
            Singleton<MountMode>.Instance.UpdateSoulIdByMallMode();
        }

        public void UpdateBuyAndUseItem()
        {
            // Compares the LuckyCount snapshot with the current LUCK attribute. If it changed and
            // is below 100, the message shows the gain (current minus snapshot). If it is 100 or
            // more, a capped message is shown. If it did not change, a no-gain message is shown.
            // Each message shows the uses times 100, so 3 uses show 300.
            if (Singleton<GoodsMode>.Instance.LuckyCount != MeVo.instance.GetAttrValueById((uint)AttributeType.LUCK))
            {
                if (MeVo.instance.GetAttrValueById((uint)AttributeType.LUCK) < 100)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsMode_900") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount + LanguageManager.GetWord("GoodsMode_1000") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount * 100 + LanguageManager.GetWord("GoodsMode_1100") + (MeVo.instance.GetAttrValueById((uint)AttributeType.LUCK) - Singleton<GoodsMode>.Instance.LuckyCount) + LanguageManager.GetWord("GoodsMode_1200"));
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsMode_1300") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount + LanguageManager.GetWord("GoodsMode_1400") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount * 100 + LanguageManager.GetWord("GoodsMode_1500") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount + LanguageManager.GetWord("GoodsMode_1600"));
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsMode_1700") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount + LanguageManager.GetWord("GoodsMode_1800") + Singleton<GoodsMode>.Instance.UseLuckyMedcineCount * 100 + LanguageManager.GetWord("GoodsMode_1900"));
            }
            DataUpdate(UPDATE_BUTANDUSEITEM);
        }
        //把药制作道具的类型组存储并初始化，如果需要添加其它药的种类则添加一个类表项
        static public List<uint> IntensifyGoodsList = new List<uint> { 100001, 100002, 100003, 100004, 100005, 100014 };
        /// <summary>
        /// CheckGoodsToFunction routes goods by membership in these lists, following the order of
        /// its checks. Adding an id to a list sends that goods to the matching mode's red-tip
        /// refresh.
        /// </summary>
        static public List<uint> RefineGoodsList = new List<uint> { 100006, 100007, 100008, 100009, 100010, 100015 };
        static public List<uint> PolishGoodsList = new List<uint> { 100012, 100016 };
        static public List<uint> MountGoodsList = new List<uint> { 100047, 100048, 100049 };
        static public List<uint> FigtAwakeGoodsList = new List<uint> { 100100, 100101, 100102, 100103, 370001, 140000, 140001, 140002, 140003 };
        static public List<uint> SpiritGoodsList = new List<uint> { 100092, 100093, 100094, 100095, 100096, 100097, 100098, 100099 };
        static public List<uint> MaidGoodsList = new List<uint> { 100115, 100116, 100117, 100118, 100119, 100120, 100121, 100122, };
        static public List<uint> FabaoGoodsList = new List<uint> { 100029, 100030, 100031 };
        static public List<uint> ClosetGoodsList = new List<uint> { 100023, 100024, 100025 };
        static public List<uint> IdentifyGoodsList = new List<uint> { 100019, 100020 };
        static public List<uint> TrumpEvoGoodsList = new List<uint> { 100050, 100051, 100052, 100053, 100054 };
        static public List<uint> WingGoodsList = new List<uint> { 100039, 100040, 100041, 100042 };
        static public List<uint> RelicGoodsList = new List<uint> { 100107, 100108, 100109, 100110, 100111, 100112, 100113, 100114 };

        static public List<uint> ChargerGoodsList = new List<uint> { 102010, 102011, 102012, 102013, 102014, 102015, 102016, 102017, 102018, 102019, };
        static public List<uint> TemperGoodsList = new List<uint> { 102000, 102001, 102002, 102003, 102004,102005,102006,102007,102008,102009 };
        /// <summary>
        /// Recovery subtypes skipped by CheckGoodsToFunction; subtypes 1, 4 and 5 are also the
        /// stocks counted by the medicine checks.
        /// </summary>
        static public List<int> MedcineSubTypeList = new List<int> { 1,2,3,4,5 };

        /// <summary>
        /// Membership triggers GuildMode's animal feed check; the routing in CheckGoodsToFunction
        /// then continues to the lists after it.
        /// </summary>
        static public List<uint> GuildAnimalList = new List<uint> {100625};

    }
}
