/*
 * Sends love-task requests to the game server and handles the replies, passing decoded data to the
 * LoveMissionMode singleton, which keeps the state. NetListener ties each reply message id to its
 * handler. The request methods write a Module_77 packet and send it. When a reward reply has a
 * nonzero code, the handler shows the error and leaves the state as it was. ReqGetReward opens a
 * waiting view, and Fun_77_21 closes it before anything else, so it closes even when the reply is
 * an error.
 */
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using UnityEngine;
using Proto;
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using System.IO;
using PCustomDataType;
using com.game;
using com.game.module.effect;
using com.game.utils;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.Baby
{
    class LoveMissionControl : BaseControl<LoveMissionControl>
    {
        public LoveMissionControl()
        {
        }

        protected override void NetListener()
        {
            // Fun_77_30 answers RequetGetReward, Fun_77_11 answers GetLoveTaskInfo and Fun_77_21
            // answers ReqGetReward; no method in this class sends the 77_20 message.
            AppNet.main.addCMD(ProtoDefine.LoveGetTaskRewardMsg_77_30, Fun_77_30);
            AppNet.main.addCMD(ProtoDefine.LoveLoveTaskMsg_77_11, Fun_77_11);
            AppNet.main.addCMD(ProtoDefine.LoveTaskProgressRewardInfoMsg_77_20, Fun_77_20);
            AppNet.main.addCMD(ProtoDefine.LoveGetTaskProgressRewardMsg_77_21, Fun_77_21);
        }

        /// <summary>
        /// taskList holds the ids of the tasks being claimed, either every claimable task
        /// (GetAllReward) or the one shown task (TryToGetReward).
        /// </summary>
        public void RequetGetReward(List<byte> taskList)
        {
            MemoryStream st = Module_77.write_77_30(taskList);
            AppNet.gameNet.send(st);
        }

        private void Fun_77_30(INetData data)
        {
            LoveGetTaskRewardMsg_77_30 msg = new LoveGetTaskRewardMsg_77_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The score comes from the ids in the server reply, not the request, each adding its
            // config reward; two tasks rewarding 10 and 15 show 25.
            uint totalScore = 0;
            foreach (var id in msg.taskList)
            {
                var _loveTask = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(id);
                totalScore += (uint)_loveTask.reward;
            }
            // Those tasks move to state 2 before the message is shown, so the views refresh first.
            Singleton<LoveMissionMode>.Instance.UpdateRewardState(msg.taskList);
            MessageManager.Show(string.Format(LanguageManager.GetWord("LoveMissionControl_100"), totalScore));
        }

        private void Fun_77_11(INetData data)
        {
            LoveLoveTaskMsg_77_11 msg = new LoveLoveTaskMsg_77_11();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdateTask(msg);
        }

        public void GetLoveTaskInfo()
        {
            MemoryStream st = Module_77.write_77_11();
            AppNet.gameNet.send(st);
        }

        private void Fun_77_20(INetData data)
        {
            LoveTaskProgressRewardInfoMsg_77_20 msg = new LoveTaskProgressRewardInfoMsg_77_20();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdatePropressReward(msg.list);
        }

        public void ReqGetReward(byte id)
        {
            MemoryStream st = Module_77.write_77_21(id);
            AppNet.gameNet.send(st);
            // The waiting view blocks input until Fun_77_21 arrives.
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_77_21(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveGetTaskProgressRewardMsg_77_21 msg = new LoveGetTaskProgressRewardMsg_77_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Each add_reward row is read as [needed finished tasks, goods id, goods count]; every
            // row whose first value equals progressId is added, so rows sharing a threshold all
            // appear.
            uint[][] rewardList = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            for (int i = 0; i < rewardList.Length; i++)
            {
                if (rewardList[i][0] == msg.progressId)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardList[i][1], rewardList[i][2]);
                }
            }
            // addComplete runs once, after all goods are queued, even when no row matched.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            // Recording the id stops checkTips from offering this threshold again.
            Singleton<LoveMissionMode>.Instance.AddProgressReward(msg.progressId);
        }
    }
}
