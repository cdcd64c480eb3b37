/*
 * Main window of the guild slay feature. Three toggles switch between fight, rank and reward
 * sub-views that live inside this view's prefab, and two bottom bars show the player's guild name,
 * damage and rank. Opening the view asks GuildSlayControl for battle and general info, and each
 * selected tab also asks for the player's rank info. That reply arrives through GuildSlayMode's
 * dataUpdatedWithParam event as code 4 and fills the labels and badge. While the view updates,
 * boss HP is requested once a minute, and closing the view closes all three sub-views.
 */
using System;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.GuildSlay
{
    class GuildSlayView : BaseView<GuildSlayView>
    {
        UIToggle ckb_fight;

        UIToggle ckb_rank;
        UIToggle ckb_reward;
        Button btn_pr;
        GameObject bottom;
        UILabel guildName;
        UILabel labAtt;

        UILabel labRank;
        GameObject badge;
        GameObject bottom2;
        UILabel guildName2;
        UILabel labAtt2;
        Button btn_pr2;

        public override string url
        {
            get { return "UI/GuildSlay/GuildSlayView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 241; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };

            ckb_fight = FindInChild<UIToggle>("function/ckb_fight");
            ckb_fight.onStateChange = OnFight;

            ckb_rank = FindInChild<UIToggle>("function/ckb_rank");
            ckb_rank.onStateChange = OnRank;

            ckb_reward = FindInChild<UIToggle>("function/ckb_reward");
            ckb_reward.onStateChange = OnReward;

            bottom = FindChild("bottom");
            bottom2 = FindChild("fight/ready/bottom");

            guildName = FindInChild<UILabel>("bottom/guildName");
            labAtt = FindInChild<UILabel>("bottom/att");
            labRank = FindInChild<UILabel>("bottom/rank");

            btn_pr = FindInChild<Button>("bottom/btn_pr");
            btn_pr.onClick = OnPrClick;

            btn_pr2 = FindInChild<Button>("fight/ready/bottom/btn_pr");
            btn_pr2.onClick = OnPrClick;

            badge = FindChild("bottom/badge");
            guildName2 = FindInChild<UILabel>("fight/ready/bottom/guildName");
            labAtt2 = FindInChild<UILabel>("fight/ready/bottom/att");

            // The sub-view singletons are bound to child objects of this prefab rather than
            // loading their own.
            Singleton<GuildSlayFightView>.Instance.gameObject = FindChild("fight");
            Singleton<GuildSlayRankView>.Instance.gameObject = FindChild("rank");
            Singleton<GuildSlayRewardView>.Instance.gameObject = FindChild("reward");

            // Done last, so the sub-view objects and all handlers above are in place when the
            // fight tab is turned on.
            ckb_fight.value = true;
        }

        /// <summary>
        /// Shared by both personal-rank buttons: the one in the main bottom bar and the one in the
        /// fight view's ready bar.
        /// </summary>
        private void OnPrClick(GameObject go)
        {
            Singleton<GuildSlayPersonalRankView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildSlayControl>.Instance.GetBattleInfo();
            Singleton<GuildSlayControl>.Instance.GetInfo();

            guildName.text = MeVo.instance.guildName;
            guildName2.text = MeVo.instance.guildName;
        }

        
        /// <summary>
        /// Starts at 0, so the first Update sends a boss HP request at once. Later requests come at
        /// least 60 seconds apart in real time, unaffected by time scale.
        /// </summary>
        float nextUpdateTime;
        public override void Update()
        {
            if (Time.realtimeSinceStartup > nextUpdateTime)
            {
                nextUpdateTime = Time.realtimeSinceStartup + 60;

                Singleton<GuildSlayControl>.Instance.GetBossHp();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Only code 4 is handled, and its param must be a GuildSlayMyRankInfoMsg_98_3 or the cast
        /// throws. Damage goes to both bars, rank only to the first.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 4)
            {
                GuildSlayMyRankInfoMsg_98_3 msg = (GuildSlayMyRankInfoMsg_98_3) param;

                labRank.text = msg.rank.ToString();
                labAtt.text = msg.damage.ToString();
                labAtt2.text = msg.damage.ToString();

                Singleton<GuildSlayMode>.Instance.SetGuildBadge(badge, msg.badge);
            }
        }

        /// <summary>
        /// Each tab handler opens its sub-view when checked and closes it when unchecked. It
        /// requests rank info first, so the bottom bars refresh through code 4.
        /// </summary>
        void OnReward(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRewardView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRewardView>.Instance.CloseView();
            }
        }

        void OnRank(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRankView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRankView>.Instance.CloseView();
            }
        }

        public void OnFight(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayFightView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayFightView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Toggles only the first bottom bar; the fight view's ready bar is left as it is.
        /// </summary>
        public void ShowBottom(bool isShow)
        {
            bottom.SetActive(isShow);
        }

        /// <summary>
        /// Closes all three sub-views, whichever tab is on, before this view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildSlayFightView>.Instance.CloseView();
            Singleton<GuildSlayRankView>.Instance.CloseView();
            Singleton<GuildSlayRewardView>.Instance.CloseView();
        }
    }
}
