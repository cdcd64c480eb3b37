/*
 * Holds the player's medicine list, received from the server, and the total fight value. It also
 * holds two indicator flags, which the ShowTips property ORs together. MedicineControl feeds full
 * lists to UpdateMedicineList and changed entries to UpgradeMedicine. Both recompute the flags and
 * notify listeners through DataUpdate with UPDATE_* codes, and upgrades are batched through a 0.1
 * s timer. The rest reads the growth and purify tables: per-level attribute values and experience
 * needs, and CheckUpgradeMedicine simulates feeding all bag items of one type.
 */
using System;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using UnityEngine;
using XLua;

namespace com.game.module.Alchemy.Medicine
{
    [Hotfix]
    class MedicineMode : BaseMode<MedicineMode>
    {
        // 更新炼丹列表
        public readonly int UPDATE_MEDICINE_LIST = 1;//炼丹列表信息
        // 更新炼丹
        public readonly int UPDATE_MEDICINE = 2;//更新炼丹信息
        /// <summary>
        /// MedicineControl sends this code both with the purification experience gained and without
        /// a parameter.
        /// </summary>
        public readonly int UPDATE_MEDICINE_PUR = 5;//更新炼丹提纯信息
        /// <summary>
        /// The two element positions read by GetMedicineValueByIndex: position 0 holds an attribute
        /// id and position 1 its value.
        /// </summary>
        public const byte MEDICINE_INDEX_ATTRID = 0;
        public const byte MEDICINE_INDEX_ATTRVALUE = 1;
        public bool isOpenPur = false;
        /// <summary>
        /// 炼丹战力
        /// </summary>
        public uint totalFightValue { get; private set; }

        public List<PMedicine> medicineInfos;
        /// <summary>
        /// The entry most recently replaced by UpgradeMedicine.
        /// </summary>
        public PMedicine oldMedicine;
        public bool _ShowTips = false;
        public bool isShowHHHDPur;
        public override bool ShowTips
        {
            get
            {
                return _ShowTips || isShowHHHDPur;
            }

        }
        /// <summary>
        /// The growth row is keyed by level, and type 1–5 picks which string column is parsed into
        /// integers. A missing row returns -1. An index beyond the parsed array returns 0, e.g.
        /// parsed [3,120] gives 3 for index 0, 120 for index 1 and 0 for index 2.
        /// </summary>
        public int GetMedicineValueByIndex(uint level, byte type, int index = 1)
        {
            SysMedicineGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (vo == null)
                return -1;
            var statText = string.Empty;
            switch (type)
            {
                case 1:statText = vo.hurt;break;
                case 2:statText = vo.att_max;break;
                case 3:statText = vo.hp;break;
                case 4:statText = vo.def_p;break;
                case 5:statText = vo.def_m;break;
                default:break;
            }

            var result = 0;
            var arr = StringUtils.GetArrayStringToInt(statText);
            if (arr.Length > index)
            {
                result = arr[index];
            }
           
            return result;
        }
        /// <summary>
        /// 检查提纯红点
        /// </summary>
        public void CheckPurHHHD()
        {
            // 药品无数据不显示红点
            if (medicineInfos == null)
            {
                isShowHHHDPur = false;
                return;
            }
            // The last table entry's id is treated as the highest purification level.
            var allPur = BaseDataMgr.instance.GetDataListByType<SysMedicinePurifyVo>();
            //遍历药品
            for (int i = 0; i < medicineInfos.Count; i++)
            {
                //下级提纯数据

                var temp = allPur.Find(o => o.id == medicineInfos[i].purifyLvl + 1);
                if (temp == null)
                    continue;
                //不为最高级 且玩家等级可提纯
                if (medicineInfos[i].purifyLvl < allPur[allPur.Count - 1].id)
                {
                    //扣除次数
                    var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(temp.goods);
                    //银币
                    if (count >= 1 && MeVo.instance.gold >= temp.gold)
                    {
                        isShowHHHDPur = true;
                        break;
                    }

                }
                // This line is reached whenever a medicine is not affordable, so the flag stays
                // true only if a medicine that can be afforded breaks the loop.
                isShowHHHDPur = false;
            }
        }
        /// <summary>
        /// Returns -1 when the level has no growth row, which CheckUpgradeMedicine and the list
        /// rows treat as "no next level".
        /// </summary>
        public int GetMedicineExp(uint level)
        {
            SysMedicineGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
            if (vo == null)
                return -1;
            return vo.exp;
        }

        public void UpdateMedicineList(MedicineInfoMsg_39_1 msg)
        {
            this.totalFightValue = msg.fightPoint;
            // The message's list object is kept as the model's list and sorted ascending by type.
            medicineInfos = msg.list;
            medicineInfos.Sort(delegate (PMedicine right, PMedicine left)
            {
                return right.type.CompareTo(left.type);
            });
            checkMedicineTips();
            CheckPurHHHD();
            this.DataUpdate(UPDATE_MEDICINE_LIST);
        }

        /// <summary>
        /// 计算每个炼丹是否带有提示性
        /// 遍历玩家所有的医药  判断背包中是否有可升级的物品
        /// 避免进入药品模块矫正数据
        /// </summary>
        public void checkMedicineTips()
        {
            if (medicineInfos == null)
            {
                return;
            }
            // The flag is cleared, then set at the first medicine that has usable bag items and is
            // below the player's level.
            _ShowTips = false;
            foreach (PMedicine pMedicine in medicineInfos)
            {
                if (_ShowTips)
                {
                    return;
                }

                List<PGoods> tempList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, pMedicine.type);
                List<MedicineItemInfo> newItems = Singleton<MedicineView>.Instance.GetMedicineItems(tempList);
                if (newItems.Count > 0 && pMedicine.lvl < MeVo.instance.Level)
                {
                    _ShowTips = true;
                    return;
                }
            }
        }

        /// <summary>
        /// medicineInfos must already be loaded. Incoming entries replace stored ones of the same
        /// type, and types that are not yet stored are ignored.
        /// </summary>
        public void UpgradeMedicine(uint fightPoint, List<PMedicine> medicines)
        {
            this.totalFightValue = fightPoint;
           foreach (var medicine in medicines)
            {
                for(int i = 0; i < medicineInfos.Count; i++)
                {
                    if(medicine.type == medicineInfos[i].type)
                    {
                        oldMedicine = medicineInfos[i];
                        medicineInfos[i] = medicine;
                    }
                }
            }
            // Pending DelayUpdateView timers are cancelled before a new one is set 0.1 s out, so
            // replies that arrive close together trigger a single recheck and UPDATE_MEDICINE
            // notice.
            vp_Timer.CancelAll("DelayUpdateView");
            vp_Timer.In(0.1f, DelayUpdateView);
        }

        private void DelayUpdateView()
        {
            checkMedicineTips();
            CheckPurHHHD();
            this.DataUpdate(UPDATE_MEDICINE);
        }
        /// <summary>
        /// Linear search by type; returns null when no entry has that type.
        /// </summary>
        public PMedicine GetMedicineByType(byte type)
        {
            foreach (var item in medicineInfos)
            {
                if (item.type == type)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 检查道具是否有足够经验升级
        /// </summary>
        /// <param name="pMedicine"></param>
        /// <param name="type"></param>
        /// <param name="exp"></param>
        /// <param name="addLevel"></param>
        /// <param name="addAttr"></param>
        /// <param name="showTips"></param>
        /// <returns></returns>
        public bool CheckUpgradeMedicine(PMedicine pMedicine, byte type,out int exp, out int addLevel, out int addAttr, bool showTips = true)
        {
            // Performs no upgrade: it predicts the outcome of feeding all bag stacks of this type.
            // It returns false, with an optional message, when the medicine is already at the
            // player's level or no items exist. Example: level 2, 30 experience, 100 needed at
            // level 2 and 150 at level 3, one stack of 5 items worth 20 each. The stack adds 100;
            // 70 completes level 2, leaving 30 at level 3. The result is exp 100, addLevel 1 and
            // addAttr equal to level 3's value.
            var result = addAttr = addLevel = exp = 0;
            var limitLevel = (byte)MeVo.instance.Level;
            if (pMedicine.lvl >= MeVo.instance.Level)
            {
                if (showTips)
                {
                    MessageManager.Show(LanguageManager.GetWord("MedicineMode_100"));
                }
                return false;
            }
            var items = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, type);
            if (items.Count == 0)
            {
                if (showTips)
                {
                    MessageManager.Show(LanguageManager.GetWord("MedicineMode_200"));
                }
                return false;
            }
            //添加经验
            var curLevel = pMedicine.lvl;
            var curExp = (int)pMedicine.exp;
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var vo = BaseDataMgr.instance.getGoodsVo(item.goodsId);
                // Each item's experience comes from its goods entry's other field, multiplied by
                // the stack count.
                var totalAddExp = item.count * Convert.ToInt32( vo.other);
                var nextLevelExp = GetMedicineExp(curLevel);
                while (curExp + totalAddExp >= nextLevelExp)
                {
                    if (curLevel >= limitLevel || nextLevelExp == -1)
                    {
                        break;
                    }
                    addLevel += 1;
                    curLevel += 1;
                    totalAddExp -= (nextLevelExp - curExp);
                    exp += (nextLevelExp-curExp);
                    curExp = 0;
                    nextLevelExp = GetMedicineExp(curLevel);
                }
                // Once the cap or the last table level is reached, the rest of this stack and any
                // later stacks are not counted.
                if (curLevel >= limitLevel || nextLevelExp == -1)
                {
                    break;
                }
                curExp += totalAddExp;
                exp += totalAddExp;
            }
            // addLevel is recomputed from the final level, so the in-loop increments do not affect
            // the returned value.
            addLevel = curLevel - pMedicine.lvl;
            // addAttr is the total value at the reached level, not the rise from the current
            // level.
            addAttr = GetMedicineValueByIndex(curLevel, type, 1);
            return true;
        }

    }
}
