/*
 * Drives the arena lobby panel: a paged leaderboard, the player's own rank row, a two-bar score
 * track of goal rewards, and buttons for matching, rank rewards and the daily log. Opening the
 * view resets the rank page and requests the first page plus self info from PVPLuanDouControl.
 * Replies arrive as PVPLuanDouMode update codes 1000 and 1002, which DataUpdated routes to
 * UpdateRankList and UpdateSelfInfo. UpdateSelfInfo also rebuilds RewardLine1 and RewardLine2,
 * which the reward buttons later send as batch claims. A once-per-second Update shows the
 * remaining activity time and enables the start button only during activity time.
 */
using com.elrinia.bases.debug;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Waiting;
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.module.map;
using UnityEngine;
using PCustomDataType;
using com.game.module.PVPLd.view;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouView : BaseView<PVPLuanDouView>
    {

        private ItemAsynCreater rankList;
        private ItemAsynCreater rewardList;
        private PVPLuanDouRankItem MyRankItem;

        private Button btn_rankReward;
        private Button btn_startFight;
        private Button btn_log;

        private UIProgressBar bar_count;
        private UIProgressBar bar_count2;
        private UILabel bar_lab_num;
        private UILabel bar_lab_num2;

        private GameObject RankNone;
        private UILabel lab_time;

        private UIScrollView scrollView;
        private UIPanel rankPanel;
        private GameObject addMore;

        public override string url
        {
            get
            {
                // Asset bundle this view is loaded from.
                return "UI/PVPLuanDou/PVPLDView.assetbundle";
            }
        }
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                // Also the key RulesView receives when the rule button is pressed.
                return 99;
            }
        }

        #region --------------Func
        public override void CloseView()
        {
            base.CloseView();
        }
        protected override void Init()
        {
            // The "z" child under the rank grid acts as a load-more row; clicking it requests the
            // next rank page.
            addMore = this.FindChild("panel/rankGrid/z");

            UIWidgetContainer uWC = addMore.GetComponent<UIWidgetContainer>();
            uWC.onClick = AddMore;

            this.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            this.FindInChild<Button>("rule").onPress = (go,state)=>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            btn_rankReward = this.FindInChild<Button>("btn_rankReward");
            btn_startFight = this.FindInChild<Button>("btn_startFight");
            btn_log = this.FindInChild<Button>("btn_log");

            bar_count = this.FindInChild<UIProgressBar>("bar_count");
            bar_lab_num = this.FindInChild<UILabel>("bar_count/lab_num");
            NGUITools.SetActive(bar_lab_num,false);
            bar_count2 = this.FindInChild<UIProgressBar>("bar_count2");
            bar_lab_num2 = this.FindInChild<UILabel>("bar_count2/lab_num");
            NGUITools.SetActive(bar_lab_num2,false);

            // Both lists clone a template child that is then hidden, so only created copies are
            // shown.
            rankList = FindChild("panel/rankGrid").AddMissingComponent<ItemAsynCreater>();
            rankList.parent = rankList.gameObject;
            rankList.itemTemplete = this.FindChild("panel/rankGrid/rankItem");
            rankList.itemTemplete.SetActive(false);

            rankPanel = this.FindInChild<UIPanel>("panel");
            scrollView = this.FindInChild<UIScrollView>("panel");
            scrollView.onDragFinished = () =>
            {
                // Requests the next page only while pages remain and the panel is dragged near the
                // bottom. Example: 20 entries with cellHeight 80 give a threshold of -(20-6)*80 =
                // -1120, so clipOffset.y must be at most -1247.
                if (PVPLuanDouMode.Instance.RankCurrPage < PVPLuanDouMode.Instance.RankPageMax)
                {
                    if (rankPanel.clipOffset.y + 127 <= -(PVPLuanDouMode.Instance.rankList.Count - 6) * rankList.grid.cellHeight)
                    {
                        PVPLuanDouControl.Instance.RequestRankList();
                    }
                }
            };

            // Row that shows the local player's own rank, filled by UpdateSelfInfo.
            MyRankItem = FindChild("MyRankItem").AddMissingComponent<PVPLuanDouRankItem>();

            rewardList = FindChild("rewardGrid").AddMissingComponent<ItemAsynCreater>();
            rewardList.parent = rewardList.gameObject;
            rewardList.itemTemplete = this.FindChild("rewardGrid/reward");
            rewardList.itemTemplete.SetActive(false);

            RankNone = FindChild("RankNone");

            btn_rankReward.onClick = OnOpenRankReward;
            btn_startFight.onClick = OnStartFight;
            btn_log.onClick = OnOpenLogView;
            lab_time = this.FindInChild<UILabel>("lab_time");

            // Reward items are created once, in config order. UpdateSelfInfo relies on that order
            // to split them into two halves.
            InitRewardList();
        }
        private void AddMore(GameObject obj)
        {
            Singleton<PVPLuanDouControl>.Instance.RequestRankList();
        }

        #region --------Reward
        /// <summary>
        /// Ids of rewards that are reached but not yet claimed, kept separately for the first and
        /// second half of the reward list. Both lists are cleared and refilled on every self-info
        /// update.
        /// </summary>
        private List<ushort> RewardLine1 = new List<ushort>();
        private List<ushort> RewardLine2 = new List<ushort>();
        protected override void HandleAfterOpenView()
        {
            RefreshView();
        }
        public override void RegisterUpdateHandler()
        {
            PVPLuanDouMode.Instance.dataUpdated += DataUpdated;
            // A MapMode update with code 40010 triggers a full refresh, but only when the current
            // map is not the arena map.
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            // Unsubscribes the same two sources RegisterUpdateHandler added.
            PVPLuanDouMode.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Any other code from the mode is ignored.
            if (sender == PVPLuanDouMode.Instance)
            {
                switch(code)
                {
                    case 1000:
                        {
                            UpdateRankList();
                        }
                        break;
                    case 1002:
                        {
                            UpdateSelfInfo();
                        }
                        break;
                }
            }
            else if (code == 40010 && !MapParser.Instance.IsLuanDou)
            {
                RefreshView();
            }
        }

        private void RefreshView()
        {
            // The page is reset first so the rank request that follows starts again at page 0.
            PVPLuanDouMode.Instance.RankCurrPage = 0;
            Singleton<PVPLuanDouControl>.Instance.RequestRankList();
            Singleton<PVPLuanDouControl>.Instance.RequestSelfInfo();
        }

        private void InitRewardList()
        {
            List<SysLuandouGoalRewardVo> listRewardCfg = BaseDataMgr.instance.GetDataListByType<SysLuandouGoalRewardVo>();

            for (int i = 0; i < listRewardCfg.Count; i++)
            {
                PVPLuanDouRewardItem item = rewardList.Add<PVPLuanDouRewardItem>();
                item.SetInfo(listRewardCfg[i]);
                item.OnRewardGetHander = OnRewardGetHandler;
            }
            rewardList.Reposition();
        }

        private void OnRewardGetHandler(int id)
        {
            if(RewardLine1.IndexOf((ushort)id) != -1)
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine1);
            }
            else
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine2);
            }
        }
        #endregion

        #region -------UpdateData
        float lastTimeUpdate = -1f;
        public override void Update()
        {
            // Throttles the label refresh to once per second. The initial -1 makes the first frame
            // run it immediately.
            if (Time.time - lastTimeUpdate >= 1f)
            {
                lastTimeUpdate = Time.time;

                if (PVPLuanDouMode.Instance.IsActivityTime)
                {
                    // The bracketed hex codes are NGUI colour tags: the label text in one colour,
                    // the remaining time in another.
                    lab_time.text = string.Format("[8b7560]{0}[-][5e4641]{1}[-]", LanguageManager.GetWord("PVPLuanDouView_100"), PVPLuanDouMode.Instance.GetActTimeRemaining());
                    btn_startFight.isEnabled = true;
                }
                else
                {
                    lab_time.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("PVPLuanDouView_200"));
                    btn_startFight.isEnabled = false;
                }
            }
        }
        private void UpdateSelfInfo()
        {
            var playerInfo = PVPLuanDouMode.Instance.GetSelfRankInfo();
            MyRankItem.SetInfo(playerInfo);

            float maxScore = 0;
            RewardLine1.Clear();
            RewardLine2.Clear();
            int curRewardCount = rewardList.itemList.Count / 2;
            int[] sbReward0Score = new int[curRewardCount + 1];
            int[] sbReward1Score = new int[curRewardCount + 1];
            for (int i = 0; i < rewardList.itemList.Count; i++)
            {
                var item = rewardList.itemList[i].GetComponent<PVPLuanDouRewardItem>();
                // A reward already in rewardState counts as claimed. Otherwise it is claimable
                // once the score reaches its id, since the id doubles as the score threshold.
                var isGet = PVPLuanDouMode.Instance.selfInfo.rewardState.IndexOf((ushort)item.vo.id);
                if (isGet != -1)
                {
                    item.status = StatusReward.hadGet;
                }
                else if (playerInfo.score >= item.vo.id)
                {
                    item.status = StatusReward.Get;
                }
                else
                {
                    item.status = StatusReward.canNotGet;
                }

                if(item.vo.id > maxScore)
                {
                    maxScore = item.vo.id;
                }

                if (i < curRewardCount)
                {
                    sbReward0Score[i] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine1.Add((ushort)item.vo.id);
                    }
                }
                else
                {
                    sbReward1Score[i - curRewardCount] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine2.Add((ushort)item.vo.id);
                    }
                }
            }

            sbReward0Score[sbReward0Score.Length - 1] = sbReward1Score[0];
            sbReward1Score[sbReward1Score.Length - 1] = 2800;

            bar_lab_num.text = playerInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num, false);
            bar_lab_num2.text = playerInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num2, false);

            float value = PVPLuanDouMode.Instance.GetSBBarRate(sbReward0Score, (int)playerInfo.score, 0);
            if (value < 1)
            {
                bar_count.value = value;
                bar_count2.value = 0;

                NGUITools.SetActive(bar_lab_num, true);
            }
            else
            {
                float value2 = PVPLuanDouMode.Instance.GetSBBarRate(sbReward1Score, (int)playerInfo.score, sbReward0Score[sbReward0Score.Length - 1]);
                bar_count.value = 1;
                bar_count2.value = value2;

                NGUITools.SetActive(bar_lab_num2, true);
            }
        }
        private void UpdateRankList()
        {
            List<PPvpLdRank> rankData = PVPLuanDouMode.Instance.rankList;
            // With no entries, the empty-state node shows and the load-more row is hidden.
            // Otherwise the load-more row shows only while pages remain.
            RankNone.SetActive(rankData.Count == 0);
            if (rankData.Count == 0)
            {
                addMore.SetActive(false);
            }
            else
            {
                addMore.SetActive(PVPLuanDouMode.Instance.RankCurrPage < PVPLuanDouMode.Instance.RankPageMax);
            }
            // Every existing row is hidden and renamed "9999" before reuse, so rows beyond the new
            // data stay hidden.
            foreach (GameObject item in rankList.itemList)
            {
                item.name = "9999";
                item.SetActive(false);
            }
            for (int i = 0; i < rankData.Count; i++)
            {
                PPvpLdRank data = rankData[i];
                PVPLuanDouRankItem item = null;
                if (rankList.itemList.Count > i)
                {
                    item = rankList.itemList[i].GetComponent<PVPLuanDouRankItem>();
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item = rankList.Add<PVPLuanDouRankItem>();
                }
                // Indices below 10 get a leading zero, e.g. 3 becomes "03" and 12 stays "12".
                item.name = i < 10 ? ("0" + i) : i.ToString();
                item.SetInfo(data);
            }

            rankList.Reposition();
        }
        #endregion
        #region ---------Click Event
        private void OnOpenRankReward(GameObject go)
        {
            PVPLuanDouRankRewardView.Instance.OpenView();
        }
        private void OnStartFight(GameObject go)
        {
            PVPLuanDouControl.Instance.StartMatchTos();
        }
        private void OnOpenLogView(GameObject go)
        {
            PVPLuanDouControl.Instance.RequestTodayLog();
            // Shows a waiting indicator anchored to the log button while the log request is
            // pending.
            WaitingView.Instance.DelayOpenView(this.btn_log);
        }
        #endregion
        #endregion
    }
}
