/*
 * Receives the tower activity's server messages and passes their contents to the mode, the
 * experience module and the reward screen. NetListener binds one handler per command id, and each
 * handler reads its proto from the stream, then sets RedTowerMode fields or raises a
 * DataUpdateWithParam code that the fight view listens for. The score stored from 88_4 is read
 * later by the 88_5 reward dialog. The buttons of that dialog send a claim request, and its result
 * comes back through 88_6.
 */
using System;
using com.game;
using UnityEngine;
using com.game.module.battle;
using com.net.interfaces;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.vo;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Experience;
using Com.Game.Module.FiveRefine;


namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerControl : BaseControl<RedTowerControl>
    {
        /// <summary>
        /// Set once 88_1 has opened the activity hint view, so that later state messages to this
        /// controller don't open it again.
        /// </summary>
        bool HasOpen;

        protected override void NetListener()
        {
            // The high byte 0x58 is 88, so each id matches the number in its handler's name:
            // 0x5801 goes to Fun_88_1, 0x5807 to Fun_88_7.
            AppNet.main.addCMD(0x5801, Fun_88_1);
            AppNet.main.addCMD(0x5802, Fun_88_2);
            AppNet.main.addCMD(0x5803, Fun_88_3);
            AppNet.main.addCMD(0x5804, Fun_88_4);
            AppNet.main.addCMD(0x5805, Fun_88_5);
            AppNet.main.addCMD(0x5806, Fun_88_6);
            AppNet.main.addCMD(0x5807, Fun_88_7);

        }
        /// <summary>
        /// Holds the monster id, the current count and the total from 88_3; the same array instance
        /// is passed to listeners on every update.
        /// </summary>
        uint[] monsterInfo;
        void Fun_88_1(INetData data)
        {
            var msg = new Proto.CastleStateMsg_88_1();
            msg.read(data.GetMemoryStream());
            RedTowerMode.Instance.time = msg.time;
            RedTowerMode.Instance.TowerState = msg.state;
            if (msg.state == 0)
            {
                RedTowerMode.Instance.isOpen = true;
            }
            else
            {
                RedTowerMode.Instance.isOpen = false;
            }
            // Activity id 189 is used both for the open-level check and as the daily-activity data
            // key, and nothing here runs unless state is 0.
            if (RedTowerMode.Instance.isOpen && OpenLevelLimitManager.CheckOpenState(189, false))
            {
                var _dataVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(189);
                // Before the first sign-in display, the activity is handed to ExperienceMode.
                // After it, the hint opens only if neither the hint nor the tower view is already
                // up and it hasn't been opened before.
                if (!ExperienceMode.Instance.isFirstSignInShow)
                {
                    ExperienceMode.Instance.SetActivityShow(_dataVo);
                }
                else if (!Singleton<RedTowerView>.Instance.IsOpened && !Singleton<ActivityOpenHintView>.Instance.IsOpened && !HasOpen)
                {
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(_dataVo);
                    HasOpen = true;
                }
            }
            // Listeners get {state, time}, and the fight view starts its countdown from time when
            // state is 0.
            RedTowerMode.Instance.DataUpdateWithParam(RedTowerMode.Instance.UPDATE_INFO, new uint[] { msg.state, msg.time });
            ExperienceMode.Instance.UpdateActBtn(189, RedTowerMode.Instance.isOpen);
            if (msg.state == 0)
            {
                ExperienceMode.Instance.CanGoToRedTower = true;
            }
            else
            {
                ExperienceMode.Instance.CanGoToRedTower = false;
            }
        }
        /// <summary>
        /// 88_2 数量
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_2(INetData data)
        {
            var msg = new Proto.CastleRoleNumMsg_88_2();
            msg.read(data.GetMemoryStream());
            RedTowerMode.Instance.DataUpdateWithParam(RedTowerMode.Instance.UPDATE_MAPPlayerCount, msg.num);
        }
        /// <summary>
        /// 88_3 怪信息
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_3(INetData data)
        {
            var msg = new Proto.CastleTaskMsg_88_3();
            msg.read(data.GetMemoryStream());
            if (monsterInfo == null)
            {
                monsterInfo = new uint[3];
            }
            monsterInfo[0] = msg.monId;
            monsterInfo[1] = msg.cur;
            monsterInfo[2] = msg.num;
            // Each barrier index below phase goes to the map parser; for example, phase 3 handles
            // indices 0, 1 and 2.
            for (byte i = 0; i < msg.phase; i++)
            {
                MapParser.Instance.DoTileDataByBarrier(i, false, true);
            }
            RedTowerMode.Instance.DataUpdateWithParam(RedTowerMode.Instance.UPDATE_TASK, monsterInfo);
        }
        /// <summary>
        /// 88_4 积分信息
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_4(INetData data)
        {
            var msg = new Proto.CastleScoreMsg_88_4();
            msg.read(data.GetMemoryStream());
            RedTowerMode.Instance.score = msg.score;
            RedTowerMode.Instance.DataUpdateWithParam(RedTowerMode.Instance.UPDATE_score, msg.score);
        }
        /// <summary>
        /// 88_5 结束奖励
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_5(INetData data)
        {
            var msg = new Proto.CastleRewardMsg_88_5();
            msg.read(data.GetMemoryStream());
            // The score comes from the last 88_4 message, and [1aba00]…[-] is NGUI colour markup
            // around it.
            var scoreText = LanguageManager.GetWord("RedTowerControl_100") + "[1aba00]" + RedTowerMode.Instance.score + "[-]";
            // Confirm sends 1 and cancel sends 2 through requesGetReward, and the server's answer
            // arrives in Fun_88_6.
            System.Action sureAction = delegate
            {
                RedTowerMode.Instance.requesGetReward(1);
            };
            System.Action cancelAction = delegate
            {
                RedTowerMode.Instance.requesGetReward(2);
            };
            int price = 0;
            // A price is looked up only when there is more than one reward entry; with a single
            // entry it stays 0.
            if (msg.reward.Count > 1)
            {
                price = (int)BaseDataMgr.instance.GetDataById<SysPriceVo>(4750).diam[0];

            }
            FiveRefineMode.Instance.SetRewardList(msg.reward);
            FiveRefineRewardView.Instance.OpenView(msg.reward, scoreText, string.Empty, price, sureAction, cancelAction, false);
        }
        /// <summary>
        /// 88_6 领奖
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_6(INetData data)
        {
            var msg = new Proto.CastleGetRewardMsg_88_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("RedTowerControl_200"));
            }
        }
        /// <summary>
        /// 88_7 首通奖励
        /// </summary>
        /// <param name="data"></param>
        void Fun_88_7(INetData data)
        {
            var msg = new Proto.CastleFirstFinishHookMsg_88_7();
            msg.read(data.GetMemoryStream());
            // The local player is shown the hook and their score, while other players see the
            // finisher's name and the hook.
            if (msg.roleId == MeVo.instance.Id)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedTowerControl_300"), msg.hook, msg.score));
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedTowerControl_400"), msg.name, msg.hook));
            }
        }
    }
}
