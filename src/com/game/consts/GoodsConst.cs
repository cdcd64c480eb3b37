/*
 * Provides the numeric constants for storage locations, equipment slots, quality levels, item
 * types and fixed item ids, together with static helpers that classify an item id, resolve its
 * name, icon and quality color, check costs and compute combat power. Classification mostly asks
 * BaseDataMgr whether a table row exists for the id, but IsEquip is only a range test on the id
 * itself. Equipment stats are built by GetEquipProperty and CalEquipProp, which add base, refine,
 * rune, strengthen, appraise and polish bonuses into one PropertyConst dictionary. CalcFightPoint
 * turns any such dictionary into one rounded score, and the strengthen, reborn, polish, mark and
 * refine power getters each fill a dictionary from RoleMode state before calling it. Wallet and
 * bag counts come from MeVo and GoodsMode, and they drive the cost checks and the choice of
 * auto-use potion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using com.game.data;
using com.game.manager;
using com.game.module.Constellation;
using com.game.module.Contract;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using game.module.Alchemy.Reborn;
using PCustomDataType;
using Confirm = com.game.Public.Confirm;

namespace com.game.consts
{
    /// <summary>
    /// Every member is a constant, a nested enum, a static field or a static method, so callers use
    /// the class without creating an instance.
    /// </summary>
    public class GoodsConst
    {
        //物品仓库位置
        public const int REPOS_BAG = 1;
        /// <summary>
        /// Apart from 0, GetGoodsRepos only ever returns REPOS_BAG, REPOS_EQUIP or
        /// REPOS_CONSTELLATION.
        /// </summary>
        public const int REPOS_EQUIP = 2;
        public const int REPOS_STORE = 3;
        public const int REPOS_DEBRIS = 4;
        /// <summary>
        /// 轻功对象
        /// </summary>
        public const int REPOS_LIGHT_WEAPON = 7;
        public const int REPOS_FASHION = 8;//时装
        /// <summary>
        /// GetGoodsRepos returns this value for an instance found in ConstellationMode.equipList.
        /// </summary>
        public const int REPOS_CONSTELLATION = 9;//星图装备
        public const int REPOS_MARRAYRING = 10;//婚戒
        public const int REPOS_PETEQUIP = 11;//宝宝装备
        public const int REPOS_JIEZHI = 12;//约定
        public const int REPOS_IMPRESS_BAG = 13;//刻印背包
        public const int REPOS_IMPRESS_EQUIP = 14;//刻印装备栏位
        // 1_常规装备、2_时装、3_神器、4_翅膀、5_婚戒、6_护符（定偏）、7_守护
        public enum EquipType
        {
            Common = 1,
            Fashion = 2,
            GodWeapon = 3,
            Wing = 4,
            Marry_Ring = 5,
            Amulet = 6,
             ShouHu = 7,
        }

        /// <summary>
        /// 神器子类型：1_进阶、2_转化
        /// </summary>
        public enum WingSubType
        {
            Advanced = 1,
            Transformation = 2,
        }
        public enum TrumpGoodsSubType
        {
            /// <summary>
            /// isTrumpExpItem accepts an item only when its subtype is this value and its type is
            /// TYPE_TRUMP.
            /// </summary>
            exp = 1,
            debris = 2,
            skillBook = 3,
            pet = 6
        }
        /// <summary>
        /// 碎片子类型
        /// </summary>
        public enum DebrisSubType
        {
            equipt = 1,
            pet = 2,
            /// <summary>
            /// isClosetDebris accepts this subtype only when the item type is
            /// GoodsType.DEBRISGOODS.
            /// </summary>
            fashion = 3,
            other = 4,
        }
        /// <summary>
        /// 元素物品类型
        /// </summary>
        public enum PowerGoodsType
        {
            gold = 1,
            wood = 2,
            water = 3,
            fire = 4,
            earth = 5,
            /// <summary>
            /// Each debris code is its element code plus 10, for example wood 2 becomes wood_debris
            /// 12.
            /// </summary>
            gold_debris = 11,
            wood_debris = 12,
            water_debris = 13,
            fire_debris = 14,
            earth_debris = 15,
            exp = 99,
        }
        /// <summary>
        /// 兑换物品子类型：
        /// 2_过期兑换物品
        /// </summary>
        public const int SUBTYPE_EXPIRE_EXCHANGE = 2;
        /// <summary>
        /// 分解材料子类型 装备
        /// </summary>
        public const int SubtypeDebirsEquipt = 1;
        /// <summary>
        /// 分解材料子类型 时装
        /// </summary>
        public const int SubtypeDebirsFashion = 3;
        //99子类型
        public enum Goods99SubType
        {
            money = 2,//现金
            exp = 3,//经验
	    }
        public enum OtherSubType
        {
            petEvlove = 1, //宝物进化
            /// <summary>
            /// isClosetItem accepts this subtype only when the item type is GoodsType.OTHERGOODS.
            /// </summary>
            closet = 8, //衣橱物品
            /// <summary>
            /// IsNameColorChangeCard accepts this subtype only when the item type is
            /// GoodsType.OTHERGOODS.
            /// </summary>
            NameColorChange = 10,//名字颜色改变卡
            contract = 14,//契约丹
        }
        /// <summary>
        /// 材料subtype 1_碎片、2_分解材料、3_技能材料（神器书）
        /// </summary>
        //1_碎片、2_分解材料、3_技能、5_商店出售的经验道具、6_宝宝资质材料、7_宝宝洗练材料、8_坐骑材料、9_神兵材料、10_刻印精魄或合成材料或刻印副本色子 11_金能碎片 12_木能碎片 13_水能碎片
        // 14_火能碎片 15_土能碎片  16_金能分解材料 17_木能分解材料 18_水能分解材料
        // 19_火能分解材料 20_土能分解材料  21_斗印碎片 22_斗印精粹 23_斗印分解材料 24_斗魂技能书	
        public const int TYPE_COMMON = 0;
        public const int TYPE_PET = 3;			// 宝宝达摩界面将神器材料记为宝宝材料
        public const int SUBTYPE_COMMON = 0;	// 没有子类型
        /// <summary>
        /// 位置类型：1_武器、2_头盔、3_铠甲、4_靴子、5_项链、6_戒指, 7_腰带、8_鞋子、9_护肩、10_手套、12_翅膀
        /// </summary>
        public const int POS_WEAPON = 1;
        public const int POS_HELMET = 2;
        public const int POS_ARMOUR = 3;
        public const int POS_PANTS = 4;
        public const int POS_NECKLACE = 5;
        public const int POS_RING = 6;
        public const int POS_BELT = 7;
        public const int POS_SHOE = 8;
        public const int POS_SHOULDER = 9;
        public const int POS_GLOVE = 10;
        /// <summary>
        /// Slot codes 1 to 10 are the common slots that IsCommonEquip(byte) accepts. Wing, marriage
        /// ring, guardian, fashion and medal slots fall outside that range, so they never count
        /// toward the strengthen or refine set bonus.
        /// </summary>
        public const int POS_WING = 12;
        public const int POS_MARRY_RING = 13;
        public const int POS_SHOU_HU = 14;
        //时装
        public const int POS_FASHION = 11;
        /// <summary>
        /// In equipSortList, medal comes after shoe and before wing, which gives it layout index
        /// 10.
        /// </summary>
        public const int POS_MEDAL = 99;
        /// <summary>
        /// 装备颜色 1_白、2_绿、3_蓝、4紫、5_橙、6_红
        /// </summary>
        public const int WHITE = 1;
        public const int GREEN = 2;
        public const int BLUE = 3;
        public const int PURPLE = 4;
        public const int ORANGE = 5;
        public const int RED = 6;
        /// <summary>
        /// Quality codes 1 to 7 index the quality color arrays at code minus 1, so PINK 7 reads the
        /// last entry.
        /// </summary>
        public const int PINK = 7;
        /// <summary>
        /// 属性类型
        /// </summary>
        public const int PET_EQUIP = 3;                         // 宝物装备
        public const int ROLE_EQUIP = 0;                        // 玩家装备
        public const int SMELT_GOODS = 3;           		    // 属性材料
        /// <summary>
        /// GetEquipStrenFightPoint and GetAllEquipRefineFightPoint use this threshold. Their
        /// minimum-level set bonus is added only when at least this many common-slot layouts are
        /// counted.
        /// </summary>
        public const int CommonEquipCount = 10;			        // 普通装备数
        /// <summary>
        /// isTrumpExpItem compares an item row's type field with this value.
        /// </summary>
        public const int TYPE_TRUMP = 5;                        // 宝物物品
        public const int TYPE_TRUMP_TRUMP = 6;                  // 宝物材料
        /// <summary>
        /// 元素类型
        /// </summary>
        public const int ITEM_TYPE_POWER = 8;                  // 元素物品 
        /// <summary>
        /// 物品
        /// </summary>
        public const uint ACTIVITY_POINT_ID = 900028;           // 活跃度
        /// <summary>
        /// The same id is also the first entry of STRN_GOODS_LIST.
        /// </summary>
        public const uint STREN_GOODS_ID = 100001;           // 强化材料id
        public const uint SUN_STONE = 100095;
        public const uint EXP_GOODS_ID = 900000;           // 经验id
        /// <summary>
        /// GetItemNumAndTypeById reads this id, BIND_DIAM_GOODSID, GOLD_GOODS_ID and MAGIC_CRYSTAL
        /// from the MeVo wallet; every other id is counted in the bag.
        /// </summary>
        public const uint DIAM_GOODS_ID = 900001;           // 钻石
        public const uint BIND_DIAM_GOODSID = 900002;           // 绑钻
        /// <summary>
        /// isGoldEnough opens the get-it guide for this id when gold is short and no money bag item
        /// is held.
        /// </summary>
        public const uint GOLD_GOODS_ID = 900003;           // 金币
        public const uint MAGIC_CRYSTAL = 900004;           // 魔法水晶Id
        public const uint SKILL_POINT = 900005;           // 技能点
        public const uint BLACK_COIN = 900022;              //黑市货币
        public const uint BLACK_REFRESH_ID = 100012;               //黑市刷新道具
        public const uint SD_GOODS_ID = 100238;
        public const int OFFHOOK_TIME = 100060;            // 离线挂机时间道具
        public const uint POLISH_ID = 100008;           // 打磨id
        public const uint POLISH_LOCK_ID = 100009;           // 打磨锁id
        public const uint MARK_SUMMON_GOODS_ID = 100064;           //印记祭灵
        public const uint MARK_TRUMP_SUMMON_GOODS_ID = 100065;           //印记宝物祭灵
        public const uint ZIFU_EXP_GOODS_ID = 900047;           // 祭灵经验id

        public const uint ID_IDENTIFY = 100019;           // 鉴定灵契id
        public const uint ID_IDENTIFY_AGAIN = 100020;           // 再次鉴定灵契id

        public const uint JINGJIE_DAN_ID = 120000;           // 精界丹id
        /// <summary>
        /// On a gold shortfall, isGoldEnough looks for this item in the bag. If it is there, its
        /// detail view opens instead of the gold guide.
        /// </summary>
        public const uint QIAN_DAI_ZI = 400027;           // 钱袋子
        public const uint SKILL_STUDY_POINT = 900024;           // 道法技能点id
        public const uint SKILL_PET_POINT = 900005;           // 灵宝技能点id
        public const uint GUILD_DEVOTE = 900013;            // 公会贡献度
        public const uint FUHUO_GOODS_ID = 100055;        // 复活

        public const uint LAN_PING_ID = 100130;           // 兰屏id

        public const uint LEVEL_UP_GOODS = 900166;              //久经沙场成长值
        public const uint SOUL_GET_GOODS = 900009;              //达人点

        public const uint FAME_GOODS_ID = 900033;              //声望值

        public const uint STARMAZE_GOODS_ID = 100296;              //星盘碎片ID

        public const uint Equip_ZhuanXi_Goods1 = 100062;			// 装备转换材料
        public const uint Equip_ZhuanXi_Goods2 = 100062;			// 装备转换材料

        public const uint CLOSET_FUMO_GOODS = 100580;               //衣橱附魔外观
        public const uint CLOSET_FABAOFUMO_GOODS = 100581;          //衣橱法宝附魔外观

        public const uint Equip_ZhuanZhi_Goods1 = 100063;			// 装备转职材料(羽翼丹)
        public const uint Equip_ZhuanZhi_Goods2 = 100064;			// 装备转职材料(概率丹)
        public const uint Equip_ZhuanZhi_Goods3 = 100065;			// 装备转职材料(改变丹)
        public const uint FIGHT_SPRIT_SKILL_GOODS_ID = 100575;      //战斗精灵技能书
        public const uint SUN_MEDICINE = 100136;                //药水
        public const uint ANGER_MEDICINE = 100135;              //药水
        public const uint ON_HOOK_TIME = 100242;                //可用离线时间
        public const uint HOOK_VIP = 100309;                    //离线挂机VIP代金券
        public const uint HOOK_DOUBLE = 100310;                 //离线挂机双倍代金券
        public const uint HOOK_THREE = 100311;                  //离线挂机三倍代金券
        public const uint FLYSHOE_ID = 100240;                  //远行鞋id
        public const uint ZHUFUYOU_ID = 100017;
        public const uint ACHIEVEMENT_ITEM_ID = 900006;         // 成就点id
        // 经验卡
        public const uint GOODS_EXP_CARD = 100314;
        public const uint GOODS_EXP_CARD_HALF = 100313;

        //姻缘
        public const uint GOODS_LOVE_ZHONGZI = 100123;

        //自动吃药
        public const uint Auto_AddHp_GoodId1 = 100129;
        /// <summary>
        /// Each group of five ids below fills one of the arrays Auto_AddHp_Goods, Auto_AddMp_Goods
        /// or Auto_PetHp_Goods, in the same order. GetAutoEatGoodsId scans those arrays for the
        /// highest-level usable potion.
        /// </summary>
        public const uint Auto_AddHp_GoodId2 = 100128;
        public const uint Auto_AddHp_GoodId3 = 100127;
        public const uint Auto_AddHp_GoodId4 = 100126;
        public const uint Auto_AddHp_GoodId5 = 100125;

        public const uint Auto_AddMp_GoodId1 = 100134;
        public const uint Auto_AddMp_GoodId2 = 100133;
        public const uint Auto_AddMp_GoodId3 = 100132;
        public const uint Auto_AddMp_GoodId4 = 100131;
        public const uint Auto_AddMp_GoodId5 = 100130;

        public const uint Auto_PetHp_GoodId1 = 100298;
        public const uint Auto_PetHp_GoodId2 = 100299;
        public const uint Auto_PetHp_GoodId3 = 100300;
        public const uint Auto_PetHp_GoodId4 = 100301;
        public const uint Auto_PetHp_GoodId5 = 100302;

        //公会攻城战
        public const uint Guild_Siege_GoodsId = 100066;

        //情人节
        public const uint CANDY = 100286;//糖果
        public const uint FIREWORKS = 100287;//烟火

        //结婚免费道具
        public const uint MARRYFREE_1 = 100333;
        public const uint MARRYFREE_2 = 100334;
        public const uint MARRYFREE_3 = 100335;
        public const uint MARRYFREE_4 = 100336;
        //刻印
        public const uint IMPRESS_CHIP = 900030;        //刻印碎片
        public const uint IMPRESS_ESSENC = 900029;                //刻印精粹
        public const uint IMPRESS_XUNBAO = 100236;      //刻印寻宝道具
        public const uint STAR_STONE = 100297;                  //星灵东宫子Id
        /// <summary>
        /// 钱袋子购买ID
        /// </summary>
        public const uint QIAN_DAI_ZI_SHOP_ID = 400;
        
        /// <summary>
        /// 钱袋子绑钻抽奖购买ID
        /// </summary>
        public const uint QIAN_DAI_ZI_BANGZUAN_SHOP_ID = 409;
        
        /// <summary>
        /// 钱袋子植物Id
        /// </summary>
        public const uint QIAN_DAI_ZIP_ID = 400027;
        
        /// <summary>
        /// 鞭炮物品Id
        /// </summary>
        public const uint XIAO_LABA_ID = 900144;

		/// <summary>
		/// 星图Id
		/// </summary>
		public const uint StarMap = 100010;

		/// <summary>
		/// 挖宝Id
		/// </summary>
		public const uint WabaoItemId = 100021;

		/// <summary>
		/// 挖宝珍品道具Id
		/// </summary>
		public const uint WabaoRareId = 100022;

		/// <summary>
		/// 元宝
		/// </summary>
		public const uint INGOT_ID = 900035;

        //药水类型
        /// <summary>
        /// 气血药水
        /// </summary>
        public const byte MEDICINE_TYPE_HURT = 1;

        /// <summary>
        /// 法力药水
        /// </summary>
        public const byte MEDICINE_TYPE_ATT_MAX = 2;

        /// <summary>
        /// 法攻药水
        /// </summary>
        public const byte MEDICINE_TYPE_HP = 3;

        /// <summary>
        /// 物抗药水
        /// </summary>
        public const byte MEDICINE_TYPE_DEF_P = 4;

        /// <summary>
        /// 魔抗药水
        /// </summary>
        public const byte MEDICINE_TYPE_DEF_M = 5;

        /// <summary>
        /// 药水种类数量修改此变量时注意协议PGoods.MEDICINETYPE_FIELD_NUMBER随之修改 
        /// </summary>
        public const byte MEDICINE_TYPE_NUM = 5;
        /// <summary>
        /// 急速药水
        /// </summary>
        public const uint GOODS_LUCK_MEDICINE = 5;

        /// <summary>
        /// Sets the display order of equipment slots. EquipVoPos2Index maps a slot code to its
        /// index in this list and EquipIndex2VoPos maps an index back, so reordering the list
        /// changes every layout index. For example, POS_HELMET (2) sits at index 5. POS_FASHION is
        /// not in the list.
        /// </summary>
        public static List<int> equipSortList = new List<int>(){
            GoodsConst.POS_WEAPON,
            GoodsConst.POS_SHOULDER,
            GoodsConst.POS_ARMOUR,
            GoodsConst.POS_BELT,
            GoodsConst.POS_PANTS,
            GoodsConst.POS_HELMET,
            GoodsConst.POS_NECKLACE,
            GoodsConst.POS_GLOVE,
            GoodsConst.POS_RING,
            GoodsConst.POS_SHOE,
            GoodsConst.POS_MEDAL,
            GoodsConst.POS_WING,
            GoodsConst.POS_MARRY_RING,
            GoodsConst.POS_SHOU_HU
            };
        #region object method

        #region 静态属性
        /// <summary>
        /// 资源id对应的品质效果颜色数组
        /// </summary>
        private static readonly Color[] QUALITY_COLOR = new Color[]
            {
                ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR ,
                ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR
            };

        /// <summary>
        /// 资源id对应的品质颜色值数组(用于文本颜色识别)
        /// </summary>
        private static readonly string[] QUALITY_COLOR_FORMAT = new string[]
            {
                "[FFFFFF]{0}[-]", "[1aba00]{0}[-]", "[0ea4cf]{0}[-]",
                "[c400e1]{0}[-]", "[f96900]{0}[-]", "[ee0001]{0}[-]", "[ff95bd]{0}[-]"
            };

        /// <summary>
        /// 资源id对应的品质效果颜色数组
        /// </summary>
        private static readonly Color[] QUALITY_HIGH_COLOR = new Color[]
            {
                ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR ,
                ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR
            };

        /// <summary>
        /// 资源id对应的品质颜色值数组(用于文本颜色识别)
        /// </summary>
        private static readonly string[] QUALITY_HIGH_COLOR_FORMAT = new string[]
            {
                "[FFFFFF]{0}[-]", "[1aba00]{0}[-]", "[0ea4cf]{0}[-]",
                "[c400e1]{0}[-]", "[f96900]{0}[-]", "[ee0001]{0}[-]", "[ff95bd]{0}[-]"
            };

        //确认返回
        private static Confirm.ClickCallback m_isTrue = null;

        public static List<uint> DAILT_GOODS_LIST = new List<uint>()
        {
            EXP_GOODS_ID,
            GOLD_GOODS_ID
        };

        public static List<uint> STRN_GOODS_LIST = new List<uint>()
        {
            100001,
            100002,
            100003,
            100004,
            100005
        };

        public static List<uint> PET_GOODS_LIST = new List<uint>()
        {
            100050,
            100051,
            100052,
            100053,
            100054
        };

        public static List<uint> CHANGE_GOODS_LIST = new List<uint>()
        {
            100100,
            100101,
            100102,
            100103
        };

        public static List<uint> MOUNT_GOODS_LIST = new List<uint>()
        {
            100047,
            100048,
            100019
        };

        public static List<uint> REFINE_GOODS_LIST = new List<uint>()
        {
            100006,
            100007,
            100008
        };

        public static List<uint> RUNE_GOODS_LIST = new List<uint>()
        {
            100039,
            100040,
            100041,
            100042
        };

        public static List<uint> POLISH_GOODS_LIST = new List<uint>()
        {
            100012,
            100013
        };

        public static List<uint> AMAID_GOODS_LIST = new List<uint>()
        {
            100115,
            100116,
            100117,
            100118,
            100119,
            100120,
            100121,
            100122
        };

        public static List<uint> RELIC_GOODS_LIST = new List<uint>()
        {
            100107,
            100108,
            100109,
            100110,
            100111,
            100112,
            100113,
            100114,
        };
        #endregion

        /// <summary>
        /// 根据装备部位获取装备名称
        /// </summary>
        /// <returns>The equip pos name.</returns>
        /// <param name="pos">Position.</param>
        public static string GetEquipPosName(int pos)
        {
            // Builds the language key by appending the slot code to the prefix, so slot 3 becomes
            // "Equip.Pos3".
            return LanguageManager.GetWord("Equip.Pos" + pos);
        }

        public static string GetPetEquipPosName(int pos)
        {
            // Uses the same key scheme as GetEquipPosName, but with the "PetEquip.Pos" prefix.
            return LanguageManager.GetWord("PetEquip.Pos" + pos);
        }
        /// <summary>
        /// 宝宝装备布局的index
        /// </summary>
        /// <returns>装备部位名称.</returns>
        /// <param name="index">Index.</param>
        public static string GetEquipIndexName(int index)
        {
            // Takes a layout index, not a slot code. Index 0 resolves through equipSortList to
            // POS_WEAPON and then to the key "Equip.Pos1". An index outside the list throws from
            // the List indexer.
            return LanguageManager.GetWord("Equip.Pos" + EquipIndex2VoPos(index));
        }

        public static int EquipVoPos2Index(int pos)
        {
            // IndexOf returns -1 for a slot that is not in equipSortList, for example POS_FASHION
            // (11).
            return equipSortList.IndexOf(pos);
        } 

        public static int EquipIndex2VoPos(int index)
        {
            // The list holds 14 slots, so any index outside 0 to 13 throws
            // ArgumentOutOfRangeException.
            return equipSortList[index];
        } 
        /// <summary>
        /// 获取物品的类型
        /// </summary>
        public static ItemType getItemType(uint goodsId)
        {
            // The order of checks decides the result. An id found in several tables takes the
            // first match: trump table, then item table, then the equipment id range, then medal,
            // then wardrobe. Medal and wardrobe are reached only for ids that have no item row and
            // lie outside 10001 to 99999.
            if (IsTrump(goodsId))
            {
                return ItemType.Trump;
            }
            else if (IsBaseGoods(goodsId))
            {
                return ItemType.BaseGoods;
            }
            else if (IsEquip(goodsId))
            {
                return ItemType.Equip;
            }
            else if (IsMedal(goodsId))
            {
                return ItemType.Medal;
            }
            else if (IsWardrobe(goodsId))
            {
                return ItemType.Wardrobe;
            }
            // An id found in no table also ends here, so a BaseGoods result does not prove that an
            // item row exists.
            return ItemType.BaseGoods;
        }

        /// <summary>
        /// 读取物品或装备icon
        /// </summary>
        public static string GetIcon(uint goodsId)
        {
            string icon;

            // Ids in the equipment range read the equip table and all other ids read the item
            // table. The chosen table must have a row for the id, because vo is dereferenced
            // without a null check.
            if (IsEquip(goodsId))
            {
                SysEquipVo vo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsId);
                icon = vo.icon.ToString();
            }
            else
            {
                var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                icon = vo.icon.ToString();
            }

            return icon;
        }

        public static bool IsMedal(uint goodsId)
        {
            SysMedal vo = BaseDataMgr.instance.GetDataById<SysMedal>(goodsId);

            // Returns true only when the medal table has a row for this id.
            return vo != null;
        }

        /// <summary>
        /// This is a pure range test with no table lookup. Every id from 10001 to 99999 counts as
        /// equipment, whether or not an equip row exists.
        /// </summary>
        public static bool IsEquip(uint goodsId)
        {
            //大于一万，小于是个位数的
            return goodsId > 10000 && goodsId < 100000;
        }

        public static bool IsCommonEquip(uint goodsId)
        {
            SysEquipVo equipVo;
            // Resolves the equip row and tests its slot code, narrowed to byte. An id with no
            // equip row is not common.
            equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsId);
            if (equipVo != null)
            {
                return IsCommonEquip((byte)equipVo.pos);
            }
            return false;
        }

        public static bool IsCommonEquip(byte equipPos)
        {
            // Slot codes 1 to 10 are common. A code of 0, or any code above 10 such as wing 12,
            // returns false.
            if(equipPos <= 10 && equipPos > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsWardrobe(uint goodsId)
        {
            // Returns true when the wardrobe table has a row for the id, whatever range the id is
            // in.
            var vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(goodsId);
            return vo != null;
        }

        public static bool IsBaseGoods(uint goodsId)
        {
            // Returns true when the item table has a row for the id; getItemType relies on this to
            // tell base goods from equipment.
            var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return vo != null;
        }

        public static bool IsTrump(uint goodsId)
        {
            // Returns true when the trump table has a row for the id. getItemType checks this
            // before every other table.
            var vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(goodsId);
            return vo != null;
        }

        public static bool isTrumpExpItem(uint goodsId)
        {
            SysItemVo itemVo;
            itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            // Looks up the item row and passes it to the overload below, which returns false for a
            // null row.
            return isTrumpExpItem(itemVo);
        }
        public static bool isTrumpExpItem(SysItemVo itemVo)
        {
            // Both conditions must hold: item type TYPE_TRUMP (5) and subtype
            // TrumpGoodsSubType.exp (1).
            if (itemVo != null && itemVo.type == GoodsConst.TYPE_TRUMP && itemVo.subtype == (int)GoodsConst.TrumpGoodsSubType.exp)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是否是时装
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public static bool isFashion(uint equipId)
        {
            // Only ids in the equipment range are checked against the wardrobe table. A wardrobe
            // row under an id outside 10001 to 99999 is therefore not a fashion here, although
            // IsWardrobe would accept it.
            if (!IsEquip(equipId))
            {
                return false;
            }

            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(equipId);

            return vo != null;
        }


        /// <summary>
        /// 判断是否是衣橱物品
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool isClosetItem(uint goodsId)
        {
            // A missing row returns false before the type and subtype are compared.
            var vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (vo == null)
            {
                return false;
            }
            return vo.type == (int)GoodsType.OTHERGOODS && vo.subtype == (int)OtherSubType.closet;
        }

        public static bool isClosetDebris(uint goodsId)
        {
            var vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (vo == null)
            {
                return false;
            }
            // Closet debris means the debris item type combined with the fashion debris subtype
            // (3).
            return vo.type == (int)GoodsType.DEBRISGOODS && vo.subtype == (int)DebrisSubType.fashion;
        }

        /// <summary>
        /// 是否播放动画
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool isShowPreview(uint goodsId)
        {
            var vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (vo == null)
            {
                return false;
            }
            // Any show value other than the string "0" asks for a preview.
            if (vo.show != "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否是昵称变色卡
        /// </summary>
        public static bool IsNameColorChangeCard(uint goodsId)
        {
            var vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (vo == null)
            {
                return false;
            }
            return vo.type == (int)GoodsType.OTHERGOODS && vo.subtype == (int)OtherSubType.NameColorChange;
        }

        public static SysEquipVo GetEquipVoById(uint Id)
        {
            // Id is the instance id (PGoods.id), not the goods id. The matching worn piece's
            // goodsId then selects the equip row. Only RoleMode.equipList is searched, and null
            // comes back when no worn piece matches.
            List<PGoods> equipDatas = Singleton<RoleMode>.Instance.equipList;
            SysEquipVo equipVo = null;
            foreach(PGoods item in equipDatas)
            {
                if(item.id == Id)
                {
                    equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                    break;
                }
            }
            return equipVo;
        }

        public static PGoods GetEquipPGoodsInfoByGoodsId(uint goodsId)
        {
            // Calls BuildEquipPGoodsInfo with the default transform level, transform exp and
            // appraise list. The result is a new single-count PGoods, not the player's own copy.
            return BuildEquipPGoodsInfo(goodsId);
        }

        public static int[] GetGoodsOrEquipColorTypes(int goodsId)
        {
            // Returns {color, type, subtype}. The item table is tried first, then the equip table,
            // and an id in neither gives {WHITE, 0, 0}.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo((uint)goodsId);
            if (goodsVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo((uint)goodsId);
                if (equipVo == null)
                {
                    return new int[]{GoodsConst.WHITE, 0, 0};
                }
                return new int[]{equipVo.color, equipVo.type, equipVo.subtype};
            }
            return new int[]{goodsVo.color, goodsVo.type, goodsVo.subtype};
        }

        public static bool GetNameColor(uint goodsId, out string name, out Color color)
        {
            // Tries the item row first, then the equip row. The quality code indexes QUALITY_COLOR
            // at color minus 1, so the row's color must be between 1 and 7. An unknown id gives an
            // empty name, gray and false.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipVo == null)
                {
                    name = string.Empty;
                    color = Color.gray;
                    return false;
                }
                name = equipVo.name;
                color = QUALITY_COLOR [equipVo.color - 1];
                return true;
            }
            name = goodsVo.name;
            color = QUALITY_COLOR [goodsVo.color - 1];
            return true;
        }
        public static bool GetNameColor(uint goodsId, out string name, out string color)
        {
            // Uses the same lookup order as the Color overload, but takes the tag string from
            // ColorUtils.ColorStrings. An unknown id gets the gray tag "[7c7c7c]".
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo != null)
            {
                name = goodsVo.name;
                color = ColorUtils.ColorStrings[goodsVo.color - 1];
                return true;
            }
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
            if (equipVo != null)
            {
                name = equipVo.name;
                color = ColorUtils.ColorStrings[equipVo.color - 1];
                return true;
            }
            name = string.Empty;
            color =  "[7c7c7c]";
            return false;
        }

        /// <summary>
        /// 获取颜色高品质
        /// </summary>
        /// <param name="goodsId">道具ID</param>
        /// <returns>颜色值</returns>
        public static Color GetColor(uint goodsId)
        {
            string name;
            Color color;
            // The name is discarded. Any id without an item or equip row comes back gray.
            if (GetNameColor(goodsId, out name, out color))
            {
                return color;
            }
            return Color.gray;
        }

        public static Color ConvertColor(int color, bool needHigh = false)
        {
            // Out-of-range codes are guarded here, unlike in GetNameColor. Codes 1 to 7 map to
            // entry code minus 1 (5 reads index 4), and anything else gives ColorConst.GRAY_COLOR.
            // needHigh selects the parallel QUALITY_HIGH_COLOR array instead.
            if (color > 0 && color <= QUALITY_COLOR.Length)
            {
                if (needHigh)
                {
                    return QUALITY_HIGH_COLOR[color - 1];
                }
                return QUALITY_COLOR[color - 1];
            }
            return ColorConst.GRAY_COLOR;
        }

        public static string ConvertColorFormat(int color, bool needHigh = false)
        {
            // Returns a format string with a {0} slot, meant for string.Format. Codes outside 1 to
            // 7 get a gray wrapper of the same shape, so callers can format the result the same
            // way.
            if (color > 0 && color <= QUALITY_COLOR_FORMAT.Length)
            {
                if (needHigh)
                {
                    return QUALITY_HIGH_COLOR_FORMAT[color - 1];
                }
               return QUALITY_COLOR_FORMAT[color - 1];
            }
            return "[7c7c7c]{0}[-]";
        }

        public static PGoods GetEquipPGoodsInfoById(uint id)
        {
            // The search order decides which copy wins if one instance id appears in several
            // lists: worn equipment first, then bag equipment, then star-map equipment, then
            // RoleMode.otherList. A null result means the id was found in none of them.
            PGoods vo = null;
            //先去角色身上找
            vo = Singleton<RoleMode>.Instance.equipList.Find(delegate(PGoods g) {  return g.id == id;});
            //再去背包里面找
            if (vo == null)
            {
                vo = Singleton<GoodsMode>.Instance.GetEquipListInBag().Find(delegate(PGoods g) {  return g.id == id;});
            }
            //再去星图装备里找
            if (vo == null)
            {
                vo = Singleton<ConstellationMode>.Instance.equipList.Find(delegate(PGoods g) { return g.id == id; });
            }
            //最后找其他装备
            if (vo == null)
            {
                vo = Singleton<RoleMode>.Instance.otherList.Find(delegate(PGoods g) {  return g.id == id;});
            }
            return vo;
        }

        /// <summary>
        /// 构建一个基于现有装备物品的服务器接收的数据结构
        /// </summary>
        /// <returns>The equip P goods info.</returns>
        /// <param name="goodsId">物品id.</param>
        /// <param name="transLvl">转化等级.</param>
        /// <param name="transExp">转化经验.</param>
        /// <param name="appraiseAttr">评鉴属性集合.</param>
        public static PGoods BuildEquipPGoodsInfo(uint goodsId, byte transLvl = 0, byte transExp = 0, List<PEquipAppraise> appraiseAttr = null)
        {

            // Creates a detached PGoods with count 1 and exactly one PEquip entry, so later code
            // that reads equip[0] works on it. appraiseAttr is assigned only when a list is
            // supplied; otherwise the PEquip is left as constructed.
            PGoods goodsInfo = new PGoods();
            goodsInfo.goodsId = goodsId;
            goodsInfo.count = 1;
            
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PEquip equip = new PEquip();
            equip.transLvl = transLvl;
            equip.transExp = transExp;
            
            if(appraiseAttr != null)
            {
                equip.appraiseAttr = appraiseAttr;
            }
            goodsInfo.equip.Add(equip);

            return goodsInfo;
        }

        /// <summary>
        /// 获取当前穿着的装备
        /// </summary>
        /// <param name="pos">Position.</param>
        public static PGoods GetEquipByPos(byte pos)
        {
            // Scans the current equipment set. An entry with no PEquip data is skipped even when
            // its pos matches, so the method returns null unless a filled entry holds that slot.
            List<PGoods> equipsOnBody = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            foreach (PGoods equip in equipsOnBody)
            {
                if (equip.equip.Count== 0)
                {
                    continue;
                }
                if (equip.pos == pos)
                {
                    return equip;
                }
            }
            return null;
        }

        /// <summary>
        /// 身上装备，查看每件属性
        /// </summary>
        /// <returns></returns>
        public static SysEquipVo GetEquipBuyPos(int pos)
        {
            List<PGoods> equipsOnBody = Singleton<RoleMode>.Instance.GetCurEquipSetList();

            // Unlike GetEquipByPos, entries without equip data are not skipped. The first entry
            // whose pos matches is used, and its goodsId resolves the equip row.
            PGoods equipInfo = equipsOnBody.Find(delegate(PGoods g) { return g.pos == pos; });
            if (equipInfo != null)
            {
                return BaseDataMgr.instance.GetDataById<SysEquipVo>(equipInfo.goodsId);   
            }
            return null;
        }

        /// <summary>
        /// 获得时装上的物品
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static SysSkillBaseVo GetSelfFashionOrGodWeaponSkill(uint pos)
        {
            PGoods equip = Singleton<RoleMode>.Instance.getEquipByPos(pos, MeVo.instance.EquipSet);
            if (equip == null)
            {
                return null;
            }

            return null;
		}

        /// <summary>
        /// 检查是否有足够的金币
        /// </summary>
        /// <returns><c>true</c>, if gold enough was ised, <c>false</c> otherwise.</returns>
        /// <param name="gold">Gold.</param>
        /// <param name="callback">Callback.</param>
        public static bool isGoldEnough(int gold, Confirm.ClickCallback callback = null)
        {
            // Returns false whenever the cost is more than the current gold. If a money bag item
            // is in the bag, its detail view opens and the callback does not run. Only when no
            // money bag is held does the gold guide open, and the callback then runs at once,
            // before the player does anything.
            if (gold > MeVo.instance.gold)
            {
                var qdz = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId (QIAN_DAI_ZI);
                if (qdz != null) {
                    Singleton<GoodsDetailView>.Instance.OpenView(qdz);
                } else {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(GOLD_GOODS_ID, true);	
                    if (callback != null)
                    {
                        callback();
                    }
                }
				return false;
            }
            return true;
        }

        /// <summary>
        /// 检查是否有足够的钻石
        /// </summary>
        /// <returns><c>true</c>, if gold enough was ised, <c>false</c> otherwise.</returns>
        /// <param name="diam">Gold.</param>
        /// <param name="callback">Callback.</param>
        public static bool isDiamEnough(int diam, Confirm.ClickCallback callback = null, StoreShopConst.MoneyType type = StoreShopConst.MoneyType.Diam_Bind_First)
        {
            // Which balance is compared depends on the money type. The default Diam_Bind_First is
            // resolved by MeVo.GetMoneyByType.
            uint diamNum = MeVo.instance.GetMoneyByType(type);
            if (diam > diamNum)
            {
                // On a shortfall, a two-button alert is shown and false is returned straight away.
                // The callback runs later, and only if the first button is clicked, after a UI
                // guide is opened. The second button's handler is empty.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsConst_800"), "SELECT_ONE", delegate()
                {
                    UIGuideConst.openByUIGuideID(41, null);
                    if (callback != null)
                    {
                        callback();
                    }
                }, LanguageManager.GetWord("GoodsConst_900"), delegate()
                {
                }, LanguageManager.GetWord("GoodsConst_1000"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据强化装备等级算出的装备当前的加成基础值
        /// </summary>
        /// <returns>The equip addition property.</returns>
        /// <param name="baseValue">Base value.</param>
        /// <param name="equip">Equip.</param>
        /// <param name="equipPos">装备布局.</param>
        public static int getEquipAdditionProperty(uint baseValue, SysEquipVo equipVo, PEquipPos equipPos)
        {
            // Without a slot layout, the base value is scaled by the color row's effect
            // percentage: base 200 with effect 150 gives 300. With a layout, the strengthen row
            // for the layout's stren level adds a flat per-slot amount, increment[pos - 1].
            if (equipPos == null)
            {
                SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);

                return (int)(baseValue * colorVo.effect / 100.0f);
            }
            else
            {
                SysStrenthVo strenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)equipPos.stren);
                // The layout's pos must be 1 or more and inside the increment array, and a
                // strengthen row must exist for the layout's stren level.
                return (int)baseValue + strenthVo.increment[equipPos.pos - 1];
            }

        }
            

        /// <summary>
        /// 获取装备属性名称
        /// </summary>
        /// <returns>The equip property name.</returns>
        /// <param name="goodsId">Goods identifier.</param>
        /// <param name="isMergeAtkName">If set to <c>true</c> is merge atk name.</param>
        public static string GetEquipPropertyName(uint goodsId, bool isMergeAtkName = false)
        {
            // Reads the first stren_type entry, so the id must have an equip row with a non-empty
            // stren_type.
            SysEquipVo vo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsId);
            //装备强化属性作用的是装备第一个属性
            return PlayerConst.getPropertyNameById((PropertyConst)vo.stren_type[0], isMergeAtkName);
        }

        /// <summary>
        /// 判断是否是影响第二视野的属性
        /// </summary>
        /// <returns><c>true</c>, if equip property two was ised, <c>false</c> otherwise.</returns>
        /// <param name="property">属性.</param>
        public static bool isEquipPropertyTwo(PropertyConst property)
        {
            // Returns true only for the physical and magic attack maxima.
            return property == PropertyConst.att_m_max || property == PropertyConst.att_p_max;
        }

        /// <summary>
        /// 获取装备属性值类型为int
        /// </summary>
        /// <returns>The equip property to int.</returns>
        /// <param name="equipVo">Equip vo.</param>
        /// <param name="py">属性常量.</param>
        public static uint GetEquipPropertyToInt(SysEquipVo equipVo, PropertyConst py)
        {
            // Covers the seven base stats. Any other property, such as luck, returns 0.
            uint result = 0;
            switch (py)
            {
                case PropertyConst.hp:
                    result = equipVo.hp;
                    break;
                case PropertyConst.def_m:
                    result = equipVo.def_m;
                    break;
                case PropertyConst.def_p:
                    result = equipVo.def_p;
                    break;
                case PropertyConst.att_p_max:
                    result = equipVo.att_p_max;
                    break;
                case PropertyConst.att_m_max:
                    result = equipVo.att_m_max;
                    break;
                case PropertyConst.att_p_min:
                    result = equipVo.att_p_min;
                    break;
                case PropertyConst.att_m_min:
                    result = equipVo.att_m_min;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 转生属性战力
        /// </summary>
        /// <returns></returns>
        public static uint GetEquipTransFightPoint()
        {
            // All seven base stats start at 0, so the dictionary always has keys and
            // CalcFightPoint never takes its early zero return.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            dic[PropertyConst.hp] = 0;
            dic[PropertyConst.def_p] = 0;
            dic[PropertyConst.def_m] = 0;
            dic[PropertyConst.att_p_max] = 0;
            dic[PropertyConst.att_m_max] = 0;
            dic[PropertyConst.att_p_min] = 0;
            dic[PropertyConst.att_m_min] = 0;
            // Iterates RoleMode.equipList, whereas GetEquipStrenFightPoint uses the current
            // equipment set.
            foreach(PGoods equip in Singleton<RoleMode>.Instance.equipList)
            {
                // Pieces with no equip entry have no reborn exp and are skipped.
                if (equip.equip.Count == 0)
                {
                    continue;
                }
                // The multiplier is the reborn exp minus one, and pieces at 1 or below add
                // nothing. For example, reborn exp 3 on a piece with hp 100 adds 200 hp.
                int value = (int)RebornMode.GetRebornExp(equip) - 1;
                if (value <= 0) continue;

                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(equip.goodsId);
                
                int add = (int)equipVo.hp;
                dic[PropertyConst.hp] += add * value;

                add = (int)equipVo.def_p;
                dic[PropertyConst.def_p] += add * value;

                add = (int)equipVo.def_m;
                dic[PropertyConst.def_m] += add * value;

                add = (int)equipVo.att_p_max;
                dic[PropertyConst.att_p_max] += add * value;

                add = (int)equipVo.att_m_max;
                dic[PropertyConst.att_m_max] += add * value;

                add = (int)equipVo.att_p_min;
                dic[PropertyConst.att_p_min] += add * value;

                add = (int)equipVo.att_m_min;
                dic[PropertyConst.att_m_min] += add * value;
            }
            // Scored with the local player's job and without their element ratios, through the
            // two-argument CalcFightPoint.
            return CalcFightPoint(dic, false);
        }

        public static PropertyConst GetStrenType(SysEquipVo equip)
        {
            // Reads stren_type[0]. The caller in this class checks that the array is non-empty
            // first.
            return (PropertyConst)equip.stren_type[0];
        }

        /// <summary>
        /// 强化属性战力
        /// </summary>
        /// <returns></returns>
        public static uint GetEquipStrenFightPoint()
        {
            // Adds each worn piece's strengthen bonus under its strengthen stat, and tracks the
            // lowest stren level across common-slot layouts. Once CommonEquipCount common layouts
            // are counted, a set bonus from the strengthen table is added on top.
            uint Fight = 0;
            List<PGoods> equipsList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            uint minStren = uint.MaxValue;
            int count = 0;
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach (PGoods eq in equipsList)
            {
                // Items with no equip entry are skipped. The first entry's pos selects the slot
                // layout. Items with no layout are skipped entirely.
                if (eq.equip.Count == 0)
                {
                    continue;
                }
                PEquipPos pos = Singleton<RoleMode>.Instance.GetEquipPos(eq.equip[0].pos);
                if (pos != null)
                {
                    // A piece with an empty stren_type adds no strengthen stat, but its layout
                    // still counts toward the set bonus below.
                    SysEquipVo equipSysVo = VoUtils.GetEquiptVo(eq);
                    Dictionary<PropertyConst, int> addDic = new Dictionary<PropertyConst, int>();
                    if (equipSysVo.stren_type.Length > 0)
                    {
                        addDic.Add(GetStrenType(equipSysVo), Singleton<StrengthenMode>.Instance.GetStrenProperty(eq, pos));
                    }
                    AddProperyDic(dic, addDic);
                    // Only slots 1 to 10 feed the minimum and the count, so wing or ring levels
                    // never lower the set-bonus level.
                    if (IsCommonEquip(pos.pos))
                    {
                        if (pos.stren < minStren)
                        {
                            minStren = pos.stren;
                        }
                        count++;
                    }
                }
            }
            if (count >= GoodsConst.CommonEquipCount)
            {
                SysStrenthVo strenVo = null;
                // Walks down from the lowest level until it finds a strengthen row with a
                // non-empty att array, or reaches a level with no row at all. For example, with a
                // minimum of 7, where rows 7 and 6 have an empty att and row 5 does not, the
                // level-5 bonus is used.
                while (true)
                {
                    strenVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(minStren);
                    if (strenVo == null || strenVo.att.Length != 0)
                        break;
                    minStren--;
                }
                if (strenVo != null)
                {
                    Dictionary<PropertyConst, int> minAttr = new Dictionary<PropertyConst, int>();
                    foreach (var attr in strenVo.att)
                    {
                        // Each att entry is a pair {property code, value}.
                        minAttr.Add((PropertyConst)attr[0], attr[1]);
                    }
                    AddProperyDic(dic, minAttr);
                }
            }

            // Goes through the two-argument CalcFightPoint, so the local player's job chooses
            // physical or magic attack stats.
            Fight = CalcFightPoint(dic, false);
            return Fight;
        }

        /// <summary>
        /// 获取护符属性描述
        /// </summary>
        /// <param name="equip"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetAmuletPropertyDesc(SysEquipVo equip, string format)
        {
            // Each extra_attr entry starts with an attribute id. The name comes from
            // VoUtils.GetRoleAttr and the value text from entries 1 and 2 together. format
            // receives the name as {0} and the value as {1}, and the pieces are joined with
            // nothing between them beyond what format itself adds.
            string value = string.Empty;
            foreach (var attr in equip.extra_attr)
            {
                string name = VoUtils.GetRoleAttr((int)attr[0]);
                string valueStr = VoUtils.GetAttrValue(attr[0], attr[1], attr[2]);
                value += string.Format(format, name, valueStr);
            }
            return value;
        }

        /// <summary>
        /// 获取转生装备的属性系数
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="NextVo"></param>
        /// <returns></returns>
        public static float GetAddValueByReborn(PGoods goods, SysEquipVo NextVo)
        {
            // Returns how far the piece's transform exp has moved from the current grade's exp
            // threshold toward the next grade's: (transExp - current) / (next - current). For
            // example, thresholds 100 and 300 with transExp 150 give 0.25. Despite the names, next
            // holds the row for the current equip's grade and vo the row for NextVo's grade. A
            // null NextVo returns 0.
            if (NextVo == null)
            {
                return 0f;
            }
            SysEquipTrans vo = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)NextVo.grade);
            SysEquipVo CurVo = com.game.manager.BaseDataMgr.instance.getEquipVo(goods.goodsId);
            SysEquipTrans next = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)CurVo.grade);
            
            // Reads equip[0], so the goods must carry at least one PEquip entry.
            float transExp = goods.equip[0].transExp;
            float last = next.exp;
            float all = vo.exp;
            
            float value = (transExp - last) / (all - last);
            return value;
        }

        /// <summary>
        /// 获取装备属性加成
        /// </summary>
        /// <param name="_pGoodsInfo"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetEquipProperty(PGoods _pGoodsInfo)
        {
            // Returns the equip row's base stats, moved toward the row named by equipVo.nextid by
            // the reborn progress fraction. For example, hp 1000 now and 1400 next with fraction
            // 0.25 gives 1000 + 400 * 0.25 = 1100. A null goods or a missing equip row gives an
            // empty dictionary.
            Dictionary<PropertyConst, int> result = new Dictionary<PropertyConst, int>();
            if (_pGoodsInfo == null)
            {
                return result;
            }
            SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if(equipVo == null || _pGoodsInfo == null)
            {
                return result;
            }
            int RebornValue = (int)RebornMode.GetRebornExp(_pGoodsInfo);
            uint NextEquipId = Singleton<RebornView>.Instance.GetNextEquipIdByGrade(equipVo.grade, _pGoodsInfo.goodsId);
            // A nextid with no equip row yields null, which GetAddValueByReborn turns into 0. Such
            // pieces take the unscaled branch below.
            SysEquipVo next = BaseDataMgr.instance.getEquipVo((uint)equipVo.nextid);
            float value = GetAddValueByReborn(_pGoodsInfo, next);
            // A fraction of 0 or less, including a transExp below the current threshold, falls
            // back to the unscaled stats.
            if (value > 0)
            {
                // Subtraction is done in int before scaling, so a lower next value lowers the
                // stat, and the scaled part is truncated toward zero by the int cast.
                result[PropertyConst.hp] = (int)equipVo.hp + (int)(((int)next.hp - (int)equipVo.hp) * value);
                result[PropertyConst.def_p] = (int)equipVo.def_p + (int)(((int)next.def_p - (int)equipVo.def_p) * value);
                result[PropertyConst.def_m] = (int)equipVo.def_m + (int)(((int)next.def_m - (int)equipVo.def_m) * value);
                result[PropertyConst.att_p_max] = (int)equipVo.att_p_max + (int)(((int)next.att_p_max - (int)equipVo.att_p_max) * value);
                result[PropertyConst.att_m_max] = (int)equipVo.att_m_max + (int)(((int)next.att_m_max - (int)equipVo.att_m_max) * value);
                // Luck is never interpolated. It is always taken from extra_attr by
                // calcuEquipExtraAttr.
                result[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);
                int baseAttPMin = (int)equipVo.att_p_min;
                result[PropertyConst.att_p_min] = baseAttPMin + (int)((next.att_p_min - baseAttPMin) * value);
                int baseAttMMin = (int)equipVo.att_m_min;
                result[PropertyConst.att_m_min] = baseAttMMin + (int)((next.att_m_min - baseAttMMin) * value);
            }
            else
            {
                result[PropertyConst.hp] = (int)equipVo.hp;
                result[PropertyConst.def_p] = (int)equipVo.def_p;
                result[PropertyConst.def_m] = (int)equipVo.def_m;
                result[PropertyConst.att_p_max] = (int)equipVo.att_p_max;
                result[PropertyConst.att_m_max] = (int)equipVo.att_m_max;
                result[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);
                int baseAttPMin = (int)equipVo.att_p_min;
                result[PropertyConst.att_p_min] = baseAttPMin;
                int baseAttMMin = (int)equipVo.att_m_min;
                result[PropertyConst.att_m_min] = baseAttMMin;
            }

            return result;
        }

        /// <summary>
        /// Returns the value at index 2 of the first extra_attr entry whose code is 7. A null
        /// array, or no such entry, gives 0.
        /// </summary>
        private static int calcuEquipExtraAttr(uint[][] extraAttr, PGoods _pGoodsInfo)
        {
            if (extraAttr == null)
            {
                return 0;
            }
            foreach (uint[] attr in extraAttr)
            {
                if (attr[0] == 7) // 幸运值
                {
                    return (int)attr[2];
                }
            }
            return 0;
        }

        /// <summary>
        /// 装备是否过期
        /// </summary>
        /// <param name="goods">Goods.</param>
        public static bool isExpire(PGoods goods)
        {
            // An expire of 0 means the item never expires. Otherwise the item counts as expired
            // only once the server timestamp is strictly past expire, so at equality it is still
            // valid.
            if (goods.expire == 0)
                return false;
            else
                return ServerTime.Instance.Timestamp > goods.expire;
        }

        public static double getEquipPower(SysEquipVo equipVo, PEquip equip, PEquipPos pEquipPos, bool useColor = true)
        {
            //装备强化带来的属性增加
            uint addHp = getEquipAdditionProperty(equipVo, equip, pEquipPos, useColor);
            ////计算强化等级对于属性的加成
            uint singleHp = equipVo.hp ;
            if (singleHp != 0)
            {
                singleHp += addHp;
            }
            ////计算颜色对于战力的加成
            int colorR = 100;
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
            if (colorVo != null && useColor)
            {
                colorR = colorVo.effect;
            }
            if (colorR > 100)
            {
                float tempColor = colorR / 100.0f;
                singleHp = (uint)(singleHp * tempColor);
            }

            double result = 0;
            return Math.Round(result);
        }

        /// <summary>
        /// 契约战斗力
        /// </summary>
        /// <returns></returns>
        public static uint GetQiYueFight()
        {
            // Does not use CalcFightPoint. Each contract adds its count n times the attribute
            // value of its level row, weighted 0.1 for attribute code 1, 0.5 for code 33 and 1 for
            // any other code. For example, n 2, code 1 and value 500 add 100.
            double power = 0;
            //契约属性
            Dictionary<ContractType, Dictionary<int, PContract>> dic = Singleton<ContractMode>.Instance.dic;
            foreach (Dictionary<int, PContract> cDic in dic.Values)
            {
                foreach (PContract cData in cDic.Values)
                {
                    // A contract row must exist for the type and level, and its att holds {code,
                    // value}.
                    SysContractVo vo = BaseDataMgr.instance.GetContractVO(cData.type, cData.lvl);
                    switch (vo.att[0])
                    {
                        case 1:
                            power += cData.n * vo.att[1] * 0.1;
                            break;
                        case 33:
                            power += cData.n * vo.att[1] * 0.5;
                            break;
                        default:
                            power += cData.n * vo.att[1];
                            break;
                    }
                }
            }
            // Rounded once at the end, with Math.Round's default round-half-to-even.
            return (uint)Math.Round(power);
        }

        public static uint GetMountFight()
        {
            // Delegates the mount score entirely to MountMode.
            return Singleton<MountMode>.Instance.GetMountFightPoint();
        }

        /// <summary>
        /// 研磨战力
        /// </summary>
        /// <returns></returns>
        public static uint GetAllEquipPolishFightPoint()
        {
            // Adds up the stat of every polish id across all layouts in RoleMode.equipPos, without
            // checking what is worn, and scores that. It then adds a separate score for the polish
            // target properties from PolishMode. Each part is rounded on its own before the two
            // are summed.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                for (int i = 0; i < pos.polishAttrs.Count; i++)
                {
                    foreach (var polishId in pos.polishAttrs[i].polish)
                    {
                        // Unknown polish ids are skipped.
                        var svo = BaseDataMgr.instance.GetDataById<SysPolishVo>(polishId);
                        if (svo != null)
                        {
                            PropertyConst key = (PropertyConst)svo.attr;
                            if (dic.ContainsKey(key))
                                dic[key] += (int)svo.value;
                            else
                                dic.Add(key, (int)svo.value);
                        }
                    }
                }
            }
            return CalcFightPoint(dic, false) + CalcFightPoint(Singleton<PolishMode>.Instance.GetTargetProperty(), false);
        }

        /// <summary>
        /// 装备印记战力
        /// </summary>
        /// <returns></returns>
        public static uint GetAllEquipMarkFightPoint()
        {
			// Each mark adds base + step * (lvl - 1), where base and step are the first two ints
			// parsed from the mark row's value. For example, a parsed {50, 10} at level 3 gives
			// 70. The mark row must exist and must parse to at least two ints.
			Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                foreach (PMarks mark in pos.marks)
                {
                    SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(mark.markId);
                    int[] values = StringUtils.GetStringToInt(markVo.value);
                    if (dic.ContainsKey((PropertyConst)markVo.attr))
                        dic[(PropertyConst)markVo.attr] += values[0] + values[1] * (mark.lvl - 1);
                    else
                        dic.Add((PropertyConst)markVo.attr, values[0] + values[1] * (mark.lvl - 1));
                }
            }
            return CalcFightPoint(dic, false);
        }

        /// <summary>
        /// 洗练战力
        /// </summary>
        /// <returns></returns>
        public static uint GetAllEquipRefineFightPoint()
        {
            // Works like the strengthen version. Refine bonuses of worn pieces are added up per
            // layout, and common-slot layouts feed a minimum refine level and a count for the set
            // bonus.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            uint minRefineLv = uint.MaxValue;
            uint count = 0;
            foreach (PEquipPos pos in Singleton<RoleMode>.Instance.equipPos)
            {
                // The worn piece is looked up by slot in the player's current EquipSet, and a slot
                // with nothing worn adds no refine stats.
                PGoods pGoods = Singleton<RoleMode>.Instance.getEquipByPos(pos.pos, MeVo.instance.EquipSet);
                if (pGoods != null)
                {
                    Dictionary<PropertyConst, int> refineDic = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(pGoods.goodsId, pos);
                    AddProperyDic(dic, refineDic);
                }
                // A common slot is counted even when nothing is worn there, because this check
                // sits outside the pGoods test. Its refine level can still set the minimum.
                if (IsCommonEquip(pos.pos))
                {
                    if (pos.refine < minRefineLv)
                    {
                        minRefineLv = pos.refine;
                    }
                    count++;
                }
            }
            //达到一定等级的洗练，加额外的属性
            if (count >= GoodsConst.CommonEquipCount)
            {
                SysPurify purifyVo = null;
                // Steps the level down until a purify row has a non-empty target, or until no row
                // exists. Target entries are {property code, value} pairs, added as the set bonus.
                while (true)
                {
                    purifyVo = BaseDataMgr.instance.GetDataById<SysPurify>(minRefineLv);
                    if (purifyVo == null || purifyVo.target.Length > 0)
                        break;
                    minRefineLv--;
                }
                if (purifyVo != null)
                {
                    Dictionary<PropertyConst, int> minAttr = new Dictionary<PropertyConst, int>();
                    foreach (var attr in purifyVo.target)
                    {
                        minAttr.Add((PropertyConst)attr[0], (int)attr[1]);
                    }
                    AddProperyDic(dic, minAttr);
                }
            }

            return CalcFightPoint(dic, false);
        }

        /// <summary>
        /// 锦鲤战力
        /// </summary>
        /// <returns></returns>
        public static uint CalcLuckFightPoint(int luck)
        {
			//替代权重参考自铭石，将当前幸运值取值为x，将攻击力上限最大值与最小值的差除十再乘以x除以二
            luck = luck > 100 ? luck - 100: luck;
			// Luck above 100 has already been reduced by 100. For example, AttMax 1000, AttMin 600
			// and luck 130 becomes 30, giving 400 / 10 * 30 / 2 = 600.
			uint Fight = (uint)((MeVo.instance.AttMax - MeVo.instance.AttMin)/10.0f*luck/2.0f);
            return Fight;
        }

        /// <summary>
        /// 属性加入至字典
        /// </summary>
        /// <param name="srcDic">Source dic.</param>
        /// <param name="addDic">Add dic.</param>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, Dictionary<PropertyConst, int> addDic)
        {
            // Merges by adding: keys present in both are summed, new keys are inserted, and srcDic
            // is changed in place.
            foreach (PropertyConst key in addDic.Keys)
            {
                int value = addDic[key];
                AddProperyDic(srcDic, key, value);
            }
        }

        /// <summary>
        /// 属性加入至字典
        /// </summary>
        /// <param name="srcDic">Source dic.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value)
        {
            // Applies the same add-or-insert rule to a single key, so a negative value lowers an
            // existing total.
            if (srcDic.ContainsKey(key))
            {
                srcDic[key] += value;
            }
            else
            {
                srcDic[key] = value;
            }
        }
        public static void detractProperyDicAllAtts(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value, bool isOther = false)
        {
            if (isOther)
            {
                PRoleAttr pAttr = Singleton<RoleMode>.Instance.otherAttr[0];
                BaseRoleVo baseVo = new BaseRoleVo();
                baseVo.setAttrByPBase(pAttr.attr, true);
                if (baseVo.AllAtts.ContainsKey(key))
                {
                    baseVo.AllAtts[key].Value -= (ulong)value;
                }
                else
                {
                    baseVo.AllAtts.Add(key, new UlongMixer(0));
                }
            }
            else
            {
                // For the local player, the value is subtracted from the existing MeVo.AllAtts
                // entry. A missing key is created at 0.
                if (MeVo.instance.AllAtts.ContainsKey(key))
                {
                    MeVo.instance.AllAtts[key].Value -= (ulong)value;
                }
                else
                {
                    MeVo.instance.AllAtts.Add(key, new UlongMixer(0));
                }
            }
        }
        public static void addProperyDicAllAtts(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value, bool isOther = false)
        {
            if (isOther)
            {
                PRoleAttr pAttr = Singleton<RoleMode>.Instance.otherAttr[0];
                BaseRoleVo baseVo = new BaseRoleVo();
                baseVo.setAttrByPBase(pAttr.attr, true);
                if (baseVo.AllAtts.ContainsKey(key))
                {
                    baseVo.AllAtts[key].Value += (ulong)value;
                }
                else
                {
                    baseVo.AllAtts.Add(key, new UlongMixer((ulong)value));
                }
            }
            else
            {
                // For the local player, the value is added to MeVo.AllAtts, and a missing key is
                // created holding the value.
                if (MeVo.instance.AllAtts.ContainsKey(key))
                {
                    MeVo.instance.AllAtts[key].Value += (ulong)value;
                }
                else
                {
                    MeVo.instance.AllAtts.Add(key, new UlongMixer((ulong)value));
                }
            }
        }

        /// <summary>
        /// 计算装备战力
        /// </summary>
        /// <returns>The equip fight point.</returns>
        /// <param name="_pGoodsInfo">装备物品数据.</param>
        /// <param name="_pEquipPos">装备布局.</param>
        /// <param name="appraiseAttr">评鉴属性集合.</param>
        /// <param name="isOther">宝物属性.</param>
        public static uint CalcEquipFightPoint(PGoods _pGoodsInfo, PEquipPos _pEquipPos, List<PEquipAppraise> appraiseAttr = null, bool isOther = false)
        {
            // Builds the full stat dictionary for one piece in its layout, then scores it with the
            // equip's own job, not the player's, at level weight 1 and without element ratios.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            CalEquipProp(attrDic, _pGoodsInfo, _pEquipPos, appraiseAttr, isOther);
            SysEquipVo _equipVo = VoUtils.GetEquiptVo(_pGoodsInfo);
            uint power = CalcEquipFightPoint(attrDic, _equipVo);
            return power;
        }

        /// <summary>
        /// Adds into attrDic in this order: base or reborn-interpolated stats, refine, rune,
        /// strengthen (only when the piece has a strengthen type), appraise attributes, then
        /// polish. Every step adds, so calling this twice on the same dictionary doubles the
        /// totals.
        /// </summary>
        public static void CalEquipProp(Dictionary<PropertyConst, int> attrDic, PGoods _pGoodsInfo, PEquipPos _pEquipPos, List<PEquipAppraise> appraiseAttr = null, bool isOther = false)
        {
            Dictionary<PropertyConst, int> tempD = GetEquipProperty(_pGoodsInfo);
            AddProperyDic(attrDic, tempD);
            ////洗练属性
            Dictionary<PropertyConst, int> refineDic = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_pGoodsInfo.goodsId, _pEquipPos);
            AddProperyDic(attrDic, refineDic);
            ////符文属性
            Dictionary<PropertyConst, int> runeDic = Singleton<RuneMode>.Instance.getEquiptGemProperDic(_pEquipPos);
            AddProperyDic(attrDic, runeDic);
            //强化属性
            Dictionary<PropertyConst, int> strnDic = new Dictionary<PropertyConst, int>();
            SysEquipVo equipSysVo = VoUtils.GetEquiptVo(_pGoodsInfo);
            if (equipSysVo.stren_type.Length > 0)
            {
                strnDic.Add((PropertyConst)equipSysVo.stren_type[0], Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _pEquipPos));
                AddProperyDic(attrDic, strnDic);
            }

            //护符随机属性
            if (appraiseAttr != null)
            {
                // A supplied appraise list replaces the piece's own attributes; the two are not
                // combined.
                foreach (PEquipAppraise eqAppraise in appraiseAttr)
                {
                    int addValue = VoUtils.GetPropValue(eqAppraise.isPerc, (PropertyConst)eqAppraise.type, (int)eqAppraise.val);
                    AddProperyDic(attrDic, (PropertyConst)eqAppraise.type, addValue);
                }
            }
            else
            {
                // Without an override, the piece's equip[0].appraiseAttr is used, so the goods
                // must have a PEquip entry.
                List<PEquipAppraise> appraiseAttrs = _pGoodsInfo.equip[0].appraiseAttr;
                foreach (PEquipAppraise appraise in appraiseAttrs)
                {
                    int addValue = VoUtils.GetPropValue(appraise.isPerc, (PropertyConst)appraise.type, (int)appraise.val);
                    AddProperyDic(attrDic, (PropertyConst)appraise.type, addValue);
                }
            }

            //研磨属性
            if (_pEquipPos != null && _pEquipPos.polishAttrs.Count > 0)
            {
                // Polish needs a layout, so a null layout skips this step.
                Dictionary<PropertyConst, int> polishDic = GetPolishAttrSum(_pEquipPos);
                AddProperyDic(attrDic, polishDic);
            }
        }


        /// <summary>
        /// 神器战力
        /// </summary>
        /// <returns></returns>
        public static uint GetTrumpFightPoint()
		{
			return 0;
		}

        /// <summary>
        /// 技能属性战力
        /// </summary>
        /// <returns></returns>
        public static uint GetSkillFightPoint(List<uint> skillList)
        {
            // Adds element 1 of each skill's extra_fight_point and skips unknown skill ids.
            // CalcFightPoint adds this as the talent term when useMyWx is set.
            uint Fight = 0;
            foreach(uint skillId in skillList)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                if (skillVo != null)
                {
                    Fight += skillVo.extra_fight_point[1];
                }
            }
            return Fight;
        }

        /// <summary>
        /// 根据属性计算战斗力
        /// </summary>
        /// <param name="propertys"></param>
        /// <returns></returns>
        public static uint GetFightPointByProperty(uint[][] propertys)
        {
            // Only indexes 0 and 2 of each row are read, as the property code and the value, and
            // duplicate codes are summed. The score uses the player's job and their own element
            // ratios.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < propertys.Length; i++)
            {
                PropertyConst propertyType = (PropertyConst)propertys[i][0];
                if (attrDic.ContainsKey(propertyType))
                {
                    attrDic[propertyType] += (int)propertys[i][2];
                }
                else
                {
                    attrDic.Add(propertyType, (int)propertys[i][2]);
                }
            }
            return CalcFightPoint(attrDic, true);
        }

        /// <summary>
        /// 根据属性计算战斗力
        /// </summary>
        /// <param name="propertys"></param>
        /// <returns></returns>
        public static uint GetFightPointByProperty2(int[][] propertys)
        {
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < propertys.Length; i++)
            {
                PropertyConst propertyType = (PropertyConst)propertys[i][0];
                float amount = 0;
                switch (propertys[i][0])
                {
                    case 0:
                        amount = propertys[i][2];
                        break;
                    case 1:
                        // The ratio is in ten-thousandths: 2500 gives 0.25 of the player's current
                        // value for that property.
                        float ratio = propertys[i][2] / 10000f;
                        amount = MeVo.instance.GetAttrValueById(propertyType) * ratio;
                        break;
                    case 2:
                        // The percent is in hundredths: 25 gives 0.25 of the player's current
                        // value. Amounts are truncated toward zero when they are added.
                        float percent = propertys[i][2] / 100f;
                        amount = MeVo.instance.GetAttrValueById(propertyType) * percent;
                        break;
                }

                if (attrDic.ContainsKey(propertyType))
                {
                    attrDic[propertyType] += (int)amount;
                }
                else
                {
                    attrDic.Add(propertyType, (int)amount);
                }
            }
            return CalcFightPoint(attrDic, true);
        }

        public static uint CalcEquipFightPoint(Dictionary<PropertyConst, int> attrDic, SysEquipVo _equipVo)
        {
            // The attack type follows the equip's job, with a fixed level weight of 1.
            return CalcFightPoint(attrDic, VoUtils.getAttType(_equipVo.job), 1, false);
        }

        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = false)
        {
            // Uses the local player's job to choose physical or magic attack stats, with a level
            // weight of 1.
            AttType job = VoUtils.getAttType(MeVo.instance.job);
            return CalcFightPoint(attrDic, job, 1, useMyWX);
        }

        // 强化觉醒日志
        public static uint FightAwakePoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = false)
        {
            // Computes exactly what the two-argument CalcFightPoint does.
            AttType job = VoUtils.getAttType(MeVo.instance.job);
            return CalcFightPoint(attrDic, job, 1, useMyWX);
        }

        //计算评价战力的公式
        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, AttType attType, int lvl = 0, bool useMyWx = false, bool useRatio = false)
        {
            // An empty dictionary scores 0 before any player data is read, so even with useMyWx
            // the talent term is not added. The default lvl of 0 removes every level-weighted
            // term; the other overloads in this class pass 1.
            if (attrDic.Keys.Count <= 0)
            {
                return 0;
            }
            long hp = attrDic.ContainsKey(PropertyConst.hp) ? attrDic[PropertyConst.hp] : 0;
            long mp = attrDic.ContainsKey(PropertyConst.mp) ? attrDic[PropertyConst.mp] : 0;
            long att_min;
            long att_max;
            long hurt;
            // The attack type decides which min, max and hurt keys count, and the other type's
            // attack stats are ignored entirely.
            if (attType == AttType.phy)
            {
                att_min = attrDic.ContainsKey(PropertyConst.att_p_min) ? attrDic[PropertyConst.att_p_min] : 0;
                att_max = attrDic.ContainsKey(PropertyConst.att_p_max) ? attrDic[PropertyConst.att_p_max] : 0;
                hurt = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0;
            }
            else
            {
                att_min = attrDic.ContainsKey(PropertyConst.att_m_min) ? attrDic[PropertyConst.att_m_min] : 0;
                att_max = attrDic.ContainsKey(PropertyConst.att_m_max) ? attrDic[PropertyConst.att_m_max] : 0;
                hurt = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0;
            }
            // The generic hurt, att_max and att_min keys add to whichever attack type was chosen.
            if (attrDic.ContainsKey(PropertyConst.hurt))
            {
                hurt += attrDic[PropertyConst.hurt];
            }
            if (attrDic.ContainsKey(PropertyConst.att_max))
            {
                att_max += attrDic[PropertyConst.att_max];
            }
            if (attrDic.ContainsKey(PropertyConst.att_min))
            {
                att_min += attrDic[PropertyConst.att_min];
            }
            long luck = attrDic.ContainsKey(PropertyConst.luck) ? attrDic[PropertyConst.luck] : 0;
            long def_p = attrDic.ContainsKey(PropertyConst.def_p) ? attrDic[PropertyConst.def_p] : 0;
            long def_m = attrDic.ContainsKey(PropertyConst.def_m) ? attrDic[PropertyConst.def_m] : 0;
            long def_re = attrDic.ContainsKey(PropertyConst.def_re) ? attrDic[PropertyConst.def_re] : 0;
            long hit = attrDic.ContainsKey(PropertyConst.hit) ? attrDic[PropertyConst.hit] : 0;
            long dodge = attrDic.ContainsKey(PropertyConst.dodge) ? attrDic[PropertyConst.dodge] : 0;
            long crit = attrDic.ContainsKey(PropertyConst.crit) ? attrDic[PropertyConst.crit] : 0;
            long flex = attrDic.ContainsKey(PropertyConst.flex) ? attrDic[PropertyConst.flex] : 0;
            long hurt_re_p = attrDic.ContainsKey(PropertyConst.hurt_re_p) ? attrDic[PropertyConst.hurt_re_p] : 0;
            long hurt_re_m = attrDic.ContainsKey(PropertyConst.hurt_re_m) ? attrDic[PropertyConst.hurt_re_m] : 0;
            long hurt_re = attrDic.ContainsKey(PropertyConst.hurt_re) ? attrDic[PropertyConst.hurt_re] : 0;
            long hurt_p_max = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0;
            long hurt_m_max = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0;
			long hurt_final = attrDic.ContainsKey(PropertyConst.hurt_final) ? attrDic[PropertyConst.hurt_final] : 0;
			long crit_hurt = attrDic.ContainsKey(PropertyConst.crit_hurt) ? attrDic[PropertyConst.crit_hurt] : 0;


            long hurt_add = 0;
            if (attType == AttType.phy)
            {
                hurt_add = attrDic.ContainsKey(PropertyConst.hurt_add_p) ? attrDic[PropertyConst.hurt_add_p] : 0;
            }
            else
            {
                hurt_add = attrDic.ContainsKey(PropertyConst.hurt_add_m) ? attrDic[PropertyConst.hurt_add_m] : 0;
            }
            // With useMyWx, the element ratios come from the player instead of the dictionary.
            // useRatio forces the player's ratios even when useMyWx is false.
            long ratio_fire_wall = useMyWx ? (int)MeVo.instance.RatioFireWall : (attrDic.ContainsKey(PropertyConst.ratio_fire_wall) ? attrDic[PropertyConst.ratio_fire_wall] : 0);
            long ratio_thunder = useMyWx ? (int)MeVo.instance.RatioThunder : (attrDic.ContainsKey(PropertyConst.ratio_thunder) ? attrDic[PropertyConst.ratio_thunder] : 0);
            long ratio_ice_frost = useMyWx ? (int)MeVo.instance.RatioIceFrost : (attrDic.ContainsKey(PropertyConst.ratio_ice_frost) ? attrDic[PropertyConst.ratio_ice_frost] : 0);
            if (useRatio == true)
            {
                ratio_fire_wall = (int)MeVo.instance.RatioFireWall;
                ratio_thunder = (int)MeVo.instance.RatioThunder;
                ratio_ice_frost = (int)MeVo.instance.RatioIceFrost;
            }
            //天赋战力
            long constPower = 0;
            // Talent power is added only with useMyWx, from the player's skill list through
            // GetSkillFightPoint.
            if (useMyWx)
            {
                constPower = GetSkillFightPoint(MeVo.instance.skills);
            }
            long hurt_fire_wall = attrDic.ContainsKey(PropertyConst.hurt_fire_wall) ? attrDic[PropertyConst.hurt_fire_wall] : 0;
            long hurt_thunder = attrDic.ContainsKey(PropertyConst.hurt_thunder) ? attrDic[PropertyConst.hurt_thunder] : 0;
            long hurt_ice_frost = attrDic.ContainsKey(PropertyConst.hurt_ice_frost) ? attrDic[PropertyConst.hurt_ice_frost] : 0;
            long def_fire_wall = attrDic.ContainsKey(PropertyConst.def_fire_wall) ? attrDic[PropertyConst.def_fire_wall] : 0;
            long def_thunder = attrDic.ContainsKey(PropertyConst.def_thunder) ? attrDic[PropertyConst.def_thunder] : 0;
            long def_ice_frost = attrDic.ContainsKey(PropertyConst.def_ice_frost) ? attrDic[PropertyConst.def_ice_frost] : 0;
            // hurt_element and def_element each add equally to all three elements.
            if (attrDic.ContainsKey(PropertyConst.hurt_element))
            {
                long value = attrDic[PropertyConst.hurt_element];
                hurt_fire_wall += value;
                hurt_thunder += value;
                hurt_ice_frost += value;
            }
            if (attrDic.ContainsKey(PropertyConst.def_element))
            {
                long value = attrDic[PropertyConst.def_element];
                def_fire_wall += value;
                def_thunder += value;
                def_ice_frost += value;
            }

            // The weights are: average attack plus the luck share of the spread, defenses at 1, hp
            // at 0.2, hurt_final at 2.5 and hurt at 2. Secondary stats, resistances and hurt_add
            // scale by lvl / 100, and crit_hurt by lvl * 0.5 / 100. Element hurt is scaled by its
            // ratio / 10000, and averaged element defense by the mean ratio / 10000. For example,
            // att 100 to 200, luck 10 and hp 1000 give (300 + 10) / 2 + 200 = 355.
            float fight = ((att_min + att_max + (att_max - att_min) / 100f * luck) / 2f + def_p + def_m + 0.2f * hp + 2.5f * hurt_final + 2f * hurt +
                          lvl * (hit / 100f + dodge / 100f + crit / 100f + flex / 100f) + lvl * hurt_re_p / 100f + lvl * hurt_re_m / 100f +
                          lvl * hurt_add / 100f +
                lvl * crit_hurt * 0.5f / 100f +
              ratio_fire_wall * hurt_fire_wall / 10000f + ratio_thunder * hurt_thunder / 10000f + ratio_ice_frost * hurt_ice_frost / 10000f +
              constPower + (ratio_fire_wall + ratio_thunder + ratio_ice_frost) / 10000f / 3f * (def_fire_wall + def_thunder + def_ice_frost) / 3f * 1);
            // Rounds half away from zero, unlike the default rounding used in GetQiYueFight.
            return (uint)Math.Round(fight, MidpointRounding.AwayFromZero);
        }

        public static int ConverAttrByRate(BaseRoleVo vo, PropertyConst type, int rateVal)
        {
            // The rate is in ten-thousandths and the result is rounded up, so 1500 on a value of
            // 333 gives ceil(49.95) = 50.
            double rate = rateVal / 10000.0f;
            double temp = Math.Ceiling(vo.GetAttrValueById(type) * rate);
            return (int)temp;
        }

        public static uint getEquipAdditionProperty(SysEquipVo equipVo, PEquip equip, PEquipPos pEquipPos, bool useColor = true)
        {
            // Returns 0 without a PEquip. Otherwise it returns the flat increment for the layout's
            // stren level and slot, so pEquipPos must be non-null whenever equip is.
            if (equip == null)
            {
                return 0;
            }
            SysStrenthVo strenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)pEquipPos.stren);
            return (uint)strenthVo.increment[pEquipPos.pos - 1];
        }

        public static uint getJobGoodWeapon(int job)
        {
            // Maps jobs 1 to 3 to fixed equip ids, and any other job gives 0.
            if (job == 1)
                return 20000;
            else if (job == 2)
                return 20001;
            else if (job == 3)
                return 20002;
            else
                return 0;
        }

        public static uint getJobGoodWing(int job)
        {
            // Jobs outside 1 to 3 get a default id rather than 0, and jobs 2 and 3 map to ids that
            // are not in ascending order.
            if (job == 1)
                return 50011;
            else if (job == 2)
                return 50013;
            else if (job == 3)
                return 50012;
            else
                return 50009;
        }

        public static uint getJobGoodFashion(int job)
        {
            // Maps jobs 1 to 3 to fixed ids, and any other job gives 0.
            if (job == 1)
                return 1001;
            else if (job == 2)
                return 1002;
            else if (job == 3)
                return 1003;
            else
                return 0;
        }
        /// <summary>
        /// Does the same summation as the per-slot loop in GetAllEquipPolishFightPoint, but for one
        /// layout. A null layout gives an empty dictionary, and unknown polish ids are skipped.
        /// </summary>
        public static Dictionary<PropertyConst, int> GetPolishAttrSum(PEquipPos pEquipPos)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            if (pEquipPos == null) return dic;
            for (int i = 0; i < pEquipPos.polishAttrs.Count; i++)
            {
                foreach (uint id in pEquipPos.polishAttrs[i].polish)
                {
                    SysPolishVo sysPolishVo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
                    if (sysPolishVo != null)
                    {
                        if (dic.ContainsKey((PropertyConst)sysPolishVo.attr))
                        {
                            dic[(PropertyConst)sysPolishVo.attr] += (int)sysPolishVo.value;
                        }
                        else
                        {
                            dic[(PropertyConst)sysPolishVo.attr] = (int)sysPolishVo.value;
                        }
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 对比身上的装备是否变强
        /// </summary>
        /// <param name="bagSrc"></param>
        /// <returns></returns>
        public static bool CompareOnBodyEquipt(PGoods bagSrc)
        {
            // Returns true when the bag piece should be flagged as stronger. That is the case when
            // it is an unexpired item in the equipment range and either its slot is empty, or it
            // is for the same job and scores higher than the worn piece.
            bool result = false;
            //过期装备不对比
            if (bagSrc != null && bagSrc.expire != 0 && bagSrc.expire <= ServerTime.Instance.Timestamp)
            {
                return false;
            }
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                SysEquipVo bagEquiptVo = VoUtils.GetEquiptVo(bagSrc);
                // The slot comes from the bag piece's equip row. GetEquipByPos ignores worn
                // entries without PEquip data, so such a slot counts as empty and the method
                // returns true.
                PGoods equipOnPex = GetEquipByPos((byte)bagEquiptVo.pos);
                if (equipOnPex == null)
                {

                    return true;
                }
                SysEquipVo onBodyVo = VoUtils.GetEquiptVo(equipOnPex);
                //必须是同一种职业穿戴的装备才比较强弱
                if (bagEquiptVo.job != onBodyVo.job)
                {
                    // Pieces for different jobs are never compared, so a piece for another job
                    // returns false even if it would score higher.
                    return false;
                }
                // The worn piece is deep-copied and overwritten with the bag piece's identity and
                // equip fields. Both are then scored in the same worn layout, so the slot's
                // strengthen, refine, rune and polish bonuses apply equally and only the pieces
                // themselves differ.
                PGoods workEquiptCopy = equipOnPex.DeepCopy();
                CopyEquipAttr(workEquiptCopy, bagSrc);
                PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equipOnPex.pos);
                //比较装备战力
                uint onBodyFight = CalcEquipFightPoint(equipOnPex, equipPos);
                uint toCompareFight = CalcEquipFightPoint(workEquiptCopy, equipPos); 
                if (toCompareFight > onBodyFight)
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// 把比较强的装备属性复制到身上的装备中
        /// </summary>
        /// <param name="target"></param>
        /// <param name="src"></param>
        public static void CopyEquipAttr(PGoods target, PGoods src)
        {
            // Copies identity, binding, praise and expiry, plus the first PEquip's appraise list,
            // transform level, transform exp and temper. The appraise list is assigned by
            // reference, not cloned, and other PEquip fields such as pos keep the target's values.
            // Both goods need an equip[0].
            target.id = src.id;
            target.bind = src.bind;
            target.goodsId = src.goodsId;
            target.praise = src.praise;
            target.expire = src.expire;
            target.equip[0].appraiseAttr = src.equip[0].appraiseAttr;
            target.equip[0].transLvl = src.equip[0].transLvl;
            target.equip[0].transExp = src.equip[0].transExp;
            target.equip[0].temper = src.equip[0].temper;
        }

        /// <summary>
        /// 神器转化名称显示
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="transLvl">转化阶级</param>
        /// <returns></returns>
        public static string GetEquiptNameByTransLv(uint goodsId, uint transLvl)
        {
            string name;
            SysEquipVo vo = com.game.manager.BaseDataMgr.instance.getEquipVo(goodsId);
            name = vo.name;
            return name;
        }

        /// <summary>
        /// 单独的结婚戒指
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool isSingleMarryRing(uint goodsId)
        {
            // Checks membership in a fixed list of three goods ids, rebuilt on each call.
            List<uint> MarryRingGoodsId = new List<uint>{60004, 60008, 60012};
            return MarryRingGoodsId.Contains(goodsId);
        }

        /// <summary>
        /// 物品位置
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static byte GetGoodsRepos(PGoods goods)
        {
            // Matches on instance id. It checks every bag entry, then worn equipment, then
            // star-map equipment; the first hit decides, and an item found in none of them gives
            // 0.
            byte repos = 0;
            //先看背包
            if (Singleton<GoodsMode>.Instance.AllDic.Values.Any(g => g.id == goods.id))
            {
                repos = GoodsConst.REPOS_BAG;
            }
            else
            {
                //再看身上装备
                if (Singleton<RoleMode>.Instance.equipList.Any(g => g.id == goods.id))
                {
                    repos = GoodsConst.REPOS_EQUIP;
                }
                //再看星图装备
                else if (Singleton<ConstellationMode>.Instance.equipList.Any(g => g.id == goods.id))
                {
                    repos = GoodsConst.REPOS_CONSTELLATION;
                }
                else
                {
                    return 0;
                }
            } 
            return repos;
        }

        /// <summary>
        /// 装备属性描述
        /// </summary>
        public static string getEquipAttrStr(PGoods goodsInfo, bool isdark = false)
        {
            string equipAttrStr = string.Empty;
            // Produces one line per appraise attribute, each ending in a newline: a tagged
            // property name, then the value, shown as a percent when isPerc is set. With isdark,
            // attributes of color 1 go through ColorConst.Color4Text, and all others are colored
            // by ColorUtils.GetEquipColor.
            List<PEquipAppraise> attrs = goodsInfo.equip[0].appraiseAttr;
            string value;
            string key;
            foreach (var attr in attrs)
            {
                value = attr.isPerc ? VoUtils.GetAttrPercent(attr.val) : attr.val.ToString();
                key = "[9c8775]" + PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：[-]" + value;
                if (isdark && attr.color == 1)
                {
                    equipAttrStr += ColorConst.Color4Text(key) + "\n";
                }
                else
                {
                    equipAttrStr += ColorUtils.GetEquipColor(attr.color, key) + "\n";
                }
            }
            return equipAttrStr;
        }

        public static string getEquipAttrStr(List<PEquipAppraise> attrs, bool isdark = false)
        {
            // Gives the same output as the PGoods overload, for callers that hold only the
            // appraise list.
            string equipAttrStr = string.Empty;
            string value;
            string key;
            foreach (var attr in attrs)
            {
                value = attr.isPerc ? VoUtils.GetAttrPercent(attr.val) : attr.val.ToString();
                key = "[9c8775]" + PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：[-]" + value;
                if (isdark && attr.color == 1)
                {
                    equipAttrStr += ColorConst.Color4Text(key) + "\n";
                }
                else
                {
                    equipAttrStr += ColorUtils.GetEquipColor(attr.color, key) + "\n";
                }
            }
            return equipAttrStr;
        }

        public static Dictionary<PropertyConst, int> getEquipAttrStrPower(List<PEquipAppraise> attrs, Dictionary<PropertyConst, int> attrDic)
        {
            // Adds the appraise values into attrDic in place and returns that same dictionary.
            // Percent entries are ten-thousandths of the player's current stat, so 500 on a stat
            // of 2000 adds 100. Flat entries add val directly.
            foreach (var attr in attrs)
            {
                if (attr.isPerc)
                {
                    long propertyValue = (int)MeVo.instance.GetAttrValueById(attr.type);
                    AddProperyDic(attrDic, (PropertyConst)attr.type, (int)(propertyValue * attr.val / 10000.0f)); 
                }
                else
                {
                    AddProperyDic(attrDic, (PropertyConst)attr.type, (int)attr.val);
                }
                
            }
            return attrDic;
        }

        /// <summary>
        /// 是否足够。
        /// </summary>
        /// <returns><c>true</c>, if enough was ised, <c>false</c> otherwise.</returns>
        /// <param name="items">Items.</param>
        /// <param name="showTip">If set to <c>true</c> show tip.</param>
        public static bool IsEnough(int[][] items, bool showTip = false)
        {
            // Each row is {goods id, required count}, and a null or empty array needs nothing. The
            // first row that falls short returns false. Counts come from GetItemNumAndTypeById, so
            // gold, both diamonds and magic crystal are read from the wallet.
            if (items == null || items.Length == 0)
            {
                return true;
            }
            foreach (var item in items)
            {
                int g = (int)GetItemNumAndTypeById((uint)item[0])[0];
                if (g < item[1])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsEnough(uint[][] items, bool showTip = false)
        {
            if (items == null || items.Length == 0)
            {
                return true;
            }
            // Runs the same check as the int overload, on uint rows.
            foreach (var item in items)
            {
                uint g = GetItemNumAndTypeById(item[0])[0];
                if (g < item[1])
                {
                    return false;
                }
            }
            return true;
        }

	
		/// <summary>
		/// 通过id获取背包物品的数量，
		/// 返回物品的数量
		/// </summary>
		/// <param name="id">Identifier.</param>
		public static uint[] GetItemNumAndTypeById(uint id)
		{
			uint outGoodsNum;
			uint type;

			// Returns {count, type}, and type is always 1. Gold, bound diamond, diamond and magic
			// crystal come from MeVo; everything else is the bag count from GoodsMode.
			outGoodsNum = 0;
			type = 1;
			if (id == GOLD_GOODS_ID)
			{
				outGoodsNum = MeVo.instance.gold;
			}
			else if (id == BIND_DIAM_GOODSID)
			{
				outGoodsNum = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
			}
			else if (id == DIAM_GOODS_ID)
			{
				outGoodsNum = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond);
			}
			else if (id == MAGIC_CRYSTAL)
			{
				outGoodsNum = MeVo.instance.magicCrystal;
			}
			else
			{
				outGoodsNum = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
			}
			return new uint[]{outGoodsNum, type};
		}

        public static ItemVo GetItemVO(uint id)
        {
            // Combines the item row's icon with the current count and type from
            // GetItemNumAndTypeById, so the id must have an item row.
            ItemVo vo = new ItemVo();
            var icvo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            vo.icon = icvo.icon.ToString();
            uint[] nt = GetItemNumAndTypeById(id);
            vo.num = nt[0];
            vo.itemType = (byte)nt[1];
            return vo;

        }

        #region 自动吃药专区

        /// <summary>
        /// 蓝HP
        /// 绿MP
        /// 青宝p
        /// </summary>
        public enum AutoUseType
        {
            HP = 0,
            MP = 1,
            PetHP = 2,
        }

        /// <summary>
        /// These arrays keep the order of the constants. In GetAutoEatGoodsId the level comparison
        /// is strict, so when two potions share the highest level, the earlier one in its array
        /// wins.
        /// </summary>
        private static readonly uint[] Auto_AddHp_Goods = new uint[] { Auto_AddHp_GoodId1, Auto_AddHp_GoodId2, Auto_AddHp_GoodId3, Auto_AddHp_GoodId4, Auto_AddHp_GoodId5 };
        private static readonly uint[] Auto_AddMp_Goods = new uint[] { Auto_AddMp_GoodId1, Auto_AddMp_GoodId2, Auto_AddMp_GoodId3, Auto_AddMp_GoodId4, Auto_AddMp_GoodId5 };
        private static readonly uint[] Auto_PetHp_Goods = new uint[] { Auto_PetHp_GoodId1, Auto_PetHp_GoodId2, Auto_PetHp_GoodId3, Auto_PetHp_GoodId4, Auto_PetHp_GoodId5 };

        public static uint GetAutoEatGoodsId(AutoUseType autoType)
        {
            // Starts from the hp list, and the switch covers all three enum values.
            uint[] goodsArr = Auto_AddHp_Goods;
            switch (autoType)
            {
                case AutoUseType.HP:
                    goodsArr = Auto_AddHp_Goods;
                    break;
                case AutoUseType.MP:
                    goodsArr = Auto_AddMp_Goods;
                    break;
                case AutoUseType.PetHP:
                    goodsArr = Auto_PetHp_Goods;
                    break;
            }
            uint outGoodsId = 0;
            int maxLevel = 0;
            // Picks the highest-level potion that the player meets the level for and holds in the
            // bag. For example, a level-40 player holding level-20 and level-50 potions gets the
            // level-20 one. A potion with level 0 is never picked, because maxLevel starts at 0
            // and the test is strictly greater. Every id must have an item row.
            for (int i = 0; i < goodsArr.Length; i++)
            {
                SysItemVo goodVo = BaseDataMgr.instance.getGoodsVo(goodsArr[i]);
                if (MeVo.instance.Level >= goodVo.lvl && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsArr[i]) > 0 && goodVo.lvl > maxLevel)
                {
                    outGoodsId = goodsArr[i];
                    maxLevel = goodVo.lvl;
                }
            }

            if (outGoodsId == 0)
            {
                if ((Singleton<SystemSettingMode>.Instance.AutoBuyHp && autoType == AutoUseType.HP) || (Singleton<SystemSettingMode>.Instance.AutoBuyMp && autoType == AutoUseType.MP) || (Singleton<SystemSettingMode>.Instance.AutoBuyHp && autoType == AutoUseType.PetHP))
                {
                    SysItemVo bestPotion = null;
                    int MaxPoitionLv = 0;
                    foreach (uint goodsId in goodsArr)
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
                        int itemLv = itemVo.lvl;
                        if (MeVo.instance.Level >= itemLv && MaxPoitionLv <= itemLv)
                        {
                            MaxPoitionLv = itemLv;
                            bestPotion = itemVo;
                        }
                    }
                }
            }
            // A result of 0 means no suitable potion is in the bag.
            return outGoodsId;
        }

        public static bool IsAutoEatGoodsId(uint eatid)
        {
            // Returns true when the id belongs to any of the three auto-use groups.
            return IsAutoEatHpGoodsId(eatid) || IsAutoEatMpGoodsId(eatid) || IsAutoEatPetHpGoodsId(eatid);
        }

        public static bool CheckUseAutoEatGoods(uint goodsId)
        {
            // Blocks use and shows a message when the target is already full. Hp potions are
            // blocked when current hp equals max, mp potions when current mp equals max, and pet
            // potions when no pet in lingBaoList is below max hp; an empty pet list is also
            // blocked. Ids outside all three groups are always allowed.
            if (IsAutoEatHpGoodsId(goodsId))
            {
                if (MeVo.instance.CurHp == MeVo.instance.Hp)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsConst_1400"));
                    return false;
                }
            }
            else if (IsAutoEatMpGoodsId(goodsId))
            {
                if (MeVo.instance.CurMp == MeVo.instance.Mp)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsConst_1500"));
                    return false;
                }
            }
            else if (IsAutoEatPetHpGoodsId(goodsId))
            {
                foreach (TrumpVo temp in MeVo.instance.lingBaoList)
                {
                    if (temp.CurHp < temp.Hp)
                        return true;
                }
                MessageManager.Show(LanguageManager.GetWord("GoodsConst_1600"));
                return false;
            }
            return true;
        }

        public static bool IsAutoEatHpGoodsId(uint eatid)
        {
            // Scans the five hp ids one by one; the mp and pet checks below scan their own arrays
            // the same way.
            foreach (uint hpId in Auto_AddHp_Goods)
            {
                if (eatid == hpId)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsAutoEatMpGoodsId(uint eatid)
        {
            foreach (uint mpId in Auto_AddMp_Goods)
            {
                if (eatid == mpId)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsAutoEatPetHpGoodsId(uint eatid)
        {
            foreach (uint petId in Auto_PetHp_Goods)
            {
                if (eatid == petId)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #endregion
    }
}
