/*
 * Holds string keys that name confirm-dialog actions. CommonMode passes OK_CANCEL to
 * ShowOkCancelAlert. Every member is a public const string, and the stored value, not the field
 * name, is what a caller passes around. Several values differ from their field names:
 * CONVOY_REFRESH_ITEM holds "CONVOY_ITEM", GUARD_ACTIVE holds "guardActive", DIVINATION_ALL ends
 * in "All" and NewDownLoad_CommunityView holds "CommunityView_ToNewDownLoad". Polish_Item and
 * POLISH_ITEM differ only by case, so they stay separate keys only under a case-sensitive
 * comparison.
 */
using com.game.Public.Message;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// The class holds no instance state. Its members are reached through the class name, as
    /// ConfirmCommands.OK_CANCEL.
    /// </summary>
    public class ConfirmCommands
    {
        /** 确认 */
        public const string OK_CANCEL = "OK_CANCEL";
        /** 确认 */
        public const string OK = "OK";
        /** 选择其中一个 */
        public const string SELECT_ONE = "SELECT_ONE";
        /** 战斗死亡之后再次复活 */
        public const string DEAD = "DEAD";
        /// <summary>
        /// The value equals the field name. Renaming the field in code leaves the string unchanged,
        /// and changing the string changes the key every user of this constant passes.
        /// </summary>
        public const string BUY_VIGOUR = "BUY_VIGOUR";
        /** 购买技能点 */
        public const string BUY_TRUMP_SKILLPOINT = "BUY_TRUMP_SKILLPOINT";
        /** 远航钻石增益 */
        public const string DAMIN_SD = "DAMIN_SD";


        /** 副本次数重置 **/
        public const string RESET_COPY_COUNT = "RESET_COPY_COUNT";

        /** 刷新竖结果  */
        public const string STROE_REFRESH = "STROE_REFRESH";

        /** 与服务器断开时客户端提示确定按钮的重连指令 */
        public const string CONNECT_SERVER_ERROR = "CONNECT_SERVER_ERROR";

        /** 刷新赏金任务按钮 */
        public const string WantedTaskRefresh = "WantedTaskRefresh";

        /** 一件抛光 */
        public const string Polish = "Polish";

        /** 花价直接购买 */
        public const string Flower_send_by_diam = "Flower_send_by_diam";

        /** 一件强化的确定事件 */
        public const string Power_Up = "Power_Up";

        ///** 装备重铸确认 */
        public const string Equip_Destory = "Equip_Destory";

        /// <summary>
        /// 标记回收
        /// </summary>
        public const string Mark_Recycle = "Mark_Recycle";

        /// <summary>
        /// 红包发送
        /// </summary>
        public const string RedPacket = "RedPacket";

        /// <summary>
        /// 坐骑升级消耗道具确认
        /// </summary>
        public const string BuyMountEvolutionGoods = "BuyMountEvolutionGoods";
        /// <summary>
        /// 满体力确认
        /// </summary>
        public const string GUARD_ACTIVE = "guardActive";
        /// <summary>
        /// 放烟花
        /// </summary>
        public const string Fireworks = "Fireworks";
        /// <summary>
        /// 洒水
        /// </summary>
        public const string Sprinkle = "Sprinkle";

        /// <summary>
        /// 铁匠铺一键强化购买
        /// </summary>
        public const string ClosetStrenBuy = "ClosetStrenBuy";
        /// <summary>
        /// 购买双倍奖励
        /// </summary>
        public const string BuyDoubleReward = "BuyDoubleReward";

        /// <summary>
        /// 精炼
        /// </summary>
        public const string Refine_equip = "Refine_equip";

        /// <summary>
        /// 一键抛光并使用材料
        /// </summary>
        public const string Polish_up = "Polish_up";

        ///<!--确认消耗材料抛光-->
        public const string Polish_Item = "Polish_Item";
        /// <summary>
        /// Lowercase like its neighbour below, so any lookup that compares these keys must match
        /// the lowercase spelling exactly.
        /// </summary>
        public const string stren_Item = "stren_Item";
        /// <summary>
        /// Shares the "stren_" prefix with stren_Item but is a separate key. A prefix match would
        /// treat the two alike, while an exact comparison keeps them apart.
        /// </summary>
        public const string stren_upgrade_Item = "stren_upgrade_Item";

        ///<!--对话-确认搜寻材料-->
        public const string ActExchange_Item = "ActExchange_Item";

        /** 鉴定材料消耗确认 */
        public const string Identify_Item = "Identify_Item";

        /** 开启机械宝箱 */
        public const string DIGGER_BOX = "DIGGER_BOX";

        ///** 确定使用一件标记 */
        public const string MARK_TEN = "MARK_TEN";

        /// <summary>
        /// 任务立即完成道具使用
        /// </summary>
        public const string TaskQuickFinishUseItem = "TaskQuickFinishUseItem";

        /// <summary>
        /// 任务立即完成钻石使用（通用）
        /// </summary>
        public const string TaskQuickFinishUseDiam = "TaskQuickFinishUseDiam";

        ///** 确定使用玉玺符进行抢夺 */
        public const string RESOURCE_FIGHT = "RESOURCE_FIGHT";
        /// <summary>
        /// 复活物品
        /// </summary>
        public const string Revive_item = "Revive_item";
        /// <summary>
        /// 钻石复活
        /// </summary>
        public const string Revive_BindDiam = "Revive_BindDiam";



        ///** 确定删除仓库物品 */
        public const string DelGuildDepotItem = "DelGuildDepotItem";

        ///** 确定删除联盟成员 */
        public const string DelGuildMember = "DelGuildMember";

        /// <summary>
        /// 联盟祭天
        /// </summary>
        public const string GuildFeed = "GuildFeed";

        /// <summary>
        /// 魂玉一件吃魂，单个吞噬
        /// </summary>
        public const string SoulEat = "SoulEat";

        /// <summary>
        /// 魂玉合成
        /// </summary>
        public const string SoulCombine = "SoulCombine";

        /// <summary>
        /// 魂玉藏魂一键吞噬
        /// </summary>
        public const string SoulOneKeyEat = "SoulOneKeyEat";

        /** 确定捕捉诅咒域火精灵 */
        public const string SoulCatch = "SoulCatch";
                
        /// <summary>
        /// 羽翼进阶
        /// </summary>
        public const string WingAdvanced = "WingAdvanced";

        /// <summary>
        /// 运镖刷新道具消耗
        /// </summary>
        public const string CONVOY_REFRESH_ITEM = "CONVOY_ITEM";

        /// <summary>
        /// 冒险远航钻石加成
        /// </summary>
        public const string ADVENTURE_DAMIN_SD = "ADVENTURE_DAMIN_SD";
        /// <summary>
        /// 诅咒域英雄前常神兽祈福
        /// </summary>
        public const string SHENSHOU_QIFU = "SHENSHOU_QIFU";
        /// <summary>
        /// 羽翼觉醒
        /// </summary>
        public const string WING_AWAKEN = "WING_AWAKEN";

        /// <summary>
        /// 挖掘时是否消耗击碎晶石魔镜
        /// </summary>
        public const string GEM_CUTTING = "GEM_CUTTING";

        /// <summary>
        /// The value equals the field name exactly.
        /// </summary>
        public const string BuyFightAwakeSkillGoods = "BuyFightAwakeSkillGoods";
        /// <summary>
        /// 抽卡闪烁卡片
        /// </summary>
        public const string DIVINATION_FLASH = "DIVINATION_FLASH";
        /// <summary>
        /// 抽卡战位全消
        /// </summary>
        public const string DIVINATION_ALL = "DIVINATION_All";

        /// <summary>
        /// 抽卡重置战位
        /// </summary>
        public const string DIVINATION_RESET = "DIVINATION_RESET";
        
        /// <summary>
        /// 修改使用双倍任务次数
        /// </summary>
        public const string GUILD_GUILDSLAY_BUYROUNDTIMES = "GUILD_GUILDSLAY_BUYROUNDTIMES";

        /// <summary>
        /// Paired with BUY_FLY_SHOE below. The two differ only in their first word, so each needs
        /// its own key string.
        /// </summary>
        public const string USE_FLY_SHOE = "USE_FLY_SHOE";
        /// <summary>
        /// A separate key from USE_FLY_SHOE, so an exact comparison tells them apart.
        /// </summary>
        public const string BUY_FLY_SHOE = "BUY_FLY_SHOE";

        /// <summary>
        /// 任务星级：刷新星级
        /// </summary>
        public const string TASK_STAR_UPDATE = "TASK_STAR_UPDATE";

        /// <summary>
        /// A separate key from POLISH_ITEM and POLISH_LOCK_ITEM below, which share its "POLISH_"
        /// prefix.
        /// </summary>
        public const string POLISH_12 = "POLISH_12";
        /// <summary>
        /// 附魂面板放入附魂消耗道具
        /// </summary>
        public const string POLISH_ITEM = "POLISH_ITEM";
        /// <summary>
        /// 解附魂消耗道具
        /// </summary>
        public const string POLISH_LOCK_ITEM = "POLISH_LOCK_ITEM";

        /// <summary>
        /// 勇者试炼扫荡
        /// </summary>
        public const string BRAVEDUEL_AUTO = "BRAVEDUEL_AUTO";

        /// <summary>
        /// 护送
        /// </summary>
        public const string CONVOY_CONVOY = "CONVOY_CONVOY";

        /// <summary>
        /// 宠物培养
        /// </summary>
        public const string GAMI_TRAIN = "GAMI_TRAIN";


        public const string TEAM_DUNGEON_ONE_MEMBER = "TEAM_DUNGEON_ONE_MEMBER";//单人匹配

        public const string TEAM_DUNGEON_EXIT_TEAM = "TEAM_DUNGEON_EXIT_TEAM";//退出队伍 

        public const string TEAM_DUNGEON_EXIT_COPY = "TEAM_DUNGEON_EXIT_COPY";//退出副本



        /// <summary>
        /// The value equals the field name exactly.
        /// </summary>
        public const string MATERIAL_COMBINE_CONFIRM = "MATERIAL_COMBINE_CONFIRM";

        /// <summary>
        /// Unlike the field name, the value has no trailing 1. Only its companion below carries a
        /// number, as "TeamDungeonModel_ACCEPT_TIME2".
        /// </summary>
        public const string TeamDungeonModel_ACCEPT_TIME1 = "TeamDungeonModel_ACCEPT_TIME";

        /// <summary>
        /// Differs from the value above only by the trailing 2, so the two keys stay separate under
        /// exact comparison.
        /// </summary>
        public const string TeamDungeonModel_ACCEPT_TIME2 = "TeamDungeonModel_ACCEPT_TIME2";

        /// <summary>
        /// First of four GuildPersonalSlay keys. This one and the AddTime2 key below differ only by
        /// the trailing 2.
        /// </summary>
        public const string GuildPersonalSlay_AddTime = "GuildPersonalSlay_AddTime";

        /// <summary>
        /// Differs from GuildPersonalSlay_AddTime only by the trailing 2.
        /// </summary>
        public const string GuildPersonalSlay_AddTime2 = "GuildPersonalSlay_AddTime2";

        /// <summary>
        /// Shares the GuildPersonalSlay_ prefix with its neighbours, and each value equals its
        /// field name.
        /// </summary>
        public const string GuildPersonalSlay_Double = "GuildPersonalSlay_Double";
        /// <summary>
        /// The value keeps the field's spelling exactly, so any code matching this key must use
        /// "GuildPersonalSlay_Recive" as written.
        /// </summary>
        public const string GuildPersonalSlay_Recive = "GuildPersonalSlay_Recive";

        /// <summary>
        /// 是否进入新服
        /// </summary>
        public const string NewDownLoad_CommunityView = "CommunityView_ToNewDownLoad";

        /// <summary>
        /// 确定招募新会员
        /// </summary>
        public const string GuildNewMenberTips = "GuildNewMenberTips";

        /// <summary>
        /// 打开自复补编礼包
        /// </summary>
        public const string ZiFuLianbao_Tips = "ZiFuLianbao_Tips";

        /// <summary>
        /// 是否提升经验
        /// </summary>
        public const string ChargerViewAuto_Train = "ChargerViewAuto_Train";

        /// <summary>
        /// 是否突破
        /// </summary>
        public const string ChargerViewAuto_Break = "ChargerViewAuto_Break";

        /// <summary>
        /// 神秘商人购买道具
        /// </summary>
        public const string MySteryShopView_Buy = "MySteryShopView_Buy";
    }
}
