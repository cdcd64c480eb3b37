/*
 * Runs the tips panel shown in battle on team hook maps, with a revive countdown label and an info
 * label. TryOpen opens it only when the current map is a team hook copy. Revive arms a countdown
 * that Update advances once per second through ShowReviveTime, which calls RoleMode to revive the
 * player when it reaches zero. UpdateInfo rebuilds the info text whenever one of four subscribed
 * models raises a matching update code. RegisterUpdateHandler and CancelUpdateHandler must stay
 * paired so no handler is left attached after the view is closed.
 */
using Assets.Scripts.com.game.module.DungeonEnter;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using com.game;
using com.game.module.battle;
using com.game.module.Team;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;

using Com.Game.Utils;

namespace Com.Game.Module.TeamCopy
{
    public class TeamDungeonHookTipsView : BaseView<TeamDungeonHookTipsView>, BattleViewNode
    {
        /// <summary>
        /// Selects how ShowReviveTime treats a tick; only DIE makes it write and finish the revive
        /// countdown.
        /// </summary>
        public enum CDType
        {
            Normal = 0,
            DIE, //死亡
            QUIT,//退出
            ActOver,//活动结束
        }



        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public bool isAutoRoad = false;

        private float reviveTime; //复活时间
        private bool needRevive; // 是否需要创建复活界面
        private CDType cdType;

        private float UpdateTime;
        private int time; // 秒为单位的时间


        public void Hide()
        {
        }

        /// <summary>
        /// Opens the view on a team hook map and closes it on any other; the return value tells the
        /// battle view whether this node is active.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsTeamHookCopy)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public void Show()
        {
        }





        public GameObject m_revive;
        public GameObject m_info;

        /// <summary>
        /// The revive label starts hidden and only ShowReviveTime shows it, while the info block
        /// stays visible for UpdateInfo to fill.
        /// </summary>
        protected override void Init()
        {
            m_revive = FindChild("revive");
            m_revive.SetActive(false);
            labRevive = FindInChild<UILabel>("revive");

            m_info = FindChild("info");
            m_info.SetActive(true);
            labinfo = FindInChild<UILabel>("info/dungeonInfo");
        }

        //复活.
        public void Revive()
        {
            // Zeroing UpdateTime makes the next Update tick at once instead of waiting up to a
            // second.
            UpdateTime = 0;
            // A map revive value of 0 falls back to a 10-second countdown.
            reviveTime = MapParser.Instance.MapVo.revive != 0 ? MapParser.Instance.MapVo.revive : 10;
            needRevive = true;

            // Only a Normal state becomes DIE; any other state already set is kept.
            if (cdType == CDType.Normal)
                cdType = CDType.DIE;

        }

        public override void Update()
        {
            // Throttles the countdown to one step per second of game time.
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1;

                // Ticks only while a countdown is still running.
                if (reviveTime > 0 || time > 0)
                {
                    ShowReviveTime();
                }
            }

        }

        public UILabel labRevive;
        public UILabel labinfo;

        private void ShowReviveTime()
        {
            // Each tick removes one second before display, so with reviveTime 10 the first tick
            // shows 9 and the tenth shows 0.
            time--;
            --reviveTime;
            NGUITools.SetActive(labRevive, true);
            if (cdType == CDType.DIE)
            {
                if (reviveTime >= 0)
                {
                    labRevive.text = reviveTime + LanguageManager.GetWord("TeamDungeonHookTipsView_100");
                    // At zero the label is hidden again and the player is revived, which in turn
                    // fires the relife update handled in TaskDataUpdate.
                    if (reviveTime == 0)
                    {
                        NGUITools.SetActive(labRevive, false);
                        needRevive = false;
                        RoleMode.Instance.ReLife();
                    }
                }
            }
        }


        protected override void HandleAfterOpenView()
		{
		}

        /// <summary>
        /// Subscribes the handlers that refresh the panel; each must be removed in
        /// CancelUpdateHandler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            RoleMode.Instance.dataUpdated += TaskDataUpdate;
            TeamDungeonModel.Instance.dataUpdated += updateTeamHook;
            TeamMode.Instance.dataUpdated += updateTeamHook;
            DailyDungeonMode.Instance.dataUpdated += updateTeamHook;
            BuffMode.Instance.dataUpdated += updateTeamHook;
        }

        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= TaskDataUpdate;
            TeamDungeonModel.Instance.dataUpdated -= updateTeamHook;
            TeamMode.Instance.dataUpdated -= updateTeamHook;
            DailyDungeonMode.Instance.dataUpdated -= updateTeamHook;
            BuffMode.Instance.dataUpdated -= updateTeamHook;
        }

        private void TaskDataUpdate(object sender, int code)
        {
            if (sender == RoleMode.Instance && code == RoleMode.Instance.UPDATE_ROLE_RELIFE)
            {
                // Once the player is revived, the player's AI controller gets half AI turned on.
                AppMap.Instance.me.Controller.AiController.SetHalfAi(true);

            }
        }

        private void updateTeamHook(object sender, int code)
        {
            // Each sender branch returns after its own code check, so a sender never falls through
            // to the tests for other models.
            if (TeamDungeonModel.Instance == sender)
            {
                if (code == 32)
                {
                    UpdateInfo();
                }
                return;
            }
            if (TeamMode.Instance == sender)
            {
                if (code == 4)
                {
                    UpdateInfo();
                }
                return;
            }
            if (DailyDungeonMode.Instance == sender)
            {
                if (code == 5 || code == 1)
                {
                    UpdateInfo();
                }
                return;
            }
            if (BuffMode.Instance == sender && code == BuffMode.Instance.UPDATE_ME_BUFF)
            {
                UpdateInfo();
            }
        }

        public void UpdateInfo()
        {
            // When no hook panel info has arrived yet, the label is set to an empty string.
            var infoText = string.Empty;
            //波数
            if (TeamDungeonModel.Instance.m_HookPanelInfo != null)
            {
                // The colour string is passed as a format argument for the localized template to
                // use.
                infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_400"), TeamDungeonModel.Instance.m_HookPanelInfo.wave, "[0ea4cf]");


                //队伍是否1-5人
                if (TeamMode.Instance.MyTeamInfo != null)
                {
                    // A mirror team gets its own line without a member count; otherwise the count
                    // of the member list is shown.
                    if (TeamMode.Instance.MyTeamInfo.isMirror)
                    {
                        infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_500"), "[0ea4cf]");
                    }
                    else
                    {
                        infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_600"), TeamMode.Instance.MyTeamInfo.list.Count, "[0ea4cf]");
                    }
                }
                else
                {
                    infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_700"), "[0ea4cf]");
                }

                //奖励
                var isShow = false;
                //下个奖励
                foreach (var item in TeamDungeonModel.Instance.m_HookPanelInfo.reward)
                {
                    // Only reward entries with this key are shown; each matching entry appends its
                    // own line.
                    if (item.key == 900000u)
                    {
                        isShow = true;
                        // Large amounts are scaled for display: 250,000,000,000 is shown as 2500
                        // with the first template, 25,000,000 as 2500 with the second, and smaller
                        // amounts are shown unchanged.
                        if (item.val >= 100000000000)
                        {
                            infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_800"), item.val / 100000000, "[0ea4cf]");
                        }
                        else if (item.val >= 10000000)
                        {
                            infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_900"), item.val / 10000, "[0ea4cf]");
                        }
                        else
                        {
                            infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1000"), item.val, "[0ea4cf]");
                        }
                    }
                }
                // If no entry matched, a fallback line is added in place of the amount.
                if (!isShow)
                {
                    infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1100"), "[0ea4cf]");
                }

                //双倍
                infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1200"), DailyDungeonMode.Instance.AllAddTimes * 10, "[0ea4cf]");
                //经验

                infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1300"), MeVo.instance.NowAddition, "[0ea4cf]");
                //组队加成
                infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1400"), TeamMode.Instance.ExpAddRate, "[0ea4cf]");
                //队友加成
                infoText += string.Format(LanguageManager.GetWord("TeamDungeonHookTipsView_1500"), TeamDungeonModel.Instance.m_HookPanelInfo.intimateAdd / 100, "[0ea4cf]");

            }

            labinfo.text = infoText;
        }
    }
}
