/*
 * Links the personal slay feature to the network. NetListener registers one reply callback per
 * command id. Each callback reads its message and passes the result to GuildPersonalSlayMode,
 * which updates state and raises data events. Replies with a code are forwarded only when the code
 * is 0, and ErrorCodeManager.ShowError receives any other code. Public methods build request
 * streams through Module_121 and send them on AppNet.gameNet, while replies arrive through
 * callbacks registered on AppNet.main.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace com.game.module.GuildSlay
{
    public class GuildPersonalSlayControl : BaseControl<GuildPersonalSlayControl>
    {
        protected override void NetListener()
        {
            // Seven consecutive command ids map one-to-one to Fun_121_1 through Fun_121_7, and
            // each handler's suffix matches the message class it reads.
            AppNet.main.addCMD(30977u, new NetMsgCallback(Fun_121_1));
            AppNet.main.addCMD(30978u, new NetMsgCallback(Fun_121_2));
            AppNet.main.addCMD(30979u, new NetMsgCallback(Fun_121_3));
            AppNet.main.addCMD(30980u, new NetMsgCallback(Fun_121_4));
            AppNet.main.addCMD(30981u, new NetMsgCallback(Fun_121_5));
            AppNet.main.addCMD(30982u, new NetMsgCallback(Fun_121_6));
            AppNet.main.addCMD(30983u, new NetMsgCallback(Fun_121_7));
        }

        private void Fun_121_1(INetData data)
        {
            // The info reply has no code check and is always applied, replacing the mode's
            // counters.
            SlayInfoMsg_121_1 msg = new SlayInfoMsg_121_1();
            msg.read(data.GetMemoryStream());
            Singleton<GuildPersonalSlayMode>.Instance.UpdateSalyInfo(msg);
        }

        /// <summary>
        /// The answer is handled by Fun_121_1.
        /// </summary>
        public void GetInfo()
        {
            MemoryStream stream = Module_121.write_121_1();
            AppNet.gameNet.send(stream);
        }

        private void Fun_121_2(INetData data)
        {
            SlayAttackMsg_121_2 msg = new SlayAttackMsg_121_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only the success path closes the waiting view; the error path shows the error
                // and does not close it here.
                Singleton<WaitingView>.Instance.CloseView();
                Singleton<GuildPersonalSlayMode>.Instance.UpdateAttack(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// The PKeyValue list is written by Module_121.write_121_2, and the reply is handled by
        /// Fun_121_2.
        /// </summary>
        public void Attack(List<PKeyValue> list)
        {
            MemoryStream stream = Module_121.write_121_2(list);
            AppNet.gameNet.send(stream);
        }

        private void Fun_121_3(INetData data)
        {
            SlayBuyAttackTimesMsg_121_3 msg = new SlayBuyAttackTimesMsg_121_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The reply carries the new remaining attack count, which the mode stores
                // directly.
                Singleton<GuildPersonalSlayMode>.Instance.UpdateAddTime(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// The reply is handled by Fun_121_3, which also counts one more purchase.
        /// </summary>
        public void BuyNewTime()
        {
            MemoryStream stream = Module_121.write_121_3();
            AppNet.gameNet.send(stream);
        }

        private void Fun_121_4(INetData data)
        {
            SlayStrenMsg_121_4 msg = new SlayStrenMsg_121_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The reply has no payload the mode uses; the mode only adds one to strenTimes.
                Singleton<GuildPersonalSlayMode>.Instance.UpdateDoubleAttack();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Sends write_121_4; the reply is handled by Fun_121_4.
        /// </summary>
        public void Plan()
        {
            MemoryStream stream = Module_121.write_121_4();
            AppNet.gameNet.send(stream);
        }

        private void Fun_121_5(INetData data)
        {
            SlayReviveMsg_121_5 msg = new SlayReviveMsg_121_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // isPickReward chooses between two localized notices. Both paths then reset the
                // boss state in the mode.
                if (msg.isPickReward)
                {
                    MessageManager.Show(global::LanguageManager.GetWord("GuildPersonalSlayControl_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    MessageManager.Show(global::LanguageManager.GetWord("GuildPersonalSlayControl_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                Singleton<GuildPersonalSlayMode>.Instance.UpdateReciveBoss();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// The reply is handled by Fun_121_5.
        /// </summary>
        public void ReciveBoss()
        {
            MemoryStream stream = Module_121.write_121_5();
            AppNet.gameNet.send(stream);
        }

        private void Fun_121_6(INetData data)
        {
            SlayGetRewardMsg_121_6 msg = new SlayGetRewardMsg_121_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The id added to the mode's list comes from the reply, not from the request.
                Singleton<GuildPersonalSlayMode>.Instance.UpdateGetReward(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_121_7(INetData data)
        {
            SlayGuideStateMsg_121_7 msg = new SlayGuideStateMsg_121_7();
            msg.read(data.GetMemoryStream());
            // Guide state arrives without a code; a state of 1 switches the guide on in the mode.
            Singleton<GuildPersonalSlayMode>.Instance.UpdateGuide(msg.state);
        }

        /// <summary>
        /// The reply is handled by Fun_121_6, which records the id.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream stream = Module_121.write_121_6(id);
            AppNet.gameNet.send(stream);
        }
    }
}
