namespace com.game.module.Task
{
    /// <summary>
    /// Statuses follow in order from 1 to 3.
    /// </summary>
    public enum TaskStatu //任务的状态
    {
        StatuUnAccept = 1,//未接取
        StatuAccepted = 2,//已接取
        StatuFinished = 3,//已完成
    }

    /// <summary>
    /// Numbered explicitly from 1. Values 15 to 18 are unused, and KillMonster jumps to 19.
    /// </summary>
    public enum TaskSubType//子类型枚举
    {
        /// <summary>
        /// 招收
        /// </summary>
        zs = 1,
        /// <summary>
        /// 商贸
        /// </summary>
        sd = 2,
        /// <summary>
        /// 鬼谜
        /// </summary>
        gm = 3,
        /// <summary>
        /// 活动
        /// </summary>
        hd = 4,
        /// <summary>
        /// npc
        /// </summary>
        npc = 5,
        /// <summary>
        /// 普通副本
        /// </summary>
        pfb = 6,
        /// <summary>
        /// 精英副本
        /// </summary>
        jfb = 7,
        /// <summary>
        /// 噩梦副本
        /// </summary>
        kfb = 8,
        /// <summary>
        /// The values below have no description here, but their numbers must match the server's
        /// task data.
        /// </summary>
        cj = 9,

        sh = 10,
        t = 11,
        sr = 12,
        tznpc = 13,
        kill = 14,
        KillMonster = 19,
        killCollect = 20,
        convoy = 21,
        pad = 22,
        pose = 23,
        tmon = 24,
    }

    /// <summary>
    /// Values may be stored or compared as ints, so existing numbers must not change.
    /// </summary>
    public enum TaskType//主要类型枚举
    {
        /// <summary>
        /// 剧情任务
        /// </summary>
        Main = 1,
        /// <summary>
        /// 师门任务
        /// </summary>
        Week = 2,
        /// <summary>
        /// 宗族任务
        /// </summary>
        Guild = 3,
        /// <summary>
        /// 活动任务
        /// </summary>
        Map = 4,
        /// <summary>
        /// 历练
        /// </summary>
        Practice = 5,
        /// <summary>
        /// 经验
        /// </summary>
        Exp = 6,

        /// <summary>
        /// Has no description but must stay 7.
        /// </summary>
        Reward = 7,
        /// <summary>
        /// 丝路任务
        /// </summary>
        SilkRoad = 8,

        /// <summary>
        /// ZhiXian through ZhiXian6 fill 9 to 15. The members after them continue explicitly to 17.
        /// </summary>
        ZhiXian = 9,

        ZhiXian1 = 10,
        ZhiXian2 = 11,
        ZhiXian3 = 12,
        ZhiXian4 = 13,
        ZhiXian5 = 14,
        ZhiXian6 = 15,
        TeamTask=16,
        ConvoyTask = 17,
        /// <summary>
        /// 阁谜活动任务
        /// </summary>
        GamiTaskActivity = 101,
        /// <summary>
        /// 阁谜文化任务
        /// </summary>
        GamiTaskCulture = 102,
        /// <summary>
        /// 情侣任务
        /// </summary>
        LoveTask= 103,
        /// <summary>
        /// 任务的最大数量
        /// </summary>
        Max = 1000,

        //20~70预留给主线任务大阵营显示的类型
        Special = 19, //屠魔任务
        /// <summary>
        /// Members from 20 to 70 fill the reserved range, one per value. They are declared after
        /// Max but sort by their numeric value.
        /// </summary>
        ZhiXian20 = 20,
        ZhiXian21 =21,
        ZhiXian22 =22,
        ZhiXian23	 =23,
        ZhiXian24	 =24,
        ZhiXian25	 =25,
        ZhiXian26	 =26,
        ZhiXian27	 =27,
        ZhiXian28	 =28,
        ZhiXian29	 =29,
        ZhiXian30	 =30,
        ZhiXian31	 =31,
        ZhiXian32	 =32,
        ZhiXian33	 =33,
        ZhiXian34	 =34,
        ZhiXian35	 =35,
        ZhiXian36	 =36,
        ZhiXian37	 =37,
        ZhiXian38	 =38,
        ZhiXian39	 =39,
        ZhiXian40	 =40,
        ZhiXian41	 =41,
        ZhiXian42	 =42,
        ZhiXian43	 =43,
        ZhiXian44	 =44,
        ZhiXian45	 =45,
        ZhiXian46	 =46,
        ZhiXian47	 =47,
        ZhiXian48	 =48,
        ZhiXian49	 =49,
        ZhiXian50	 =50,
        ZhiXian51	 =51,
        ZhiXian52	 =52,
        ZhiXian53	 =53,
        ZhiXian54	 =54,
        ZhiXian55	 =55,
        ZhiXian56	 =56,
        ZhiXian57	 =57,
        ZhiXian58	 =58,
        ZhiXian59	 =59,
        ZhiXian60	 =60,
        ZhiXian61	 =61,
        ZhiXian62	 =62,
        ZhiXian63	 =63,
        ZhiXian64	 =64,
        ZhiXian65	 =65,
        ZhiXian66	 =66,
        ZhiXian67	 =67,
        ZhiXian68	 =68,
        ZhiXian69	 =69,
        ZhiXian70 =70,
    }
}
