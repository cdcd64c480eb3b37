/*
 * Holds the client-side state of the exploration feature and announces changes through DataUpdate
 * codes. The server's 8_30 message is kept whole in data. An 8_31 refresh patches its price and id
 * list, and the cooldown is turned into an absolute endTimestamp. ApplyExplorationInfo and
 * ApplyExplorationRefresh send the matching requests.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net;
using Proto;
using com.game.module.SystemData;

namespace Com.Game.Module.Exploration
{
    public class ExplorationMode : BaseMode<ExplorationMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_LIST = 1;
        public readonly int UPDATE_SWEEP = 11;

        public readonly int enterCountMax = 10;

        public DungeonExplorationMsg_8_30 data;
        public DungeonMopUpMsg_8_15 SweepMsg;
        public int endTimestamp;

        public override bool ShowTips
        {
            get
            {
                // No reminder is shown until the first 8_30 message has arrived.
                if (data == null) return false;

                    return endTimestamp - ServerTime.Instance.Timestamp <= 0 &&
                    data.enterCounter < enterCountMax && OpenLevelLimitManager.CheckOpenState(40, false);
            }
        }

        public void updateAllData(DungeonExplorationMsg_8_30 msg)
        {

            data = msg;
            // Converts the relative cooldown into server time: a coolTime of 300 received at
            // timestamp 1000 gives endTimestamp 1300.
            endTimestamp = msg.coolTime + ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_INFO);
        }

        public void updateList(DungeonRefreshExplorationMsg_8_31 msg)
        {
            // A refresh that arrives before any 8_30 message is dropped, since there is nothing to
            // patch.
            if(data != null)
            {
                data.price = msg.price;
                data.id = msg.id;            

                DataUpdate(UPDATE_LIST);
            }
        }

        public void updateSweep(DungeonMopUpMsg_8_15 SweepMsg)
        {
            this.SweepMsg = SweepMsg;
            DataUpdate(UPDATE_SWEEP);
        }

        public void ApplyExplorationInfo()
        {
            System.IO.MemoryStream msg = Module_8.write_8_30();
            com.game.AppNet.gameNet.send(msg);
        }

        public void ApplyExplorationRefresh()
        {
            System.IO.MemoryStream msg = Module_8.write_8_31();
            com.game.AppNet.gameNet.send(msg);
        }

        public bool isExplorationCopy(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            if (vo == null)
                return false;

            // Only maps of type 2 with a subtype from 8 to 15 inclusive count, and an unknown map
            // id returns false.
            return vo.type == 2 && vo.subtype >= 8 && vo.subtype <= 15;
        }

    }
}
