/*
 * Registers handlers for server commands 2088 to 2091 and applies each decoded message to
 * FiveRefineMode. 2088 sets the current energy. 2089 replaces the trial info and closes the
 * waiting view. 2090 updates one trial entry and the rewards. 2091 reports a claim failure through
 * ErrorCodeManager. OnMapChangeOver opens the reward view for the stored reward message once map
 * code 40010 arrives.
 */
using System.Collections.Generic;
using static com.game.AppNet;
using com.game.module.map;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using PCustomDataType;
using com.game.module.test;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineControl : BaseControl<FiveRefineControl>
    {
        /// <summary>
        /// Holds the latest reward message until OnMapChangeOver shows it. It is cleared afterwards
        /// so each reward opens the view once.
        /// </summary>
        private DungeonTrialRewardMsg_8_42 resultMessage;

        protected override void NetListener()
        {
            // Each handler builds its message type and reads it from the packet's memory stream.
            main.addCMD(2088, new NetMsgCallback(Fun_8_40));
            main.addCMD(2089, new NetMsgCallback(Fun_8_41));
            main.addCMD(2090, new NetMsgCallback(Fun_8_42));
            main.addCMD(2091, new NetMsgCallback(Fun_8_43));
        }

        private void Fun_8_40(INetData data)
        {
            DungeonEnergyInfoMsg_8_40 dungeonEnergyInfoMsg_8_ = new DungeonEnergyInfoMsg_8_40();
            dungeonEnergyInfoMsg_8_.read(data.GetMemoryStream());
            Singleton<FiveRefineMode>.Instance.CurEnergy = dungeonEnergyInfoMsg_8_.energy;
        }

        private void Fun_8_41(INetData data)
        {
            DungeonTrialInfoMsg_8_41 dungeonTrialInfoMsg_8_ = new DungeonTrialInfoMsg_8_41();
            dungeonTrialInfoMsg_8_.read(data.GetMemoryStream());
            // The waiting view is closed when trial info arrives.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(dungeonTrialInfoMsg_8_.info);
        }

        private void Fun_8_42(INetData data)
        {
            resultMessage = new DungeonTrialRewardMsg_8_42();
            resultMessage.read(data.GetMemoryStream());
            // The single trial entry is wrapped in a list so it goes through UpdateRefineInfo.
            // This is skipped when the entry is null or the refine list is not yet loaded.
            if (resultMessage.info != null && Singleton<FiveRefineMode>.Instance.refineList != null)
            {
                List<PTrialInfo> _list = new List<PTrialInfo>();
                _list.Add(resultMessage.info);
                Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(_list);
            }
            // The reward list and the full message are passed on in every case.
            Singleton<FiveRefineMode>.Instance.SetRewardList(resultMessage.goods);
            Singleton<FiveRefineMode>.Instance.UpdateReward(resultMessage);
        }

        private void OnMapChangeOver(object sender, int code)
        {
            if (code == 40010)
            {
                // Unsubscribes first, so the reward view opens once per subscription.
                Singleton<MapMode>.Instance.dataUpdated -= OnMapChangeOver;
                if (resultMessage != null)
                {
                    Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
                    resultMessage = null;
                }
            }
        }

        private void Fun_8_43(INetData data)
        {
            DungeonGetTrialRewardMsg_8_43 dungeonGetTrialRewardMsg_8_ = new DungeonGetTrialRewardMsg_8_43();
            dungeonGetTrialRewardMsg_8_.read(data.GetMemoryStream());
            // Code 0 means success and nothing further is done. Any other value is shown as an
            // error.
            if (dungeonGetTrialRewardMsg_8_.code != 0)
            {
                ErrorCodeManager.ShowError(dungeonGetTrialRewardMsg_8_.code);
            }
        }
    }
}
