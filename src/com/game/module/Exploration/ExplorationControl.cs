/*
 * Connects network traffic for the exploration feature to its data model and opens its window.
 * NetListener registers handlers for commands 2078 and 2079. Each handler decodes the payload into
 * its message type and hands it to the ExplorationMode singleton, which then notifies listeners
 * such as ExplorationView.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Exploration
{
    public class ExplorationControl :BaseControl<ExplorationControl>
    {
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(2078u, Fun_8_30);
            com.game.AppNet.main.addCMD(2079u, Fun_8_31);

        }

        public void Fun_8_30(INetData data)
        {
            DungeonExplorationMsg_8_30 msg = new DungeonExplorationMsg_8_30();
            msg.read(data.GetMemoryStream());

            Singleton<ExplorationMode>.Instance.updateAllData(msg);
        }

        public void Fun_8_31(INetData data)
        {
            DungeonRefreshExplorationMsg_8_31 msg = new DungeonRefreshExplorationMsg_8_31();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the refresh failed, so the error is shown and the stored list
            // and price are left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<ExplorationMode>.Instance.updateList(msg);
            }
        }

        public  void OpenView()
        {
            Singleton<ExplorationView>.Instance.OpenView();
        }
    }
}
