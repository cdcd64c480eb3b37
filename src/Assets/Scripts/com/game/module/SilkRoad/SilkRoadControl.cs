/*
 * Sends and receives the silk-road network messages of module 73. NetListener binds each incoming
 * command to a handler that reads the message from the stream and then either updates the mode or
 * views or, on a nonzero code, shows the error. The public methods write the requests for those
 * commands. BeginLoad leads to a 73_5 reply that opens the waiting view, asks for info and accepts
 * task 800000. Load opens the waiting view that the 73_2 reply closes, and a successful Go reply
 * closes the main view and commits the same task.
 */
using static com.game.AppNet;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;



namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadControl : BaseControl<SilkRoadControl>
    {

        protected override void NetListener()
        {
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_1, Fun_73_1);//info
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_2, Fun_73_2);//load
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_3, Fun_73_3);//start route
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_4, Fun_73_4);//for help
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_5, Fun_73_5);//load begin
            global::com.game.AppNet.main.addCMD(Module_73.CMD_73_6, Fun_73_6);//update help time
        }

        /// <summary>
        /// Passes the server's count to the mode as the help time left.
        /// </summary>
        private void Fun_73_6(INetData receiveData)
        {
            SilkRoadsHelpCountMsg_73_6 msg = new SilkRoadsHelpCountMsg_73_6();
            msg.read(receiveData.GetMemoryStream());
            Singleton<SilkRoadMode>.Instance.UpdateHelpTimeLeft(msg.count);
        }
        /// <summary>
        /// The flag is passed on to the mode together with the info; GetInfo sends the same byte as
        /// isOpenView.
        /// </summary>
        private void Fun_73_1(INetData receiveData)
        {
            SilkRoadsInfoMsg_73_1 msg = new SilkRoadsInfoMsg_73_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<SilkRoadMode>.Instance.UpdateInfo(msg.info, msg.flag);
        }

        private void Fun_73_2(INetData receiveData)
        {
            // Closed before the code is checked, so a failed load also dismisses the waiting view
            // that Load opened.
            Singleton<WaitingView>.Instance.CloseView();
            SilkRoadsPackMsg_73_2 msg = new SilkRoadsPackMsg_73_2();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<SilkRoadView>.Instance.GetInfoAgagin();

                // Each reward entry is queued as id, count and bind, and then addComplete shows
                // the whole batch once.
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();

            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_73_3(INetData receiveData)
        {
            SilkRoadsStartMsg_73_3 msg = new SilkRoadsStartMsg_73_3();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<SilkRoadView>.Instance.CloseView();
                List<SysRoadsReward> list = BaseDataMgr.instance.GetDataListByType<SysRoadsReward>();
                if (list == null)
                {
                    // With no reward table a message is shown instead, but the task below is still
                    // committed.
                    MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_100"));
                }
                else
                {
                    // The alert uses the reward row at index LoadItemCount1 minus 5, so 7 picks
                    // list[2]. Its reward array holds id, count and bind in positions 0 to 2,
                    // matching the order addOneGoods takes.
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(list[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[0], list[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[1], (byte)list[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[2]);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
                Singleton<TaskModel>.Instance.CommitTask(800000u, 0);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_73_4(INetData receiveData)
        {
            SilkRoadsForHelpMsg_73_4 msg = new SilkRoadsForHelpMsg_73_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_200"));
                Singleton<SilkRoadView>.Instance.GetInfoAgagin();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_73_5(INetData receiveData)
        {
            SilkRoadsStartPackMsg_73_5 msg = new SilkRoadsStartPackMsg_73_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // This handler does not close the waiting view; the info request that follows is
                // sent with isOpenView 1.
                Singleton<WaitingView>.Instance.OpenView();

                GetInfo(MeVo.instance.Id, 1);
                Singleton<TaskModel>.Instance.AccetpTask(800000u, 0);

            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }






        /// <summary>
        /// isOpenView defaults to 1, the value the 73_5 reply uses.
        /// </summary>
        public void GetInfo(ulong roleId, byte isOpenView = 1)
        {
            MemoryStream stream = Module_73.write_73_1(roleId, isOpenView);
            gameNet.send(stream);
        }
        /// <summary>
        /// Shows the waiting view until the 73_2 reply arrives; pos and num are sent unchanged.
        /// </summary>
        public void Load(ulong roleId, byte pos, uint num)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_73.write_73_2(roleId, pos, num);
            gameNet.send(stream);
        }
        public void Go()
        {
            MemoryStream stream = Module_73.write_73_3();
            gameNet.send(stream);
        }
        public void ForHelp(ulong roleId, byte pos)
        {
            MemoryStream stream = Module_73.write_73_4(roleId, pos);
            gameNet.send(stream);
        }
        public void BeginLoad()
        {
            MemoryStream stream = Module_73.write_73_5();
            gameNet.send(stream);
        }

    }
}
