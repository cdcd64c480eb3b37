/*
 * Connects the storm-day server messages to StormDayMode. NetListener registers handlers for three
 * commands. Send29_93 requests the activity list, and its reply replaces the mode's list.
 * Send29_94 claims one reward tier for an activity. The 29_95 message pushes a new progress value
 * for one activity.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using Proto;
using System.IO;
using com.game;
using com.net.interfaces;
using com.game.Public.Message;

namespace Com.Game.Module.StormDay
{
    public class StormDayControl : BaseControl<StormDayControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7517u, Fun_29_93);
            AppNet.main.addCMD(7518u, Fun_29_94);
            AppNet.main.addCMD(7519u, Fun_29_95);
        }

        public void Send29_93()
        {
            MemoryStream stream = Module_29.write_29_93();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_93(INetData receiveData)
        {
            GiftStormDayInfoMsg_29_93 msg = new GiftStormDayInfoMsg_29_93();
            msg.read(receiveData.GetMemoryStream());
            Singleton<StormDayMode>.Instance.UpdateInfo(msg);
        }

        public void Send29_94(uint id, byte index)
        {
            MemoryStream stream = Module_29.write_29_94(id,index);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_94(INetData receiveData)
        {
            GiftGetStormDayRewardMsg_29_94 msg = new GiftGetStormDayRewardMsg_29_94();
            msg.read(receiveData.GetMemoryStream());
            // Closed before the code is checked, so the waiting view opened when claiming is
            // dismissed on failure too; a nonzero code shows the error and leaves the mode
            // unchanged.
            com.game.module.test.Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<StormDayMode>.Instance.UpdateReward(msg.id, msg.index);
        }

        private void Fun_29_95(INetData receiveData)
        {
            GiftUpdateStormDayTrackMsg_29_95 msg = new GiftUpdateStormDayTrackMsg_29_95();
            msg.read(receiveData.GetMemoryStream());
            Singleton<StormDayMode>.Instance.UpdateValue(msg.id, msg.n);
        }
    }
}
