namespace com.game.consts
{
    /// <summary>
    /// Only the three pray types are readonly instance fields, so reading them needs a GuildConst
    /// instance. Every other member is a compile-time constant that is copied into callers when
    /// they are built.
    /// </summary>
    class GuildConst
    {
        /// <summary>
        /// 许愿池祈祷类型 小
        /// </summary>
        public readonly byte PRAY_TYPE1 = 1;

        /// <summary>
        /// 许愿池祈祷类型 中
        /// </summary>
        public readonly byte PRAY_TYPE2 = 2;

        /// <summary>
        /// 许愿池祈祷类型 大
        /// </summary>
        public readonly byte PRAY_TYPE3 = 3;

        public const int MAX_TRAINEE_NUM = 20;

        public const int MAX_VICE_PRESIDENT_NUM = 3;

        public const int MAX_HEALTH = 100;

        /// <summary>
        /// For example, 45 entries at 10 per page fill 5 pages, and the last page holds 5.
        /// </summary>
        public const int PER_PAGE_NUM = 10;

        public const int MIN_AUTO_CHANGE_LEVEL = 100;

        /// <summary>
        /// 成员增员 任命
        /// </summary>
        public const byte MEMBER_OPER_ASSIGN = 0;

        /// <summary>
        /// 成员增员 升职
        /// </summary>
        public const byte MEMBER_OPER_PROMOTION = 1;

        /// <summary>
        /// 成员增员 降职
        /// </summary>
        public const byte MEMBER_OPER_REDUCE = 2;

        /// <summary>
        /// 成员增员 踢出
        /// </summary>
        public const byte MEMBER_OPER_KICK = 3;

        public const int MAX_DEPOT_ITEM_NUM = 50;

        public const byte GUILD_MEMBER_TYPE_GIFT = 1;

        public const byte GUILD_MEMBER_TYPE_TEAMCOPY = 2;

        public const byte GUILD_MEMBER_TYPE_MARRY = 3;

        public const int STAR_MAZE_NPCID = 100134;

        /// <summary>
        /// 军团挖矿坐标
        /// </summary>
        public const float GUILD_ANIMAL_POS_X = 18;

        /// <summary>
        /// This is used together with GUILD_ANIMAL_POS_X as one map coordinate.
        /// </summary>
        public const float GUILD_ANIMAL_POS_Y = 29;
    }
}
