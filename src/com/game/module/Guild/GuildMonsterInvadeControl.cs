/*
 * Connects module 125 network messages with GuildMonsterInvadeMode. NetListener maps server
 * commands 32001 to 32004 to handlers. Each handler reads the matching 125_x message from the
 * packet stream and passes its data to the mode singleton, which stores it and notifies views.
 * GetMonsterInvadeState and SetMonsterInvadeTime build outgoing 125_1 and 125_2 requests and send
 * them on the game connection.
 */
using com.game.module.test;
using Proto;
using System.IO;
using UnityEngine;
using com.net;
using com.game;
using com.elrinia.bases.controller;
using com.game.module.map;
using com.game.module.main;
using com.game.module;
using com.game.module.battle;
using com.game.manager;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Copy;

namespace Com.Game.Module.Guild
{
    public class GuildMonsterInvadeControl : BaseControl<GuildMonsterInvadeControl>
    {
        public GuildMonsterInvadeControl()
            : base()
        {
        }

        protected override void NetListener()
        {
            // Each command number is paired with the handler whose message class it reads, so a
            // new message needs a new registration here as well.
            AppNet.main.addCMD(32001u, new NetMsgCallback(Fun_125_1));
            AppNet.main.addCMD(32002u, new NetMsgCallback(Fun_125_2));
            AppNet.main.addCMD(32003u, new NetMsgCallback(Fun_125_3));
            AppNet.main.addCMD(32004u, new NetMsgCallback(Fun_125_4));
        }

        private void Fun_125_1(com.net.interfaces.INetData receiveData)
        {
            GuildMogoStateMsg_125_1 msg = new GuildMogoStateMsg_125_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GuildMonsterInvadeMode>.Instance.updateMonsterInvadeInfo(msg);
        }

        private void Fun_125_2(com.net.interfaces.INetData receiveData)
        {
            GuildMogoSetOpenTimeMsg_125_2 msg = new GuildMogoSetOpenTimeMsg_125_2();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code is treated as a failure: any open waiting view is closed, the error
            // is shown, and the stored open time stays unchanged.
            if (msg.code != 0)
            {
                if (Singleton<Waiting.WaitingView>.Instance.IsOpened)
                {
                    Singleton<Waiting.WaitingView>.Instance.CloseView();
                }
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The confirmation text and the new open time are applied only on success, and the
            // mode then raises UPDATE_MONSTERINVADE_TIME.
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GuildMonsterInvadeControl_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL, 0, null, null);
            Singleton<GuildMonsterInvadeMode>.Instance.updateMonsterInvadeTime(msg.openTime);
        }

        private void Fun_125_3(com.net.interfaces.INetData receiveData)
        {
            GuildMogoWaveMsg_125_3 msg = new GuildMogoWaveMsg_125_3();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GuildMonsterInvadeMode>.Instance.updateMonsterFightView(msg);
        }

        private void Fun_125_4(com.net.interfaces.INetData receiveData)
        {
            GuildMogoRewardMsg_125_4 msg = new GuildMogoRewardMsg_125_4();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GuildMonsterInvadeMode>.Instance.updateReward(msg.goods);
        }

        public void GetMonsterInvadeState()
        {
            MemoryStream ms = Module_125.write_125_1();
            AppNet.gameNet.send(ms);
        }

        public void SetMonsterInvadeTime(ushort openTime)
        {
            // The time is sent as a 16-bit value, the same width that updateMonsterInvadeTime
            // accepts.
            MemoryStream ms = Module_125.write_125_2(openTime);
            AppNet.gameNet.send(ms);
        }
    }
}
