/*
 * Sends and receives the two material-return messages. request3 asks for the entry list and
 * request4 claims one entry by type and id; each reply is read and passed to GoodsSendMode.
 */
using com.game;
using com.net.interfaces;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.GoodsSend
{
    class GoodsSendControl : BaseControl<GoodsSendControl>
    {

        protected override void NetListener()
        {
            // Binds command 19971 to the list reply and 19972 to the claim reply.
            AppNet.main.addCMD(19971u, Fun_78_3);
            AppNet.main.addCMD(19972u, Fun_78_4);
        }

        public void request3()
        {
            var s = Module_78.write_78_3();
            AppNet.gameNet.send(s);
        }

        private void Fun_78_3(INetData data)
        {
            var msg = new GoodsSendMaterialInfoMsg_78_3();
            msg.read(data.GetMemoryStream());
            Singleton<GoodsSendMode>.Instance.UpdateBackInfo(msg.info);
        }

        public void request4(byte type, byte id)
        {
            var s = Module_78.write_78_4(type, id);
            AppNet.gameNet.send(s);
        }

        private void Fun_78_4(INetData data)
        {
            var msg = new GoodsSendMaterialGetMsg_78_4();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown as an error and leaves the mode untouched; zero updates the
            // claimed entry.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<GoodsSendMode>.Instance.UpdateBackInfoByType(msg.type,msg.id);
            }
        }
    }
}
