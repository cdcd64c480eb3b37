/*
 * Holds the client-side exchange state and raises DataUpdate codes when it changes. The state is
 * the ActExchanges offer list with the set of goods its costs use, the daily offer lists per
 * category, and the PVP and tower points. ExchangeControl feeds it decoded server replies, and
 * views read it on the update codes 1 to 6 defined here. After the ActExchanges list or an offer
 * changes, UpdateHHHD recomputes IsShowHHHD with the same cost check ActExchangeView runs per tab.
 */
using Proto;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using System.IO;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.consts;
using Com.Game.Module.CommonNewItemsAlert;

namespace Com.Game.Module.Exchange
{
    public class ExchangeMode : BaseMode<ExchangeMode>
    {
        public List<PCustomDataType.PExchange> pvpExchange = new List<PCustomDataType.PExchange>();
        private uint _pvpRefreshTime;
        public List<PCustomDataType.PExchange> towerExchange = new List<PCustomDataType.PExchange>();
        private uint _towerRefreshTime;
        public int DoActExchangeId = 0;
        private uint _pvpPoint = 0;
        private uint _TowerPoint = 0;

        public uint PVPRefreshTime
        {
            get
            {
                return _pvpRefreshTime;
            }
            private set
            {
                _pvpRefreshTime = value;
            }
        }

        public uint TowerRefreshTime
        {
            get
            {
                return _towerRefreshTime;
            }
            private set
            {
                _towerRefreshTime = value;
            }
        }

        public uint PvpPoint
        {
            get { return _pvpPoint; }
            private set
            {
                _pvpPoint = value;
            }
        }

        public uint TowerPoint
        {
            get
            {
                return _TowerPoint;
            }
            private set
            {
                _TowerPoint = value;
            }
        }

        public static readonly byte Type_PVP = 1;
        public static readonly byte Type_TOWER = 2;


        /// <summary>
        /// Stores the point for PVP or tower by message type and raises that type's update code.
        /// Any other type is ignored without an event.
        /// </summary>
        public void SetPoint(RolePointMsg_3_51 point)
        {
            if (point.type == Type_PVP)
            {
                PvpPoint = point.point;
                DataUpdate(UPDATE_PVP_POINT);
            }else if(point.type == Type_TOWER)
            {
                TowerPoint = Type_TOWER;
                TowerPoint = point.point;
                DataUpdate(UPDATE_TOWER_POINT);
            }
        }

        /// <summary>
        /// Sets IsShowHHHD if any offer in categories 1 to 3 passes the cost check, and stops at
        /// the first one found. It starts from false, so a stale flag is cleared. An offer passes
        /// when each of its first six costs passes; an empty cost list never does.
        /// </summary>
        public void UpdateHHHD()
        {
            IsShowHHHD = false;
            for (int i = 1; i <= 3; i++)
            {
                List<PCustomDataType.PExchange> list = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => (o.classifyList.Find(e => e.key == i) != null));
                bool isShow = false;
                foreach (PCustomDataType.PExchange infoItem in list)
                {
                    uint tempHhhdCount = 0;
                    for (int t = 0; t < 6; t++)
                    {
                        if (t < infoItem.costList.Count)
                        {
                            uint id = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(infoItem.costList[t].id, -1);
                            int count = (int)infoItem.costList[t].count;
                            if (infoItem.costList[t].id == 900001u)
                            {
                                id = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                            }
                            else if (infoItem.costList[t].id == 900002u)
                            {
                                id = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                            }
                            else if (infoItem.costList[t].id == 900003u)
                            {
                                id = MeVo.instance.gold;
                            }

                            // Same rule as in the view: a cost fails when too little is owned or a
                            // limited offer has count 0. A failing 900002 cost is still counted.
                            if (id < count || (infoItem.type != (int)LimitType.No && infoItem.count == 0))
                            {
                                if (infoItem.costList[t].id != 900002u)
                                {
                                    break;
                                }
                            }
                            tempHhhdCount++;

                            if (tempHhhdCount == infoItem.costList.Count)
                            {
                                isShow = true;
                                break;
                            }
                        }
                    }
                    if (isShow)
                    {
                        IsShowHHHD = true;
                        break;
                    }
                }
                // One set flag is enough, so the outer category loop stops too.
                if (IsShowHHHD) break;
            }

        }

        //活动兑换信息
        public List<PCustomDataType.PExchange> ActExchanges = new List<PCustomDataType.PExchange>();

        /// <summary>
        /// Ids of every good used as a cost by any offer in ActExchanges. It is rebuilt on each
        /// SetActExchanges, and the set collapses duplicates.
        /// </summary>
        public HashSet<uint> ExchangeGoodsIds = new HashSet<uint>();
        /// <summary>
        /// Cleared by ActExchangeView when it opens while IsShowHHHD is set.
        /// </summary>
        public bool isFirstShow = true;
        public bool IsShowHHHD = false;



        public static readonly int UPDATE_PVP_POINT = 3;

        public static readonly int UPDATE_TOWER_POINT = 4;

        public static readonly int UPDATE_ACT_EXCHANGE = 5;

        /// <summary>
        /// 兑换完成后，单个活动页面刷新
        /// </summary>
        public static readonly int UPDATE_DO_ACT_EXCHANGE = 6;

        public void SetActExchanges(List<PCustomDataType.PExchange> list)
        {
            // The received list is held as is, and ExchangeGoodsIds is rebuilt from it.
            // UPDATE_ACT_EXCHANGE is raised before UpdateHHHD, so a handler reading IsShowHHHD
            // still sees the previous value.
            ActExchanges = list;
            ExchangeGoodsIds.Clear();
            for (int i = 0; i < ActExchanges.Count; i++)
            {
                for (int j = 0; j < ActExchanges[i].costList.Count; j++)
                {
                    ExchangeGoodsIds.Add(ActExchanges[i].costList[j].id);
                }
            }
            DataUpdate(UPDATE_ACT_EXCHANGE);
            UpdateHHHD();
        }

        /// <summary>
        /// 单个活动更新
        /// </summary>
        public void UpdateDoActExchange(ushort id, ushort num)
        {
            // Recorded before the update code so listeners can tell which offer was exchanged. The
            // first offer with this id queues its targeList goods in CommonNewItemsAlertView and
            // closes the batch with addComplete.
            DoActExchangeId = id;
            for (int i = 0; i < ActExchanges.Count; i++)
            {
                if (ActExchanges[i].id == id)
                {
                    for (int j = 0; j < ActExchanges[i].targeList.Count; j++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(ActExchanges[i].targeList[j].id
                            , ActExchanges[i].targeList[j].count
                            , 0);

                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    break;
                }
            }

            for (int i = 0; i < ActExchanges.Count; i++)
            {
                if (ActExchanges[i].id == id)
                {
                    // Every offer with this id loses num from its remaining count; for example, 5
                    // left and num 2 leaves 3. At 0, a limited offer fails the cost check.
                    ActExchanges[i].count -= num;
                }
            }
            DataUpdate(UPDATE_DO_ACT_EXCHANGE);
            UpdateHHHD();
        }

        /// <summary>
        /// An offer of type No ignores its remaining count in the cost check; Day and Time offers
        /// fail it once count is 0.
        /// </summary>
        public enum LimitType
        {
            No = 0,
            Day = 1,
            Time = 2
        }

        /// <summary>
        /// 魔晶兑换：每个分类的兑换项，收到前为空
        /// </summary>
        private Dictionary<uint, List<PCustomDataType.PDailyExchange>> dailyExchanges = new Dictionary<uint, List<PCustomDataType.PDailyExchange>>();

        public static readonly int UPDATE_DAILY_EXCHANGE = 1;

        public static readonly int UPDATE_DAILY_EXCHANGE_ITEM = 2;

        public List<SysExchangeCrystalTypeVo> GetExchangeTypes()
        {
            // Reads the SysExchangeCrystalTypeVo rows from the configuration data.
            return BaseDataMgr.instance.GetDataListByType<SysExchangeCrystalTypeVo>();
        }

        /// <summary>
        /// Null until the category's offers have come from the server.
        /// </summary>
        public List<PCustomDataType.PDailyExchange> GetExchangeInfo(uint type)
        {
            List<PCustomDataType.PDailyExchange> list;
            dailyExchanges.TryGetValue(type, out list);
            return list;
        }

        public void SetExchangeInfo(uint type, List<PCustomDataType.PDailyExchange> list)
        {
            // Replaces the whole category list and raises UPDATE_DAILY_EXCHANGE without saying
            // which category changed, so listeners re-read what they show.
            dailyExchanges[type] = list;
            DataUpdate(UPDATE_DAILY_EXCHANGE);
        }

        /// <summary>
        /// One offer changed (after an exchange): it replaces the one with its id in its category.
        /// </summary>
        public void UpdateExchangeInfo(uint type, PCustomDataType.PDailyExchange info)
        {
            // If the category is not loaded yet or holds no offer with this id, nothing is stored.
            // UPDATE_DAILY_EXCHANGE_ITEM is still raised with info as its parameter.
            List<PCustomDataType.PDailyExchange> list = GetExchangeInfo(type);
            if (list != null)
            {
                int index = list.FindIndex(o => o.id == info.id);
                if (index >= 0)
                {
                    list[index] = info;
                }
            }
            DataUpdateWithParam(UPDATE_DAILY_EXCHANGE_ITEM, info);
        }

        public void ClearCache()
        {
            // Only the daily lists are dropped. GetExchangeInfo then returns null for every
            // category until SetExchangeInfo fills it again.
            dailyExchanges.Clear();
        }

        public void RequestActExchange()
        {
            // The reply is decoded by ExchangeControl.Fun_16_1 and stored through SetActExchanges.
            MemoryStream stream = Module_16.write_16_1();
            AppNet.gameNet.send(stream);
        }

        public void DoExchange(ushort id, ushort num)
        {
            // The reply reaches ExchangeControl.Fun_16_2, which calls UpdateDoActExchange on code
            // 0.
            MemoryStream stream = Module_16.write_16_2(id, num);
            AppNet.gameNet.send(stream);
        }
    }
}
