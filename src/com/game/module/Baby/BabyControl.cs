/*
 * Sends the baby info query and the train request, and handles both replies. The info reply is
 * parsed and stored whole in BabyMode, and the train reply only updates level and experience
 * there. Both reply handlers close the waiting view first.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Tips;
using com.game.module.Trump;
using Com.Game.Module.Waiting;
using com.game.data;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.manager;
using System.IO;

namespace com.game.module.Baby
{
    class BabyControl : BaseControl<BabyControl>
    {
        #region 网络回调函数
        protected override void NetListener()
        {
            // Each command id is bound to the handler that parses its reply message.
            AppNet.main.addCMD(19718u, Fun_77_6);
            AppNet.main.addCMD(19719u, Fun_77_7);
        }
        //查询宠物当前信息回应
        private void Fun_77_6(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveBabyInfoMsg_77_6 msg = new LoveBabyInfoMsg_77_6();
            msg.read(data.GetMemoryStream());
            Singleton<BabyMode>.Instance.UpdataBabyInfo(msg);
        }
        private void Fun_77_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveBabyFeedMsg_77_7 msg = new LoveBabyFeedMsg_77_7();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the error and returns, so BabyMode keeps its previous level and
            // experience.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                }
                return;
            }

            Singleton<BabyMode>.Instance.UpdataBabyLevel(msg);
        }
        #endregion
        #region 发送网络请求
        public void GetBabyInfo()
        {
            MemoryStream stream = Module_77.write_77_6();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// isDouble is passed into the written request unchanged.
        /// </summary>
        public void TrainBaby(bool isDouble)
        {
            MemoryStream stream = Module_77.write_77_7(isDouble);
            AppNet.gameNet.send(stream);
        }
        #endregion
    }
}
