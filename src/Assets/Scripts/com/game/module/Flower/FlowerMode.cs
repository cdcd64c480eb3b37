using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Flower data: the target's info, the server's latest sendings, the flowers the player got
    /// (shown on the main screen until read) and the player's flower log by pages.
    /// </summary>
    public class FlowerMode : BaseMode<FlowerMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_11 = 11;

        /// <summary>The item of each flower kind.</summary>
        public static Dictionary<FlowerType, uint> FlowerDic = new Dictionary<FlowerType, uint>
        {
            { FlowerType.Flower1, 40001 },
            { FlowerType.Flower2, 40002 },
            { FlowerType.Flower3, 40003 },
        };

        public FlowerRoleFlowerInfoMsg_52_4 TargetFlowerInfo = new FlowerRoleFlowerInfoMsg_52_4();
        public FlowerGlobalHistoryMsg_52_8 GlobalFlowerHistory = new FlowerGlobalHistoryMsg_52_8();
        public FlowerReadMsg_52_6 ReceiveFlowerMsg;

        public bool ShowMainViewTips;
        public bool isShowLogRed;
        /// <summary>Set once the player chose not to be asked again before sending a dear flower.</summary>
        public bool NotTips;

        public byte logType = 1;
        public int page = 1;
        public int totalPage;
        public uint MyFlowerCount;
        private List<PFlowerLog> flowerLogList = new List<PFlowerLog>();

        public SysItemVo getSysFlowerByType(FlowerType type)
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(FlowerDic[type]);
        }

        /// <summary>
        /// The charm a flower gives: its item's value holds "sender,receiver"; a value with one
        /// number gives both the same.
        /// </summary>
        public int getFlowerCharmValue(uint itemId, bool target = false)
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            if (item == null || string.IsNullOrEmpty(item.value))
                return 0;
            string[] values = item.value.Split(',');
            return int.Parse(target && values.Length > 1 ? values[1] : values[0]);
        }

        /// <summary>The diamonds a flower costs when none is in the bag.</summary>
        public uint getFlowerPrice(FlowerType type)
        {
            return (uint)getSysFlowerByType(type).goods_price;
        }

        public List<PFlowerLog> GetFlowerLogList()
        {
            return flowerLogList;
        }

        public void ClearDictFlowerLog()
        {
            flowerLogList.Clear();
        }

        public void UpdateTargetInfo(FlowerRoleFlowerInfoMsg_52_4 msg)
        {
            TargetFlowerInfo = msg;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateGlobalHistory(FlowerGlobalHistoryMsg_52_8 msg)
        {
            GlobalFlowerHistory = msg;
            DataUpdate(UPDATE_CODE_8);
        }

        /// <summary>Flowers got: the main screen's flower button and the log's red dot light up.</summary>
        public void UpdateReceiveFlower(FlowerReadMsg_52_6 msg)
        {
            ReceiveFlowerMsg = msg;
            ShowMainViewTips = true;
            isShowLogRed = true;
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>A log page: page 1 starts the list anew, later pages add to it.</summary>
        public void UpdateFlowerLog(FlowerLogMsg_52_11 msg)
        {
            if (msg.page <= 1)
                flowerLogList.Clear();
            flowerLogList.AddRange(msg.list);
            page = msg.page;
            totalPage = msg.totalPage;
            MyFlowerCount = msg.flower;
            isShowLogRed = false;
            DataUpdate(UPDATE_CODE_11);
            DataUpdate(UPDATE_CODE_2);
        }
    }
}
