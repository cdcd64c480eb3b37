/*
 * Holds the client-side state of a guild event driven by the 125_x messages: the latest state
 * message, open time, expiry timestamp, wave progress and reward outcome. Each update method
 * stores its message data and raises DataUpdate with one of three codes so views can refresh.
 * updateMonsterInvadeInfo also switches the guild map between normal and battle UI. updateReward
 * fills the shared AwardMode award before opening CopyAwardView.
 */
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.SystemData;
using Com.Game.Module.Copy;
using com.game;
using com.game.manager;
using com.elrinia.bases.controller;
using com.game.module.map;
using com.game.module.main;
using com.game.module;
using com.game.module.battle;
using com.game.vo;
using PCustomDataType;
using com.game.module.copy;

namespace Com.Game.Module.Guild
{
    public class GuildMonsterInvadeMode : BaseMode<GuildMonsterInvadeMode>
    {
        /// <summary>
        /// Update codes sent through DataUpdate, one per kind of change, so a listener can refresh
        /// only what changed.
        /// </summary>
        public readonly byte UPDATE_MONSTERINVADE_INFO = 1;
        public readonly byte UPDATE_MONSTERINVADE_TIME = 2;
        public readonly byte UPDATE_MONSTERFIGHT_INFO = 3;
        private GuildMogoStateMsg_125_1 _monsterInvadeInfo;
        /// <summary>
        /// Written both by the state message's openTime and by a confirmed time change, so it holds
        /// whichever arrived last.
        /// </summary>
        private uint _curTime;
        public bool isGuileMonsterTime = false;
        public bool isGuileReward = false;
        private bool isWin;
        private int _curProgress;
        private int _maxProgress;
        /// <summary>
        /// Server timestamp at which the event expires; 0 counts as already expired when the reward
        /// is judged.
        /// </summary>
        private uint _timeExit = 0;

        #region Property
        public GuildMogoStateMsg_125_1 MonsterInvadeInfo
        {
            get { return _monsterInvadeInfo; }
            set { _monsterInvadeInfo = value; }
        }

        public uint CurTime
        {
            get { return _curTime; }
            set { _curTime = value; }
        }

        public int CurProgress
        {
            get { return _curProgress; }
            set { _curProgress = value; }
        }

        public int MaxProgress
        {
            get { return _maxProgress; }
            set { _maxProgress = value; }
        }

        public uint TimeExit
        {
            get { return _timeExit; }
            set { _timeExit = value; }
        }

        public bool IsWin
        {
            get { return isWin; }
            set { isWin = value; }
        }
        #endregion

        public GuildMonsterInvadeMode()
        {

        }

        public void updateMonsterInvadeInfo(GuildMogoStateMsg_125_1 info)
        {
            _monsterInvadeInfo = info;
            _curTime = info.openTime;
            _timeExit = info.expire;
            // State 2 is the only state that turns the battle UI on; any other value ends it.
            if (info.state == 2)
            {
                GuildBasicInfoMsg_31_6 guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                // Guilds below level 2 send UPDATE_MONSTERINVADE_INFO and return here without
                // switching the battle UI. isGuileMonsterTime also keeps its old value.
                if (guildInfo.info.lvl < 2)
                {
                    DataUpdate(UPDATE_MONSTERINVADE_INFO);
                    return;
                }
                isGuileMonsterTime = true;
                // The UI switches only while the player is on the guild map and not mid scene
                // change; otherwise only the flag and stored data change.
                if (MapParser.Instance != null && MapParser.Instance.IsGuildMap && !Singleton<MapMode>.Instance.IsChangingScene)
                {
                    Singleton<MainView>.Instance.ShowViewByMap();
                    MainTopRightView.Instance.ShowViewByMap();
                    ViewManager.CloseAllView(false, Singleton<MainView>.Instance);
                    ViewTree.battle.SetActive(true);
                    BattleView.Instance.Show();
                }
            }
            else
            {
                isGuileMonsterTime = false;
                // Leaving the event clears the player's AI target and turns SetHalfAi off before
                // restoring the map views. Unlike the start branch, this does not check for a
                // scene change.
                if (MapParser.Instance != null && MapParser.Instance.IsGuildMap)
                {
                    if (AppMap.Instance.me.Controller != null)
                    {
                        MeAiController ai = AppMap.Instance.me.Controller.AiController as MeAiController;
                        ai.SetTaskMonster(null);
                        ai.SetHalfAi(false);
                    }

                    Singleton<MainView>.Instance.ShowViewByMap();
                    MainTopRightView.Instance.ShowViewByMap();
                    BattleView.Instance.Hide();
                }
            }
            // Raised in both branches so listeners see the new state even when the UI was not
            // switched.
            DataUpdate(UPDATE_MONSTERINVADE_INFO);
        }

        public void updateMonsterInvadeTime(System.UInt16 time)
        {
            _curTime = time;
            DataUpdate(UPDATE_MONSTERINVADE_TIME);
        }

        public void updateMonsterFightView(GuildMogoWaveMsg_125_3 msg)
        {
            _curProgress = msg.cur;
            _maxProgress = msg.max;
            DataUpdate(UPDATE_MONSTERFIGHT_INFO);
        }

        public void updateReward(List<PGoodsSimple> goods)
        {
            // The award object is shared, so every field left from an earlier copy reward is
            // overwritten. Only the drop list is filled, and the card and first-reward lists get
            // fresh empty instances, so CopyAwardView shows just these goods.
            Singleton<AwardMode>.Instance.award.dropList = goods;
            Singleton<AwardMode>.Instance.award.gold = 0;
            Singleton<AwardMode>.Instance.award.copyId = 0;
            Singleton<AwardMode>.Instance.award.grade = 0;
            Singleton<AwardMode>.Instance.award.time = 0;
            Singleton<AwardMode>.Instance.award.exp = 0;
            Singleton<AwardMode>.Instance.award.trump_exp = 0;
            Singleton<AwardMode>.Instance.award.soul = 0;
            Singleton<AwardMode>.Instance.award.canDraw = false;
            Singleton<AwardMode>.Instance.award.canDrawCount = 0;
            Singleton<AwardMode>.Instance.award.isFirstPass = false;
            Singleton<AwardMode>.Instance.award.isFirstThreeStarPass = false;
            Singleton<AwardMode>.Instance.award.cardList = new List<PGoodsSimple>();
            Singleton<AwardMode>.Instance.award.firstRewardList = new List<PGoodsSimple>();
            isGuileReward = true;
            // A win means the expiry is still ahead of server time. Expiry 1000 with server time
            // 900 is a win, while 1000 against 1000, or an expiry of 0, is a loss.
            if (TimeExit <= 0 || TimeExit <= ServerTime.Instance.Timestamp)
            {
                IsWin = false;
            }
            else
            {
                IsWin = true;
            }
            Singleton<CopyAwardView>.Instance.OpenView();
        }
    }
}
