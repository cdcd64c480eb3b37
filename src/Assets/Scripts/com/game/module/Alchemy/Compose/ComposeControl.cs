/*
 * Sends equipment-compose requests and handles the server's reply. RequestCompose writes the
 * equipment list and target number through Module_14.write_14_47. The handler registered in
 * NetListener reads SmeltCombineMsg_14_47, shows the error for any non-zero code and otherwise
 * notifies ComposeMode.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    class ComposeControl:BaseControl<ComposeControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            global::com.game.AppNet.main.addCMD(3631u, Fun_14_47);
        }

        private void Fun_14_47(INetData receiveData)
        {
            SmeltCombineMsg_14_47 msg = new SmeltCombineMsg_14_47();
            msg.read(receiveData.GetMemoryStream());
            // Only a code of 0 counts as success and reaches ComposeMode.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<ComposeMode>.Instance.OnCompse();
            }
        }
        /// <param name="no">合成目标编号</param>
        public void RequestCompose(List<PKeyValue> equipList, byte no)
        {
            MemoryStream memStream = Module_14.write_14_47(equipList, no);
            global::com.game.AppNet.gameNet.send(memStream);
        }
    }
}
