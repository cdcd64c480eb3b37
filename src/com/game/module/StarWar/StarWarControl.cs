/*
 * Routes the six server commands 0x7001 to 0x7006 for module 112, and sends the task requests.
 * Each handler decodes its message from the packet stream and either forwards the payload to
 * StarWarMode or shows an error code. GetTask opens a waiting view, and Fun_112_2 closes it when
 * the task list arrives. Accept and commit replies only report failures here, because task changes
 * come back separately through the update command.
 */
namespace com.game.module.StarWar
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    internal class StarWarControl : BaseControl<com.game.module.StarWar.StarWarControl>
    {
        protected override void NetListener()
        {
            // Each command id is bound to one handler, whose suffix follows its module and command
            // pair.
            AppNet.main.addCMD(0x7001, new NetMsgCallback(this.Fun_112_1));
            AppNet.main.addCMD(0x7002, new NetMsgCallback(this.Fun_112_2));
            AppNet.main.addCMD(0x7003, new NetMsgCallback(this.Fun_112_3));
            AppNet.main.addCMD(0x7004, new NetMsgCallback(this.Fun_112_4));
            AppNet.main.addCMD(0x7005, new NetMsgCallback(this.Fun_112_5));
            AppNet.main.addCMD(0x7006, new NetMsgCallback(this.Fun_112_6));
        }

        private void Fun_112_6(INetData data)
        {
            StarWarBossBornMsg_112_6 msg = new StarWarBossBornMsg_112_6();
            // The message is read to consume the packet, but StarWarMode.OnShowMessage receives
            // null and not the message.
            msg.read(data.GetMemoryStream());
            Singleton<StarWarMode>.Instance.OnShowMessage(null);
        }

        private void Fun_112_5(INetData data)
        {
            StarWarTaskCommitMsg_112_5 msg = new StarWarTaskCommitMsg_112_5();
            msg.read(data.GetMemoryStream());
            // A zero code means success, and this handler does nothing more in that case.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_112_4(INetData data)
        {
            StarWarTaskAcceptMsg_112_4 msg = new StarWarTaskAcceptMsg_112_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_112_3(INetData data)
        {
            StarWarTaskUpdateMsg_112_3 msg = new StarWarTaskUpdateMsg_112_3();
            msg.read(data.GetMemoryStream());
            // Forwards only the changed tasks; the full list arrives through Fun_112_2.
            Singleton<StarWarMode>.Instance.UpdateTask(msg.list);
        }

        private void Fun_112_2(INetData data)
        {
            // Closes the waiting view opened by GetTask before parsing, so it also closes if
            // reading the list then throws.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            StarWarTaskMsg_112_2 msg = new StarWarTaskMsg_112_2();
            msg.read(data.GetMemoryStream());
            Singleton<StarWarMode>.Instance.OnTask(msg.list);
        }

        private void Fun_112_1(INetData data)
        {
            StarWarStateMsg_112_1 msg = new StarWarStateMsg_112_1();
            msg.read(data.GetMemoryStream());
            // Forwards only the time field of the state message.
            Singleton<StarWarMode>.Instance.OnState(msg.time);
        }

        public void GetTask()
        {
            // The waiting view stays open until the 0x7002 reply reaches Fun_112_2.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_112.write_112_2();
            AppNet.gameNet.send(stream);
        }

        public void TaskAccept(byte taskId)
        {
            // Sends the task id as a single byte; the reply is handled in Fun_112_4.
            MemoryStream stream = Module_112.write_112_4(taskId);
            AppNet.gameNet.send(stream);
        }

        public void TaskCommit(byte taskId)
        {
            MemoryStream stream = Module_112.write_112_5(taskId);
            AppNet.gameNet.send(stream);
        }
    }
}
