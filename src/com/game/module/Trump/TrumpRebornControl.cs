/*
 * Registers a handler for network command 9768 that decodes a TrumpRebirthMsg_38_40 reply, shows
 * an error when its code is nonzero and otherwise passes the message to TrumpRebornMode. SendUplv
 * sends the request built by Module_38.write_38_40 for a given uid.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.Public.Message;

namespace Com.Game.Module.Trump
{
    public class TrumpRebornControl : BaseControl<TrumpRebornControl> 
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(9768, Fun_38_40);
        }

        private void Fun_38_40(INetData data)
        {
            TrumpRebirthMsg_38_40 vo = new TrumpRebirthMsg_38_40();
            vo.read(data.GetMemoryStream());
            // A nonzero code means the request failed, so the mode is not updated and listeners
            // see nothing.
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
            else
            {
                Singleton<TrumpRebornMode>.Instance.UpdateTrumpInfo(vo);
            }
        }

        public void SendUplv(uint uid)
        {
            AppNet.gameNet.send(Module_38.write_38_40(uid));
        }
    }
}
