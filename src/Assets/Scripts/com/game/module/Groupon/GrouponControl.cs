/*
 * Connects the Groupon module to the network by registering handlers for two server commands,
 * decoding each reply into a message and handing the result to the GrouponMode singleton. GetInfo
 * and GetReward send the matching requests. NetListener registers both handlers before it calls
 * GetInfo, so the handler for the info reply is already in place when the reply arrives.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using com.net;
using System.IO;
using com.net.interfaces;
namespace Assets.Scripts.com.game.module.Groupon
{
    class GrouponControl:BaseControl<GrouponControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(29441, Fun_115_1);
            AppNet.main.addCMD(29442, Fun_115_2);
        
            GetInfo();
        }

        void Fun_115_1(INetData data)
        {
            GrouponInfoMsg_115_1 m = new GrouponInfoMsg_115_1();
            m.read(data.GetMemoryStream());
            Singleton<GrouponMode>.Instance.UpdateInfo(m.list);
        }
        void Fun_115_2(INetData data)
        {
            GrouponGetMsg_115_2 m = new GrouponGetMsg_115_2();
            m.read(data.GetMemoryStream());
            // A nonzero code only shows the error and leaves the local list unchanged. Only a zero
            // code updates the entry with the returned id.
            if (m.code != 0)
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }
            Singleton<GrouponMode>.Instance.UpdateGrouponByStatus(m.id);
        }

        public void GetInfo()
        {
            MemoryStream s = Proto.Module_115.write_115_1();
            AppNet.gameNet.send(s);
        }

        public void GetReward(uint id)
        {
            // The reply carries the id back, and Fun_115_2 uses that id to find the local entry to
            // update.
            MemoryStream s = Proto.Module_115.write_115_2(id);
            AppNet.gameNet.send(s);
        }
    }
}
