/*
 * Collects numeric price ids as compile-time uint constants, grouped loosely by feature and not
 * ordered by value, with their meaning given by the inline comments. Two static properties fetch a
 * SysPriceVo record from BaseDataMgr.instance by a literal id and return the first entry of its
 * gold array. These lookups run on every property read and nothing is cached, so each read
 * reflects whatever data the manager holds at that moment.
 */
using com.game.data;
using com.game.manager;

namespace com.game.consts
{
    public class PriceConst
    {
        #region 铜钱符合
        // 铜钱符咒
        public const uint TypeAlchemy1 = 301;
        /// <summary>
        /// Ids 301 to 303 are consecutive and match the 1 to 3 suffixes of the names.
        /// </summary>
        public const uint TypeAlchemy2 = 302;
        public const uint TypeAlchemy3 = 303;

        public const uint TypeRelive = 1003;

        //刷新悬赏任务
        public const uint TypeWantedTaskRefresh = 1012;

        public const uint TypeAppointHighestShip = 2601;

        public const uint TypeBlast = 2602;
        #endregion

        //帮派相关
        public const uint TypeGuild = 3100;

        // 钻石单抽
        public const uint LuckDrawOneceByDiam = 3300;
        // 钻石十连抽
        public const uint LuckDrawTenthByDiam = 3301;
        // 金币单抽
        public const uint LuckDrawOneceByGold = 3302;
        // 金币十连抽
        public const uint LuckDrawTenthGyGold = 3303;

        // 幻夏十连抽
        public const uint LuckDrawHunXiaPrice = 3700;

        // 更换宠物名字
        public const uint TypeChangePetName = 4202;

        // 糖果价格
        public const uint Candy = 4509;

        /// <summary>
        /// Because these are const, each value is copied into the code that uses it at compile
        /// time, so changing one also means rebuilding that code.
        /// </summary>
        public const uint DiamFastFight = 1100;//钻石快速战斗

        public const uint ResetCopyCount = 1101;//重置副本

        public const uint polishCostGold = 3900;//金币精炼费

        public const uint POWERSTAR = 4200;//加速升段

        public const uint STAR_MAP = 4201;//加速升阶

        public const uint ZIFU_REFRESH_ATTACK_LIST = 4402; //刷新攻击队列钻石消耗

        public const uint EQUIP_IDENTIFY = 4603; //道具鉴定钻石消耗

        public const uint EQUIP_IDENTIFY_MORE = 4607; //鉴定十次钻石消耗

        public const uint EQUIP_CHANGE_JOB = 4611; //转换职业消耗

        public const uint EQUIP_CHANGE_ZHI = 4777; //转换资质消耗

        public const uint BlackMartketRefresh = 4604;//黑市刷新消耗

        public const uint MarryRingStrengthRefresh = 4778; // 强化属性钻石消耗

        public const uint EXP_DOUBLE_COST = 4701; //玩家经验翻倍加速的钻石消耗

        public const uint PET_DOUBLE_COST = 4924;//宠物经验翻倍加速的钻石消耗

        public const uint CHANGE_DOUBLE_COST = 4925;//变身道具经验翻倍加速的钻石消耗

        public const uint MOUNT_DOUBLE_COST = 4926;//坐骑经验翻倍加速的钻石消耗

        public const uint REFINE_DOUBLE_COST = 4927;//炼妖经验翻倍加速的钻石消耗

        public const uint RUNE_DOUBLE_COST = 4928;//妖灵经验翻倍加速的钻石消耗

        public const uint POLISH_DOUBLE_COST = 4929;//精炼石经验翻倍加速的钻石消耗

        public const uint AMAID_DOUBLE_COST = 4930;//神职经验翻倍加速的钻石消耗

        public const uint RELIC_DOUBLE_COST = 4933;//洗练石经验翻倍加速的钻石消耗

        public const uint MAID_OPEN_FAST = 4934;//神职解锁加速消耗

        /// <summary>
        /// Declaration order gives no guide to free values, e.g. 4703 is declared before 4702, so
        /// check a new id against the whole list.
        /// </summary>
        public const uint STREN_DOUBLE_COST = 4703; //强化石经验翻倍加速的钻石消耗
        public const uint GOLD_DOUBLE_COST = 4702; //金币经验翻倍加速的钻石消耗
        /// <summary>
        /// The two parted-cost properties below use ids 4802 and 4803, the next two after this one,
        /// as literals rather than through named constants.
        /// </summary>
        public const uint TaskDraw = 4801;
        public const uint DIGGER_BOX = 4900;//挖宝道具

        public const uint GODNESS_LIGHT = 4705;//女神之光双倍活动钻石加速

        public const uint GODNESS_LIGHT_SPECIAL = 4708;//原浆女神之光双倍活动钻石加速

        public const uint PERSONAL_ZONE_GIFT = 4706;//完成某特定个人成就可领取巅峰女神的赐福

        public const uint ZIFU_BUY_NUM = 4707;//增加可利用攻击符印次数的钻石消耗

        public const uint MPBottle = 4711;//购买魔药瓶双倍使用次数加倍的钻石

        public const uint PVP_DUEL_MOPUP = 4712; //磨推次数增加消耗

        public const uint RESET_PET_SKILL_POINT = 4713; //重置宠物技能消耗

        public const uint SOUL_CATCH = 4714; //灵魂捕获道具钻石消耗

        public const uint ELF_CALL = 4730; //更换精灵消耗道具

        public const uint REDTOWER_EXP = 4750;//红色之塔重置经验加成消耗

        public const uint REDTOWER_GOLD = 4751;//红色之塔金币加成消耗 

        public const uint RESOURCE_DOMAIN_QUICK_FINISH = 4760; //立即完成消耗

        public const uint RESOURCE_DOMAIN_WORKER = 4761; //雇佣魔工炉

        public const uint RESOURCE_DOMAIN_REFRESH = 4762; //刷新资源领域消耗

        public const uint OPEN_LOCK_BAG = 4770; //解锁背包

        public const uint OPEN_LOCK_WAREHOUSE = 4771; //解锁仓库

        public const uint CLOSET_FUMO_DIAM = 4774; //衣柜附魔消耗

        public const uint SURVIVE_DUNGEON_COST = 4775;//生存地牢进入消耗

        public const uint OPEN_LOCK_CONSTELLATION = 4776; //解锁星盘消耗
        public const uint TASK_STAR_UPDATE_PRICE_ID = 4800; //任务升星刷新任务道具消耗
        public const uint TASK_GOLD_AND_EXP_UPDATE_PRICE_ID = 4901;//任务赏金池和经验池刷新消耗任务道具数量 更新5个  刷新10个
        public const uint REVIVE_BIND_DIAM = 4943; //友谊赛巅峰对决死亡后复活需要绑钻

        //强制解奇点
        public static uint ForcePartedCost
        {
            // Each read fetches the record with id 4803 afresh. If the lookup yields null, reading
            // gold throws NullReferenceException, and an empty gold array throws
            // IndexOutOfRangeException.
            get
            {   
                var dataInfo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4803);
                uint[] gold = dataInfo.gold;
                return gold[0];
            }
        }

        //解奇点
        public static uint NormalPartedCost
        {
            // Same lookup as ForcePartedCost but for id 4802. Only gold[0] is returned, so any
            // further entries in the array are ignored here.
            get
            {
                var dataInfo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4802);
                uint[] gold = dataInfo.gold;
                return gold[0];
            }
        }
    }
}
