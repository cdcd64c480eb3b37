/*
 * Sends the temper request for one equipment slot and handles the server reply registered under
 * command 3634. A waiting view opens before the request goes out and closes when the reply
 * arrives. A reply with code 0 is passed to TemperMode.UpdateTemper; any other code is shown
 * through ErrorCodeManager.
 */
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Role;
using com.game.module.Bag;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using Proto;
using com.game.consts;
using UnityEngine;
using com.game.vo;
using com.game.sound;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Temper
{
    class TemperControl : BaseControl<TemperControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3634u, FUN_14_50);
        }

        #region Net
        private void FUN_14_50(INetData data)
        {
            // The waiting view is closed before the code is checked, so it is dismissed on both
            // success and error replies.
            Singleton<WaitingView>.Instance.CloseView();
            SmeltTemperMsg_14_50 msg = new SmeltTemperMsg_14_50();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<TemperMode>.Instance.UpdateTemper(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region Send
        //打造炼器
        public void Send_14_50(byte repos, uint id, bool autoBuy, uint slot)
        {
            Singleton<WaitingView>.Instance.OpenView();
            // The arguments are passed straight to Module_14.write_14_50 unchanged.
            MemoryStream stream = Module_14.write_14_50(repos, id, autoBuy, slot);
            AppNet.gameNet.send(stream);
        }
        #endregion
    }
}
