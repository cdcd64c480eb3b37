/*
 * Links the recharge gift feature to the network. It registers handlers for two command ids,
 * decodes each reply into its message type and hands it to RechangeAddMode. GetInfo and GetReward
 * send the matching requests, built by Module_29, through the game connection.
 */
using System.IO;
using com.game;
using Com.Game.Module;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using UnityEngine;
using Com.Game.Module.Chat;

namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddControl : BaseControl<RechangeAddControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7509u, Fun_29_85);
            AppNet.main.addCMD(7510u, Fun_29_86);
        }

        private void Fun_29_85(INetData data)
        {
            var msg = new GiftRechargeInfoMsg_29_85();
            msg.read(data.GetMemoryStream());
            Singleton<RechangeAddMode>.Instance.UpdateAllInfo(msg);
        }

        private void Fun_29_86(INetData data)
        {
            var msg = new GiftRechargeRewardMsg_29_86();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves the mode's state untouched.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RechangeAddMode>.Instance.UpdateInfoInALL(msg);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_29.write_29_85();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The reply to this request is decoded in Fun_29_86, which marks the entry with this id as
        /// claimed.
        /// </summary>
        public void GetReward(ushort id)
        { 
            MemoryStream stream = Module_29.write_29_86(id);
            AppNet.gameNet.send(stream);
        }
    }
}
