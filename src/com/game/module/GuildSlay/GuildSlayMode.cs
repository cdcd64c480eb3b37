/*
 * Holds the client-side state of the guild slay activity and broadcasts each change to listening
 * views. Server-message handlers (the On* methods) store the incoming values and then call
 * DataUpdateWithParam with one of the UPDATE_* codes, so a listener always reads values that are
 * already updated. Remaining times are turned into absolute points on Time.realtimeSinceStartup.
 * The two rank lists are built page by page: page 1 or below replaces the list, and later pages
 * append to it. A flash index marks where the newest rows begin, so views redraw only those rows.
 * SetGuildBadge is a separate UI helper that lays out badge icons for a level.
 */
using System.Collections.Generic;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayMode : BaseMode<GuildSlayMode>
    {
        /// <summary>
        /// Each constant is passed as the code argument of DataUpdateWithParam, and listeners
        /// compare against it to choose what to refresh. The values must stay distinct.
        /// </summary>
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_INFO = 2;
        public const byte UPDATE_HP = 3;
        public const byte UPDATE_MYRANK = 4;
        public const byte UPDATE_BATTLEINFO = 5;
        public const byte UPDATE_START = 6;
        public const byte UPDATE_RANK = 7;
        public const byte UPDATE_HURT = 8;
        public const byte UPDATE_PERSONALRANK = 9;

        /// <summary>
        /// IsStart treats the value 1 as the running state.
        /// </summary>
        public byte State { get; private set; }
        /// <summary>
        /// This is an absolute time on the realtimeSinceStartup clock, not a duration. For example,
        /// restTime 60 received at realtime 100 gives 160, and the time left is RestTime minus the
        /// current realtime.
        /// </summary>
        public float RestTime { get; private set; }
        public ushort AvailRoundTimes { get; private set; }
        /// <summary>
        /// Absolute deadline on the realtimeSinceStartup clock, stored the same way as RestTime.
        /// </summary>
        public float CountdownTime { get; private set; }
        public ushort BuyRoundTimes { get; private set; }

        public byte Page { get; set; }                          // 公会排行榜当前页码
        public byte PageSum { get; private set; }               // 公会排行榜总页数

        public byte Personal_Page { get; set; }                // 个人排行榜当前页码
        public byte Personal_PageSum { get; private set; }     // 个人排行榜总页数

        /// <summary>
        /// Index of the first row that came with the latest guild rank page. It is 0 after a first
        /// page, or the old list length after an appended page.
        /// </summary>
        public int flashIndex { get; private set; }

        /// <summary>
        /// On a first page this field takes the message's own list object, and later pages are
        /// appended to it.
        /// </summary>
        public List<PCustomDataType.PGuildSlayRank> rankList = new List<PCustomDataType.PGuildSlayRank>();

        public int Personal_FlashIndex { get; private set; }

        public List<PCustomDataType.PGuildSlayPersonalRank> PersonalRankList = new List<PCustomDataType.PGuildSlayPersonalRank>();

        /// <summary>
        /// Last message received by OnMyRank; it stays null until the first one arrives.
        /// </summary>
        public GuildSlayMyRankInfoMsg_98_3 MyRank;

        /// <summary>
        /// True only when the player belongs to a guild (guildId &gt; 0) and State is 1.
        /// </summary>
        public bool IsStart { get { return MeVo.instance.guildId > 0 && State == 1; } }

        public void OnState(byte state, uint restTime)
        {
            // State and RestTime are set before UpdateActBtn because IsStart reads State, and
            // before the broadcast so listeners see the new values.
            State = state;
            RestTime = restTime + Time.realtimeSinceStartup;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(241, IsStart); // 公会任务按钮状态
            DataUpdateWithParam(UPDATE_STATE, null);
        }

        /// <summary>
        /// Stores the values and converts countdownTime from seconds left into an absolute
        /// deadline.
        /// </summary>
        public void OnInfo(ushort availRoundTimes, uint countdownTime, ushort buyRoundTimes)
        {
            AvailRoundTimes = availRoundTimes;
            CountdownTime = Time.realtimeSinceStartup + countdownTime;
            BuyRoundTimes = buyRoundTimes;
            DataUpdateWithParam(UPDATE_INFO, null);
        }

        public void OnMyRank(GuildSlayMyRankInfoMsg_98_3 msg)
        {
            MyRank = msg;
            DataUpdateWithParam(UPDATE_MYRANK, msg);
        }

        /// <summary>
        /// Normalises the boss hp message in place and then passes the same object on to listeners.
        /// </summary>
        public void OnBossHp(GuildSlayBossHpMsg_98_4 msg)
        {
            if (msg.hpFull == 0)   // 没有打过BOSS或者打过 boss 已死亡
            {
                // Setting 1/1 instead of 0/0 makes any hp/hpFull ratio come out as 1 rather than a
                // division by zero.
                msg.hpFull = 1;
                msg.hp = 1;
            }
            DataUpdateWithParam(UPDATE_HP, msg);
        }

        public void OnBattleInfo(GuildSlayBattleInfoMsg_98_6 msg)
        {
            DataUpdateWithParam(UPDATE_BATTLEINFO, msg);
        }
        public void OnStart()
        {
            DataUpdateWithParam(UPDATE_START, null);
        }

        /// <summary>
        /// Merges one page of the guild ranking into rankList. For example, with 10 rows loaded and
        /// page 2 bringing 10 more, flashIndex becomes 10 and the list holds 20. Page 0 counts as a
        /// first page as well.
        /// </summary>
        public void OnRank(GuildSlayRankMsg_98_9 msg)
        {
            Page = msg.page;
            PageSum = msg.pageSum;
            // The old count is taken before the list grows, so it points at the first appended
            // row.
            flashIndex = rankList.Count;
            if (Page <= 1)
            {
                flashIndex = 0;
                rankList = msg.list;
            }
            else
            {
                rankList.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_RANK, null);
        }

        /// <summary>
        /// Ensures obj has badge slots, resets three of them, and then fills them for level lv.
        /// Existing children are reused, and the first three are taken as slots.
        /// </summary>
        public void SetGuildBadge(GameObject obj, byte lv)
        {
            UISprite[] sps = new UISprite[3];
            if (obj.transform.childCount == 0)
            {
                NGUITools.AddChild(obj);
                NGUITools.AddChild(obj);
                NGUITools.AddChild(obj);
            }
            for (int i = 0; i < sps.Length; i++)
            {
                // Each slot is reset to an empty, active 30x30 sprite at depth 100. This clears
                // leftovers from an earlier level before the branches below fill it again.
                var go = obj.transform.GetChild(i).gameObject;
                sps[i] = NGUITools.AddMissingComponent<UISprite>(go);

                var sp = sps[i];
                sp.spriteName = string.Empty;
                NGUITools.SetActive(sp, true);
                var pos = sp.transform.localPosition;
                var size = 30;
                sp.height = size;
                sp.width = size;
                // Gives x = -30, 0, 30, so the three slots sit centred on obj.
                pos.x = (i - 1) * 30;
                sp.transform.localPosition = pos;
                sp.depth = 100;
            }

            // Level 0 or any level above 10 shows the same sprite in all three slots.
            if (lv < 1 || lv > 10) //无徽章
            {
                for (int i = 0; i < 3; i++)
                {
                    sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    sps[i].spriteName = "gh_tiaozhan";
                }
            }
            else if (lv == 1) //传说徽章
            {
                // Level 1 shows a single centred icon. MakePixelPerfect resizes it to the sprite's
                // own size, replacing the 30x30 set above.
                sps[1].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                NGUITools.SetActive(sps[0], false);
                NGUITools.SetActive(sps[2], false);
                sps[1].spriteName = "gh_chuanshuo";
                sps[1].MakePixelPerfect();
            }
            else if (lv >= 2 && lv <= 4)//一星二星三星
            {
                // Inside each band of three levels, the icon count is 3 minus the offset from the
                // band start, and icons are right-aligned. For example, lv 2 shows three, lv 3
                // shows the right two, and lv 4 shows only the rightmost. Unused leading slots get
                // a null atlas and keep their empty spriteName.
                if (lv == 2)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "gh_chuanqi";
                    }
                }
                else if (lv == 3)
                {
                    sps[0].atlas = null;
                    for (int i = 1; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "gh_chuanqi";
                    }
                }
                else if (lv == 4)
                {
                    sps[0].atlas = null;
                    sps[1].atlas = null;
                    for (int i = 2; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "gh_chuanqi";
                    }
                }
            }
            else if (lv >= 5 && lv <= 7)//一星二星三星
            {
                // Levels 5 to 7 follow the same three-two-one pattern with the "star06" sprite.
                if (lv == 5)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star06";
                    }
                }
                else if (lv == 6)
                {
                    sps[0].atlas = null;
                    for (int i = 1; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star06";
                    }
                }
                else if (lv == 7)
                {
                    sps[0].atlas = null;
                    sps[1].atlas = null;
                    for (int i = 2; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star06";
                    }
                }
            }
            else if (lv >= 8 && lv <= 10)//一星二星三星
            {
                // Levels 8 to 10 follow the same pattern with the "star80" sprite.
                if (lv == 8)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star80";
                    }
                }
                else if (lv == 9)
                {
                    sps[0].atlas = null;
                    for (int i = 1; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star80";
                    }
                }
                else if (lv == 10)
                {
                    sps[0].atlas = null;
                    sps[1].atlas = null;
                    for (int i = 2; i < 3; i++)
                    {
                        sps[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sps[i].spriteName = "star80";
                    }
                }
            }
        }

        /// <summary>
        /// Passes the attack message straight to listeners without storing it.
        /// </summary>
        public void OnHurt(GuildSlayAttackMsg_98_7 msg)
        {
            DataUpdateWithParam(UPDATE_HURT, msg);
        }

        /// <summary>
        /// Mirrors OnRank for the personal ranking, so first pages replace PersonalRankList and
        /// later pages append with Personal_FlashIndex at the old length. GuildSlayPersonalRankView
        /// redraws from that index.
        /// </summary>
        public void OnPersonalRank(GuildSlayPersonalRankMsg_98_12 msg)
        {
            Personal_Page = msg.page;
            Personal_PageSum = msg.pageSum;
            Personal_FlashIndex = PersonalRankList.Count;
            if (Personal_Page <= 1)
            {
                Personal_FlashIndex = 0;
                PersonalRankList = msg.list;
            }
            else
            {
                PersonalRankList.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_PERSONALRANK, null);
        }
    }
}
