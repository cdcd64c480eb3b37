/*
 * Network link for the survival dungeon: it registers handlers for two server commands and sends
 * the matching requests. The reply to GetInfo passes the record and entry count to
 * SurviveDungeonMode. GetRank opens the waiting view before sending, and the rank reply closes it
 * before handing the list to the mode.
 */
using System.IO;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonControl : BaseControl<SurviveDungeonControl>
    {
        protected override void NetListener()
        {
            base.NetListener();

            AppNet.main.addCMD(2104u, Fun_8_56);
            AppNet.main.addCMD(2105u, Fun_8_57);
        }

        void Fun_8_56(com.net.interfaces.INetData receiveData)
        {
            DungeonLiveInfoMsg_8_56 msg = new DungeonLiveInfoMsg_8_56();

            msg.read(receiveData.GetMemoryStream());


            Singleton<SurviveDungeonMode>.Instance.UpdateInfo(msg.record, msg.enterCount);

        }

        void Fun_8_57(com.net.interfaces.INetData receiveData)
        {
            // Closes the waiting view opened in GetRank before the list is applied.
            Singleton<WaitingView>.Instance.CloseView();
            DungeonLiveRankMsg_8_57 msg = new DungeonLiveRankMsg_8_57();

            msg.read(receiveData.GetMemoryStream());

            Singleton<SurviveDungeonMode>.Instance.UpdateRank(msg.list);
        }


        internal void GetInfo()
        {
            MemoryStream cse = Module_8.write_8_56();

            AppNet.gameNet.send(cse);
        }
 
        internal void GetRank()
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream cse = Module_8.write_8_57();

            AppNet.gameNet.send(cse);
        }
    }
}
