/*
 * Holds the client-side state of the imprint feature. This covers the bag and equipped imprint
 * lists, the fight spirits with their slotted imprints, the essence and chip counts, and
 * draw-activity data. Server replies are applied through the Update and Delet methods, which merge
 * into the lists and then broadcast one of the UPDATE_ codes through DataUpdate, so that views
 * such as ImpressExchangeView can refresh. Most of these methods also call GetShowHHHD, which
 * recomputes the red-dot flag from free slots, affordable upgrades, chips compared with the
 * cheapest exchange cost, and the feature's open state. Reward replies also feed the common
 * new-items alert.
 */
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using PCustomDataType;
using System.Collections.Generic;

namespace com.game.module.FightAwake
{
    public class ImpressMode : BaseMode<ImpressMode>
    {

        /// <summary>
        /// Codes passed to DataUpdate; listeners switch on them to decide what to redraw.
        /// </summary>
        public const byte UPDATE_EQUIP_IMPRESS = 1;

        public const byte UPDATE_BAG_IMPRESS = 2;

        public const byte UPDATE_RESOLVE = 3;

        public const byte UPDATE_CHIP = 4;

        public const byte UPDATE_BUY = 5;

        public const byte UPDATE_BUY_LIST = 6;

        public const byte UPDATE_ESSENCENUM = 7;

        /// <summary>
        /// 背包列表
        /// </summary>
        public List<PGoods> BagList;

        /// <summary>
        /// 已穿戴列表
        /// </summary>
        public List<PGoods> EquipList;
        
        /// <summary>
        /// 出战id列表
        /// </summary>
        public List<PFightSpirit> FightIdList;

        /// <summary>
        /// 当前出战印记
        /// </summary>
        public PFightSpirit CurPFightSpirit;

        /// <summary>
        /// 精粹数量
        /// </summary>
        public int EssenceNum;

        /// <summary>
        /// 碎片数量
        /// </summary>
        public int ChipNum;

        /// <summary>
        /// 当前选中职业，1 武士 2游侠 3 机甲
        /// </summary>
        public int currentPos;

        /// <summary>
        /// 印记抽取列表
        /// </summary>
        public List<PImprintFind> ImpressFindList;

        /// <summary>
        /// 印记抽取结果列表
        /// </summary>
        public ImprintDrawMsg_119_9 FindRewardList;

        /// <summary>
        /// 印记招募免费下一次刷新时间
        /// </summary>
        public float nextFreeTime;

        /// <summary>
        /// 小红点开关
        /// </summary>
        public bool isShowHHHD;
        /// <summary>
        /// The lists start empty rather than null, so the merge methods can run before any server
        /// data arrives; currentPos starts at 1.
        /// </summary>
        public ImpressMode()
        {
            BagList = new List<PGoods>();
            EquipList = new List<PGoods>();
            FightIdList = new List<PFightSpirit>();
            CurPFightSpirit = new PFightSpirit();
            currentPos = 1;
            ImpressFindList = new List<PImprintFind>();
        }

        //设置小红点
        public void GetShowHHHD()
        {
            // && binds tighter than ||, so this reads ((free slot and bag not empty) or upgradable
            // or chips above cheapest cost) and feature 316 open. For example, 3 slots, 2 slotted
            // imprints and 1 bag item light the dot. With no free slot, 5 chips against a cheapest
            // cost of 5 do not, because the test is strict.
            isShowHHHD = (getCurNum() < GetOpenNum() && BagList.Count > 0 || (isCanUp() || ChipNum > GetMinExchange())) && OpenLevelLimitManager.CheckOpenState(316, false);
        }

        //提升是否有红点
        private bool isCanUp()
        {
            bool kedengji = false;
            bool hasFind = false;
            // Stops at the first slotted imprint whose next cost exp[lvl-1] is covered by
            // EssenceNum. Imprints with lvl-1 past the end of exp have no further cost and are
            // skipped. For example, lvl 3 with 5 costs needs EssenceNum >= exp[2].
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int k = 0; k < Singleton<ImpressMode>.Instance.FightIdList[i].imprint.Count; k++)
                {
                    var sys = BaseDataMgr.instance.GetDataById<SysImprinting>(Singleton<ImpressMode>.Instance.FightIdList[i].imprint[k].goodsId);
                    if (Singleton<ImpressMode>.Instance.FightIdList[i].imprint[k].lvl - 1 >= sys.exp.Length)
                    {
                        continue;
                    }
                    if (Singleton<ImpressMode>.Instance.EssenceNum >= sys.exp[Singleton<ImpressMode>.Instance.FightIdList[i].imprint[k].lvl - 1])
                    {
                        kedengji = true;
                        hasFind = true;
                        break;
                    }
                }
                if (hasFind) break;
            }
            return kedengji;
        }

        //获取印记镶嵌上限
        private int GetOpenNum()
        {
            int slotCount = 0;
            int lv = 0;
            int ballLv = 0;
            // The table must have at least one row, since listOpen[0] is read before the loops.
            List<SysImprintingOpen> listOpen = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            lv = listOpen[0].lvl;
            // Each fight spirit gets one slot per open-table row whose lvl it has reached, summed
            // over all spirits. With row levels 1, 10 and 20, spirits at levels 15 and 5 give 2 +
            // 1 = 3 slots.
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < listOpen.Count; j++)
                {
                    ballLv = Singleton<ImpressMode>.Instance.FightIdList[i].lvl;
                    if (j > 0 && listOpen[j].lvl > ballLv && ballLv >= listOpen[j - 1].lvl)
                    {
                        lv = listOpen[j].lvl;
                    }
                    if (ballLv >= listOpen[j].lvl)
                    {
                        slotCount = slotCount + 1;
                    }
                }
            }
            return slotCount;
        }

        //获取当前已镶嵌印记数量
        private int getCurNum()
        {
            int equippedCount = 0;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                equippedCount = equippedCount + Singleton<ImpressMode>.Instance.FightIdList[i].imprint.Count;
            }

            return equippedCount;
        }

        //获取兑换物品中最便宜的价格
        private uint GetMinExchange()
        {
            // Returns 0 when the table is empty, which makes any positive ChipNum count toward the
            // red dot.
            List<SysImprintingExchange> list = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();
            uint minMaterial = 0;
            if (list != null && list.Count > 0)
            {
                minMaterial = list[0].material;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].material < minMaterial)
                    {
                        minMaterial = list[i].material;
                    }
                }
            }

            return minMaterial;
        }

        public void UpdateBagListInfo(List<PGoods> goodsInfo)
        {
            // Merges by goods id. An existing entry is replaced at the same index, or dropped when
            // the new count is 0, and unknown ids are appended only with a positive count. This
            // keeps list order stable across updates.
            foreach (var goods in goodsInfo)
            {
                int idx = BagList.FindIndex(gd => gd.id == goods.id);
                if (idx < 0)
                {
                    if (goods.count > 0)
                        BagList.Add(goods);
                }
                else
                {
                    var temp = BagList[idx];
                    BagList.RemoveAt(idx);
                    if (goods.count > 0)
                    {
                        BagList.Insert(idx, goods);
                        if (goods.count > temp.count)
                        {
                            temp.count = (ushort)(goods.count - temp.count);
                        }
                    }
                }

            }
            // Only the bag event is raised here; the red dot is not recomputed.
            DataUpdate(UPDATE_BAG_IMPRESS);
        }

        public void UpdateEquipListInfo(List<PGoods> goodsInfo)
        {
            foreach (var goods in goodsInfo)
            {
                // A matching id is removed, and put back in place when its new count is positive.
                // Ids not yet present are added when their count is positive.
                int idx = EquipList.FindIndex(gd => gd.id == goods.id);
                if (idx < 0)
                {
                    if (goods.count > 0)
                        EquipList.Add(goods);
                }
                else
                {
                    var temp = EquipList[idx];
                    EquipList.RemoveAt(idx);
                    if (goods.count > 0)
                        EquipList.Insert(idx, goods);
                }

            }
            DataUpdate(UPDATE_EQUIP_IMPRESS);
            GetShowHHHD();
        }

        public void DeletEquipList(List<uint> id)
        {
            // Ids not in the list are ignored, and only the first entry with each id is removed.
            foreach (var goods in id)
            {
                if (EquipList.Find(o => o.id == goods) != null)
                {
                    EquipList.Remove(EquipList.Find(o => o.id == goods));
                }
            }
            DataUpdate(UPDATE_EQUIP_IMPRESS);
            GetShowHHHD();
        }

        /// <summary>
        /// 熔炼
        /// </summary>
        public void DeletBagList(List<uint> id)
        {
            foreach (var goods in id)
            {
                if (BagList.Find(o => o.id == goods) != null)
                {
                    BagList.Remove(BagList.Find(o => o.id == goods));
                }
            }
            DataUpdate(UPDATE_BAG_IMPRESS);
            GetShowHHHD();
        }

        public void UpdateFightIdList(List<PFightSpirit> list)
        {
            if (FightIdList == null)
            {
                FightIdList = list;
            }
            else
            {
                // An incoming spirit replaces every entry with the same fsId and is appended at
                // the end, so updated spirits move to the back of the list. A null list is
                // replaced by the passed list itself.
                foreach (var fSpirit in list)
                {
                    FightIdList.RemoveAll(fs => fs.fsId == fSpirit.fsId);
                    FightIdList.Add(fSpirit);
                }
            }
            GetShowHHHD();
        }

        /// <summary>
        /// 精粹返回
        /// </summary>
        public void UpdateEssenceNum(int num)
        {
            EssenceNum = num;
            DataUpdate(UPDATE_RESOLVE);
        }

        /// <summary>
        /// 碎片返回
        /// </summary>
        public void UpdateChipNum(int num)
        {
            ChipNum = num;
            DataUpdate(UPDATE_CHIP);
            GetShowHHHD();
        }

        public void UpdateResolve()
        {
            // Raises the resolve event without changing any stored value.
            DataUpdate(UPDATE_RESOLVE);
        }

        public void UpdateResolve(ImprintResolveMsg_119_3 msg)
        {
            // Passes item 900029 with msg.rewardEssence to the new-items alert; EssenceNum is not
            // changed here and is set by UpdateEssenceNum.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900029u, msg.rewardEssence, 0);
            DataUpdate(UPDATE_RESOLVE);
            GetShowHHHD();
        }

        /// <summary>
        /// 升级返回
        /// </summary>
        public void UpdateUpGrade(ImprintUpgradeMsg_119_4 msg)
        {
            // Both the spirit with msg.fsId and its imprint at msg.pos must exist, because Find
            // returns null otherwise and the chained access throws.
            FightIdList.Find(o => o.fsId == msg.fsId).imprint.Find(e => e.pos == msg.pos).lvl = msg.lvl;
            DataUpdate(UPDATE_EQUIP_IMPRESS);
            GetShowHHHD();
        }

        /// <summary>
        /// 碎片兑换返回
        /// </summary>
        public void UpdateExchange(ImprintExchangeMsg_119_5 msg)
        {
            // Adds one unit of the exchanged goods to the alert and then calls addComplete;
            // ChipNum is not touched here and changes through UpdateChipNum.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.goodsId, 1u, 1);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            GetShowHHHD();
        }

        /// <summary>
        /// 活动数据
        /// </summary>
        public void UpdateImpressFindList(ImprintActivityMsg_119_8 msg)
        {
            ImpressFindList = msg.list;
            if (msg.list != null && msg.list.Count > 0)
            {
                // Stores the time left as the first entry's nextFreeTime minus the server
                // timestamp: 1060 against a timestamp of 1000 leaves 60. Later entries are not
                // used for this.
                nextFreeTime = msg.list[0].nextFreeTime - ServerTime.Instance.Timestamp;
            }
            GetShowHHHD();
            DataUpdate(UPDATE_BUY_LIST);
        }

        /// <summary>
        /// 印记数据
        /// </summary>
        public void updateImprssInfo(ImprintDrawMsg_119_9 msg)
        {
            FindRewardList = msg;
            if (msg != null)
            {
                nextFreeTime = msg.nextFreeTime - ServerTime.Instance.Timestamp;
            }
            // The drawn item is added first, then each reward, and addComplete runs only after all
            // of them; UPDATE_BUY is raised once the alert has been filled.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.itemId, msg.itemNum, 1);
            foreach (PGoodsSimple o in msg.rewardList)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(o.id, o.count, 1);
            }
            
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            DataUpdate(UPDATE_BUY);
            GetShowHHHD();
        }
    }
}
