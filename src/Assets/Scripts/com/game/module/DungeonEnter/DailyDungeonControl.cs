/*
 * Registers handlers for two server commands, decodes each payload into its message type and
 * passes the result to the DailyDungeonMode singleton, whose state the entry view reads.
 */
using Proto;
using com.game.module.test;
using com.net.interfaces;
using com.game;
using com.net;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonControl : BaseControl<DailyDungeonControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x832u, new NetMsgCallback(this.Fun_8_50));
            AppNet.main.addCMD(0x833u, new NetMsgCallback(this.Fun_8_51));
        }

        private void Fun_8_50(INetData receiveData)
        {
            DungeonProgressDailyMsg_8_50 data = new DungeonProgressDailyMsg_8_50();
            data.read(receiveData.GetMemoryStream());
            // Progress messages hand their fields over one by one, while Fun_8_51 passes the whole
            // decoded info message.
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonProcess(data.type, data.wave, data.waveSum, data.rewardN, data.rewardData, data.extraParam);
        }

        private void Fun_8_51(INetData receiveData)
        {
            DungeonInfoDailyMsg_8_51 data = new DungeonInfoDailyMsg_8_51();
            data.read(receiveData.GetMemoryStream());
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonInfo(data);
        }
    }
}
