/*
 * Holds fixed numeric ids for mall entries grouped by use, such as feathers, awaken stones, refine
 * and strengthen materials, fashion, mount, convoy, cross-server and relic items, plus a lookup
 * from goods ids to those mall ids. GetMallId is a pure switch over the goods id: it reads only
 * the constants declared here, keeps no state, and can be called in any order. Several groups are
 * consecutive runs, so goods ids and mall ids advance together inside a group.
 */
namespace com.game.consts
{
    /// <summary>
    /// All members are const or static, so the class is used without creating instances.
    /// </summary>
    class MallConst
    {
        /// <summary>
        /// 消耗神铸石的道具id 1为武器,普通防具 11为武器防具 13头盔 15腰 17鞋
        /// </summary>
        public const uint Polish_Id1 = 1;
        public const uint Polish_Id2 = 11;
        public const uint Polish_Id3 = 13;

        public const uint Polish_Id4 = 15;
        public const uint Polish_Id5 = 17;

        /// <summary>
        /// The four feather ids run 300 to 303 and are reached from goods ids 100039 to 100042 in
        /// the same order.
        /// </summary>
        public const uint Feather_1 = 300;// 消耗的羽毛
        public const uint Feather_2 = 301;// 消耗的羽毛
        public const uint Feather_3 = 302;// 消耗的羽毛
        public const uint Feather_4 = 303;// 消耗的羽毛

        /// <summary>
        /// 消耗强化石
        /// </summary>
        public const uint Feather_awaken_0 = 80;// 强化石
        /// <summary>
        /// Awaken ids run 80 to 89, so stone n has id 80 + n, and GetMallId maps goods 100050 + n
        /// to it.
        /// </summary>
        public const uint Feather_awaken_1 = 81;// 强化石
        public const uint Feather_awaken_2 = 82;// 强化石
        public const uint Feather_awaken_3 = 83;// 强化石
        public const uint Feather_awaken_4 = 84;// 强化石
        public const uint Feather_awaken_5 = 85;// 强化石
        public const uint Feather_awaken_6 = 86;// 强化石
        public const uint Feather_awaken_7 = 87;// 强化石
        public const uint Feather_awaken_8 = 88;// 强化石
        public const uint Feather_awaken_9 = 89;// 强化石

        /// <summary>
        /// 炼制术1耗材
        /// </summary>
        public const uint ID_REFINE_1 = 2;

        /// <summary>
        /// 炼制术2耗材
        /// </summary>
        public const uint ID_REFINE_2 = 12;
        /// <summary>
        /// 炼制术3耗材
        /// </summary>
        public const uint ID_REFINE_3 = 14;

        /// <summary>
        /// 炼制术4耗材
        /// </summary>
        public const uint ID_REFINE_4 = 16;

        /// <summary>
        /// 强化术
        /// </summary>
        public const uint ID_STRENGTHEN = 3;

        /// <summary>
        /// 鉴定
        /// </summary>
        public const uint ID_IDENTIFY = 5;

        /// <summary>
        /// 时装1耗材
        /// </summary>
        public const uint Stren_fashion_1 = 6;

        /// <summary>
        /// 时装2耗材
        /// </summary>
        public const uint Stren_fashion_2 = 9;

        /// <summary>
        /// 时装3耗材
        /// </summary>
        public const uint Stren_fashion_3 = 0;

        /// <summary>
        /// 神武耗材
        /// </summary>
        public const uint Stren_god = 7;

        /// <summary>
        /// 精灵1耗材
        /// </summary>
        public const uint Stren_wing_1 = 8;

        /// <summary>
        /// 精灵2耗材
        /// </summary>
        public const uint Stren_wing_2 = 10;

        /// <summary>
        /// 精灵3耗材
        /// </summary>
        public const uint Stren_wing_3 = 0;

        public const uint QIANDAIZI = 400;

        /// <summary>
        /// Mount upgrade ids are not consecutive: 200, then 206 and 207.
        /// </summary>
        public const uint ID_MOUNT_UP_1 = 200;
        public const uint ID_MOUNT_UP_2 = 206;
        public const uint ID_MOUNT_UP_3 = 207;


        /// <summary>
        /// Convoy ids run 800 to 807, so ID_CONVOYUP_k is 799 + k, reached from goods 100091 + k.
        /// </summary>
        public const uint ID_CONVOYUP_1 = 800;
        public const uint ID_CONVOYUP_2 = 801;
        public const uint ID_CONVOYUP_3 = 802;
        public const uint ID_CONVOYUP_4 = 803;
        public const uint ID_CONVOYUP_5 = 804;
        public const uint ID_CONVOYUP_6 = 805;
        public const uint ID_CONVOYUP_7 = 806;
        public const uint ID_CONVOYUP_8 = 807;

        /// <summary>
        /// 战魂
        /// </summary>
        public const uint ID_FIGHTAWARD_1 = 900;
        /// <summary>
        /// Fight award ids 900 to 903 pair with goods ids 100100 to 100103.
        /// </summary>
        public const uint ID_FIGHTAWARD_2 = 901;
        public const uint ID_FIGHTAWARD_3 = 902;
        public const uint ID_FIGHTAWARD_4 = 903;

        /// <summary>
        /// 军团战
        /// </summary>
        public const uint ID_GUILD_SIEGE = 110;
        // 遗迹套装
        public const uint ID_RELIC_BREAK_1 = 954;
        /// <summary>
        /// Relic break ids form one run from 954 to 957.
        /// </summary>
        public const uint ID_RELIC_BREAK_2 = 955;
        public const uint ID_RELIC_BREAK_3 = 956;
        public const uint ID_RELIC_BREAK_4 = 957;

        /// <summary>
        /// Looks the goods id up case by case and returns the matching constant; for example goods
        /// 100055 hits the case returning Feather_awaken_5, which is 85, and goods 100094 returns
        /// ID_CONVOYUP_3, which is 802. The result is a uint, so unmatched ids come back as 0
        /// rather than an error.
        /// </summary>
        public static uint GetMallId(uint goodsId)
        {
            switch (goodsId)
            {
                case 100039:
                    return Feather_1;
                case 100040:
                    return Feather_2;
                case 100041:
                    return Feather_3;
                case 100042:
                    return Feather_4;
                case 100050:
                    return Feather_awaken_0;
                case 100051:
                    return Feather_awaken_1;
                case 100052:
                    return Feather_awaken_2;
                case 100053:
                    return Feather_awaken_3;
                case 100054:
                    return Feather_awaken_4;
                case 100055:
                    return Feather_awaken_5;
                case 100056:
                    return Feather_awaken_6;
                case 100057:
                    return Feather_awaken_7;
                case 100058:
                    return Feather_awaken_8;
                case 100059:
                    return Feather_awaken_9;
                case 100013:
                    return Stren_fashion_1;
                   
                case 100104:
                    return Stren_fashion_2;
                // 100105 resolves to Stren_fashion_3, whose value is 0, the same as the default,
                // so a caller sees the same result as for an unlisted id.
                case 100105:
                    return Stren_fashion_3;
                case 100066:
                    return ID_GUILD_SIEGE;
                 
                // 坐骑升阶
                case 100047:
                    return ID_MOUNT_UP_1;
                case 100048:
                    return ID_MOUNT_UP_2;
                case 100049:
                    return ID_MOUNT_UP_3;
                // Goods 100067 yields Polish_Id1, value 1, even though it sits after the mount
                // upgrade cases.
                case 100067:
                    return Polish_Id1;
                // 跑商
                case 100092:
                    return ID_CONVOYUP_1;
                case 100093:
                    return ID_CONVOYUP_2;
                case 100094:
                    return ID_CONVOYUP_3;
                case 100095:
                    return ID_CONVOYUP_4;
                case 100096:
                    return ID_CONVOYUP_5;
                case 100097:
                    return ID_CONVOYUP_6;
                case 100098:
                    return ID_CONVOYUP_7;
                case 100099:
                    return ID_CONVOYUP_8;
                // 跨服战
                case 100100:
                    return ID_FIGHTAWARD_1;
                case 100101:
                    return ID_FIGHTAWARD_2;
                case 100102:
                    return ID_FIGHTAWARD_3;
                case 100103:
                    return ID_FIGHTAWARD_4;

                // Any goods id not listed, including zero, returns 0, meaning no mall id is known
                // for it.
                default:
                    return 0;
            }
        }
    }
}
