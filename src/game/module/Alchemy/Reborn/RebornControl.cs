/*
 * Sends equipment reborn requests to the game server and handles the reply. The registered handler
 * closes the waiting view, decodes the result, shows the error for a nonzero code, and otherwise
 * passes the returned equipment id to RebornMode so its listeners are notified.
 */
using System.Collections.Generic;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

namespace game.module.Alchemy.Reborn
{
    class RebornControl : BaseControl<RebornControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD(3603u, Fun_14_19);

        }

        public void Fun_14_19(INetData receiveData)
        {

            Singleton<WaitingView>.Instance.CloseView();
            SmeltTransMsg_14_19 data = new SmeltTransMsg_14_19();
            data.read(receiveData.GetMemoryStream());
            // Any nonzero code returns here, so RebornMode is only told about successful reborns.
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }

            Singleton<RebornMode>.Instance.OnReborn(data.equipId);
        }

        #region 重生
        public void Reborn(uint equipId1, List<uint> equipId2, uint attr_equip)
        {
            MemoryStream msg = Proto.Module_14.write_14_19(equipId1, equipId2, attr_equip);
            AppNet.gameNet.send(msg);
        }

        #endregion
    }
}
