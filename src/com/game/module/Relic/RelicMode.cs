/*
 * Keeps the player's owned relics and turns server messages about them into local state changes
 * and numbered DataUpdate events for the relic views. Incoming relic lists fill All and the id
 * lists, then MyRelicList is rebuilt from the table and the red-dot flag is recomputed. Train,
 * break and wear messages edit entries of All in place. Relic table rows are looked up by
 * composite ids built as a level or star times 100 plus a second value. The red-dot check reads
 * the same All list and the bag counts, so it reflects whatever the last message left there.
 */
using Proto;
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Relic
{
    public class RelicMode : BaseMode<RelicMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate and DataUpdateWithParam so listeners can tell which
        /// kind of relic change happened.
        /// </summary>
        public static int UPDATE_RELIC_INFO = 1;                  //遗物列表数据更新
        public static int UPDATE_RELIC_TRAIN = 2;                  //遗物炼化数据更新
        public static int UPDATE_RELIC_BREAK = 3;                  //遗物突破数据更新
        public static int UPDATE_RELIC_OPEN_TRAIN = 4;          //遗物炼化界面打开
        public static int UPDATE_RELIC_OPEN_BREAL = 5;          //遗物突破界面打开
        public static int UPDATE_RELIC_FOLLOW_STATE = 6;          //遗物跟随状态更新
        public static int UPDATE_NEW_RELIC = 7;          //查看新遗物
        public static int UPDATE_RELIC_RED_TIPS = 8;          //遗物红点提示
        public static int CHECK_RED_TIPS_RELIC = 9;                        //遗物红点更新

        public bool isAutoTrain;                                                       //是否自动炼化
        public bool isAutoBreck;                                                       //是否自动突破
        public bool isAutoBuyTrainGoods;                                       //炼化购买材料
        public bool isAutoBuyBreakGoods;                                       //突破购买材料
        public int NowLevel = 0;                                                           //自己的等级
        public bool isShowRelic;                                                           //是否显示遗物红点

        /// <summary>
        /// Owned relics as sent by the server. AllId mirrors their relicIds for membership checks,
        /// while AllModelId gets a modelId only when a relic is first added and is not rewritten on
        /// later updates.
        /// </summary>
        public List<PRelic> All = new List<PRelic>();              //获取遗物表dataId
        public List<uint> AllId = new List<uint>();                    //获取id们
        public List<uint> AllModelId = new List<uint>();           //获取模型id们
        /// <summary>
        /// Table rows for the player's job, with owned relics first; rebuilt by GetMyRelicList.
        /// </summary>
        public List<SysRelicVo> MyRelicList = new List<SysRelicVo>();  //这里使用表数据
        public List<uint> TargetList = new List<uint>();             //存储关联列表

        /// <summary>
        /// Recomputes the red-dot flag and broadcasts CHECK_RED_TIPS_RELIC. When the feature is not
        /// yet open, it clears the flag and returns without broadcasting.
        /// </summary>
        public void SetRelicRedTips()
        {
            ////等级是否开放
            if (!OpenLevelLimitManager.CheckOpenState(314))
            {
                isShowRelic = false;
                return;
            }
            // Captured before the flag changes, so the off-to-on transition below can be detected
            // and the same result stored.
            bool temp = isShowHHHD;

            // The bubble effect is switched on only when the flag goes from off to on, not on
            // every refresh while it stays on.
            if (!isShowRelic && isShowHHHD)
            {
                ////打开红点气泡显示开关
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }

            isShowRelic = temp;

            DataUpdate(CHECK_RED_TIPS_RELIC);
        }

        /// <summary>
        /// True when at least one owned relic can currently be trained or broken through with
        /// materials already in the bag.
        /// </summary>
        public bool isShowHHHD
        {
            get
            {
                return this.CanRelicTrain() || this.CanRelicBreak();
            }
        }

        /// <summary>
        /// Only relics with star below 10 and lvl other than 12 are considered. Their star row's
        /// cost is read as item id at index 0 and required count at index 1, and the first
        /// affordable relic ends the search.
        /// </summary>
        private bool CanRelicTrain()
        {
            if (All.Count > 0)
            {
                for (int i = 0; i < All.Count; i++)
                {
                    if (All[i].star < 10 && All[i].lvl != 12)
                    {
                        SysRelicStar temp = GetMaxCountInTrain(All[i].star, All[i].lvl);
                        if (temp.cost[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(temp.cost[0]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Break-through applies only at exactly star 10 and lvl other than 12. The relic's type
        /// comes from its table row, and the break row for that level and type supplies the cost
        /// pair in the same id-then-count form.
        /// </summary>
        private bool CanRelicBreak()
        {
            if (All.Count > 0)
            {
                for (int i = 0; i < All.Count; i++)
                {
                    if (All[i].star == 10 && All[i].lvl != 12)
                    {
                        SysRelicVo tempVo = BaseDataMgr.instance.GetDataById<SysRelicVo>(All[i].relicId);
                        SysRelicBreak temp = GetManCountInBreak(All[i].lvl, (int)tempVo.type);
                        if (temp.cost[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(temp.cost[0]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取遗物表中数据
        /// </summary>
        /// <param name="list"></param>
        public void UpdateMyRelicList(List<PRelic> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Ownership is matched by relicId, so a new message object for an owned relic
                // updates the existing entry instead of being appended again.
                if (!AllId.Contains(list[i].relicId))
                {
                    AllModelId.Add(list[i].modelId);
                    AllId.Add(list[i].relicId);
                    All.Add(list[i]);
                }

                else
                {
                    for (int j = 0; j < All.Count; j++)
                    {
                        if (All[j].relicId == list[i].relicId)
                        {
                            All[j] = list[i];
                        }
                    }
                }
            }
            // Listeners are told first, then the job list is rebuilt, then the red dot is
            // recomputed from the updated All.
            DataUpdate(UPDATE_RELIC_INFO);
            GetMyRelicList();
            SetRelicRedTips();
        }

        /// <summary>
        /// 炼化相关
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateTrainInfo(RelicTrainMsg_118_3 msg)
        {
            for (int i = 0; i < All.Count; i++)
            {
                if (All[i].relicId == msg.relicId)
                {
                    All[i].exp = msg.exp;
                    All[i].star = msg.star;
                    // Below star 10 the train view is refreshed and the loop stops. Reaching star
                    // 10 instead asks for the break view with the whole entry, since training is
                    // finished for this level.
                    if (All[i].star<10)
                    {
                        DataUpdateWithParam(UPDATE_RELIC_TRAIN, msg.relicId);
                        return;
                    }else
                    {
                        DataUpdateWithParam(UPDATE_RELIC_OPEN_BREAL, All[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 突破相关
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateBreakInfo(RelicAdvanceMsg_118_4 msg)
        {
            for (int i = 0; i < All.Count; i++)
            {
                if (All[i].relicId == msg.relicId)
                {
                    // An unchanged level only refreshes bless and model and sends a break update.
                    // A new level shows the treasure view, resets star to 0 so the relic returns
                    // to training, and asks for the train view.
                    if (All[i].lvl == msg.lvl)
                    {
                        All[i].lvl = msg.lvl;
                        All[i].bless = msg.bless;
                        All[i].modelId = msg.modelId;
                        DataUpdateWithParam(UPDATE_RELIC_BREAK, msg.relicId);
                    }
                    else
                    {
                        Singleton<GetTrumpEffectView.CommonGetTreasureView>.Instance.ShowRelic(msg.relicId, msg.lvl);
                        All[i].lvl = msg.lvl;
                        All[i].bless = msg.bless;
                        All[i].modelId = msg.modelId;
                        All[i].star = 0;

                        DataUpdate(UPDATE_RELIC_INFO);
                        DataUpdateWithParam(UPDATE_RELIC_OPEN_TRAIN, All[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 遗物上阵
        /// </summary>
        public void UpdateFollowRelic(uint RelicId, byte lvl)
        {
            // An id of 0 means nothing is worn, so every relic is cleared. A nonzero id marks that
            // relic as worn and clears the other relics' state.
            if (RelicId != 0)
            {
                for (int i = 0; i < All.Count; i++)
                {
                    if (All[i].relicId == RelicId)
                    {
                        All[i].state = 1;
                        All[i].wearLvl = lvl;
                    }
                    else
                    {
                        All[i].state = 0;
                        All[i].wearLvl = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < All.Count; i++)
                {
                    All[i].state = 0;
                    All[i].wearLvl = 0;
                }
            }
            DataUpdate(UPDATE_RELIC_FOLLOW_STATE);
        }

        public void UpdateNewRelic(uint RelicId)
        {
            // An id of 0 skips the new-relic event, but the red dot is still recomputed.
            if (RelicId != 0)
            {
                DataUpdateWithParam(UPDATE_NEW_RELIC, RelicId);
            }
            SetRelicRedTips();
        }

        public void GetMyRelicList()
        {
            List<SysRelicVo> list = BaseDataMgr.instance.GetDataListByType<SysRelicVo>();
            for (int i = 0; i < list.Count; i++)
            {
                // Rows already in the list are skipped, so repeated calls append only rows not yet
                // present before re-sorting.
                if (list[i].job == MeVo.instance.job && !MyRelicList.Contains(list[i]))
                {
                    MyRelicList.Add(list[i]);
                }
            }
            MyRelicList.Sort(SortList);
        }

        /// <summary>
        /// Owned relics sort before unowned ones and ties return 0. List.Sort is not stable, so the
        /// order inside each group is not kept.
        /// </summary>
        private int SortList(SysRelicVo a, SysRelicVo b)
        {
            if (AllId.Contains(a.id) && !AllId.Contains(b.id))
            {
                return -1;
            }
            else if (AllId.Contains(a.id) && AllId.Contains(b.id))
            {
                return 0;
            }
            else if (!AllId.Contains(a.id) && !AllId.Contains(b.id))
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 用于物品界面，通过遗物类型和职业，获取模型id，是否突破增长过，以及阶段列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="job"></param>
        /// <returns></returns>
        public Dictionary<uint, List<uint>> GetModelIdByTypeAndJob(uint relicID, uint type, int job)
        {
            ////解构
            ////dic 1:模型，2：ID，3：自己实际的模型
            var dic = new Dictionary<uint, List<uint>>();
            var modelIds = new List<uint>();   ////模型
            var stageIds = new List<uint>();   ////ID
            var relicIds = new List<uint>() { relicID };

            var breakRows = BaseDataMgr.instance.GetDataListByType<SysRelicBreak>();
            var temple = new List<SysRelicBreak>();
            for (int i = 0; i < breakRows.Count; i++)
            {
                if (breakRows[i].type == type)
                {
                    temple.Add(breakRows[i]);
                }
            }

            // At least one break row of the given type must exist, or this index throws. The first
            // stage is recorded as the literal 1 rather than a row id.
            modelIds.Add(temple[0].relic_id[job - 1]);
            stageIds.Add(1);
            // A new stage starts wherever consecutive rows differ in the first job's model id. For
            // example, rows 101, 201 and 301 with models A, A and B give models [A, B] for the job
            // and stages [1, 301], following the table's list order.
            for (int i = 0; i < temple.Count; i++)
            {
                if (i + 1 < temple.Count)
                {
                    if (temple[i].relic_id[0] != temple[i + 1].relic_id[0])
                    {
                        if (!modelIds.Contains(temple[i + 1].relic_id[job - 1]))
                        {
                            modelIds.Add(temple[i + 1].relic_id[job - 1]);
                        }
                        if (!stageIds.Contains(temple[i + 1].id))
                        {
                            stageIds.Add(temple[i + 1].id);
                        }
                    }
                }
            }

            dic.Add(1, modelIds);
            dic.Add(2, stageIds);
            dic.Add(3, relicIds);
            return dic;
        }

        /// <summary>
        /// 获取当前遗物信息在列表中的位置
        /// </summary>
        /// <param name="list"></param>
        /// <param name="modelId"></param>
        /// <returns></returns>
        public int GetPosInList(List<uint> list, uint modelId)
        {
            // A missing id returns 0, the same as a match at the first position.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == modelId)
                {
                    return i;
                }
            }
            return 0;
        }

        public uint GetModelIDByjob(SysRelicBreak vo, int job)
        {
            // job is 1-based, so job 1 reads relic_id[0].
            return vo.relic_id[job - 1];
        }

        /// <summary>
        /// 根据遗物id获取已拥有的遗物数据
        /// </summary>
        /// <param name="RelicId"></param>
        /// <returns></returns>
        public PRelic GetPrelicByID(uint RelicId)
        {
            if (All.Count > 0)
            {
                for (int i = 0; i < All.Count; i++)
                {
                    if (All[i].relicId == RelicId)
                    {
                        return All[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据整数和类型，获取modelId
        /// </summary>
        /// <param name="job"></param>
        /// <param name="tyoe"></param>
        /// <param name="lvl"></param>
        /// <returns></returns>
        public uint GetModelIDByRelidIdAndlvl(int job, int tyoe, int lvl)
        {
            // Break rows are keyed by lvl * 100 + type, so lvl 3 and type 2 read row 302; 0 is
            // returned when no row exists.
            var temp = BaseDataMgr.instance.GetDataById<SysRelicBreak>((uint)lvl * 100 + (uint)tyoe);
            if (temp != null)
            {
                return temp.relic_id[job - 1];
            }
            return 0;
        }

        /// <summary>
        /// 从表里拿信息
        /// </summary>
        /// <param name="star"></param>
        /// <param name="lvl"></param>
        /// <returns></returns>
        public SysRelicStar GetMaxCountInTrain(int star, int lvl)
        {
            // Star rows are keyed by star * 100 + lvl, so star 4 at lvl 3 reads row 403; callers
            // get null when the row is missing.
            var temp = BaseDataMgr.instance.GetDataById<SysRelicStar>((uint)star * 100 + (uint)lvl);
            if (temp != null)
            {
                return temp;
            }
            return null;
        }

        /// <summary>
        /// 从表里拿信息
        /// </summary>
        /// <param name="lvl"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public SysRelicBreak GetManCountInBreak(int lvl, int type)
        {
            // Uses the same key as GetModelIDByRelidIdAndlvl, with lvl 3 and type 2 giving row
            // 302, but returns the whole row so callers can read its cost pair or per-job relic_id
            // array; null when absent.
            var temp = BaseDataMgr.instance.GetDataById<SysRelicBreak>((uint)lvl * 100 + (uint)type);
            if (temp != null)
            {
                return temp;
            }
            return null;
        }
    }
}
