/*
 * Holds client state for a trial feature: energy, per-map trial entries, wave progress and a
 * pending reward message. Changes raise DataUpdate codes so listeners can refresh.
 * RequestRefineInfo and GetReward send requests to the server, and the replies come back through
 * UpdateRefineInfo, UpdateWaveInfo and UpdateReward. FiveRefineRewardView reads RewardMsg and
 * resultList, prices the double claim with GetDoubleSweepPirce2, claims through GetReward and
 * clears RewardMsg when it closes.
 */
namespace Com.Game.Module.FiveRefine
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Waiting;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class FiveRefineMode : BaseMode<FiveRefineMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell changes apart; UPDATE_ENERGY is raised
        /// by both the CurEnergy setter and UpdateWaveInfo.
        /// </summary>
        public readonly int UPDATE_ENERGY = 1;
        public readonly int UPDATE_REFINE_INFO = 2;
        public readonly int UPDATE_ADDINFO = 3;
        public ushort curWave = 1;
        public ushort maxWave = 3;
        public bool isFiveRedinr;
        public readonly int UPDATE_REWARD_BY_MAP = 5;
        /// <summary>
        /// Reward type bytes for GetReward; the reward view sends 0 for the free claim and 1 for
        /// the double claim.
        /// </summary>
        public const byte REWARD_FREE = 0;
        public const byte REWARD_DOUBLE = 1;
        public const byte MaxEnergy = 100;
        public const int MAX_GRADE = 3;
        private int _curEnergy;
        public List<PGoodsSimple> resultList = new List<PGoodsSimple>();
        /// <summary>
        /// Five map ids that IsStrenStoneMap matches against; the monster id and scale arrays below
        /// also hold five entries each.
        /// </summary>
        public uint[] RefineMapIds = new uint[] { 
            93001, 93002, 93003, 93004, 93005
         };
        public uint[] RefineMonsterIds = new uint[] { 
            930000, 930100, 930200, 930300, 930400
         };
        public float[] RefineMonsterScales = new float[] { 
            105f, 120f, 100f, 120f, 120f
         };
        public DungeonTrialRewardMsg_8_42 RewardMsg;
        public bool isShowFiveRefineHhhd;

        /// <summary>
        /// The setter raises UPDATE_ENERGY on every assignment, even when the value is unchanged.
        /// </summary>
        public int CurEnergy
        {
            get
            {
                return this._curEnergy;
            }
            set
            {
                this._curEnergy = value;
                base.DataUpdate(this.UPDATE_ENERGY);
            }
        }

        /// <summary>
        /// Stores the caller's list reference; the reward view's double claim displays this list.
        /// </summary>
        public void SetRewardList(List<PGoodsSimple> list)
        {
            this.resultList = list;
        }

        public List<PTrialInfo> refineList { get; private set; }

        /// <summary>
        /// Linear scan that returns the first entry with the given map id, or null when the list
        /// was never set or nothing matches.
        /// </summary>
        public PTrialInfo GetRefineInfo(uint mapId)
        {
            if (this.refineList == null)
            {
                return null;
            }
            for (int i = 0; i < this.refineList.Count; i++)
            {
                if (this.refineList[i].mapid == mapId)
                {
                    return this.refineList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Computes the value for isShowFiveRefineHhhd and needs energy above 50. An entry counts
        /// only if the player level is at or above its map's lvl and its wave is not waveSum+1.
        /// Entries 1 and 2 also need entry 0 graded above zero. Entry 3 needs entries 1 and 2
        /// graded, and later entries need the previous one graded. The first entry that passes
        /// returns true. Example: energy 60, entry 0 with map lvl 20, player level 30 and wave 2 of
        /// 3 returns true at i = 0.
        /// </summary>
        public bool ReturnHHHDState()
        {
            if (this.refineList.Count > 0)
            {
                if (this.CurEnergy <= 50)
                {
                    return false;
                }
                for (int i = 0; i < this.refineList.Count; i++)
                {
                    SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(this.refineList[i].mapid);
                    if (i == 0)
                    {
                        if ((MeVo.instance.Level >= dataById.lvl) && (this.refineList[i].wave != (this.refineList[i].waveSum + 1)))
                        {
                            return true;
                        }
                    }
                    else if ((i == 1) || (i == 2))
                    {
                        if (((this.refineList[0].grade > 0) && (MeVo.instance.Level >= dataById.lvl)) && (this.refineList[i].wave != (this.refineList[i].waveSum + 1)))
                        {
                            return true;
                        }
                    }
                    else if (i == 3)
                    {
                        if (((MeVo.instance.Level >= dataById.lvl) && (this.refineList[1].grade > 0)) && ((this.refineList[2].grade > 0) && (this.refineList[i].wave != (this.refineList[i].waveSum + 1))))
                        {
                            return true;
                        }
                    }
                    else if (((MeVo.instance.Level >= dataById.lvl) && (this.refineList[i - 1].grade > 0)) && (this.refineList[i].wave != (this.refineList[i].waveSum + 1)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void UpdateReward(DungeonTrialRewardMsg_8_42 msg)
        {
            this.RewardMsg = msg;
        }

        /// <summary>
        /// Opens the reward view for a stored message; the view sets RewardMsg back to null when it
        /// closes, so a later call does nothing until UpdateReward stores another.
        /// </summary>
        public void CheckRewardMsg()
        {
            if (this.RewardMsg == null)
            {
                return;
            }
            Singleton<FiveRefineRewardView>.Instance.OpenView(this.RewardMsg);
        }

        /// <summary>
        /// The flag is recomputed before DataUpdate, so listeners read a value that matches the new
        /// list.
        /// </summary>
        public void UpdateRefineInfo(List<PTrialInfo> infoList)
        {
            this.refineList = infoList;
            this.isShowFiveRefineHhhd = this.ReturnHHHDState();
            base.DataUpdate(this.UPDATE_REFINE_INFO);
        }

        /// <summary>
        /// A match sets isFiveRedinr and returns true; when no id matches, the last iteration
        /// leaves the flag false.
        /// </summary>
        public bool IsStrenStoneMap(uint mapId)
        {
            for (int i = 0; i < this.RefineMapIds.Length; i++)
            {
                if (this.RefineMapIds[i] == mapId)
                {
                    return (this.isFiveRedinr = true);
                }
                this.isFiveRedinr = false;
            }
            return false;
        }

        public void RequestRefineInfo()
        {
            MemoryStream stream = Module_8.write_8_41();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void GetReward(byte type)
        {
            MemoryStream stream = Module_8.write_8_43(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Skips goods with id 900003. For each other item it adds the diam entry chosen by
        /// RefineNum times the count, then divides the total by ten and rounds halves away from
        /// zero. Example: a total of 25 gives 2.5, which rounds to 3.
        /// </summary>
        public int GetDoubleSweepPirce2(List<PGoodsSimple> list)
        {
            uint totalDiam = 0;
            SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1267);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id != 900003)
                {
                    totalDiam += dataById.diam[this.RefineNum(list[i].id)] * list[i].count;
                }
            }
            return Convert.ToInt32(Math.Round((double) ((totalDiam) / 10f), MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Maps five goods ids to price indices 0 to 4; any other id falls back to index 0.
        /// </summary>
        private int RefineNum(uint id)
        {
            if (id == 0x186a1)
            {
                return 0;
            }
            if (id == 0x186a2)
            {
                return 1;
            }
            if (id == 0x186a3)
            {
                return 2;
            }
            if (id == 0x186a4)
            {
                return 3;
            }
            if (id == 0x186a5)
            {
                return 4;
            }
            return 0;
        }

        /// <summary>
        /// Divides the total by ten before scaling by diam[0]. Example: 35 with diam[0] = 3 gives
        /// 3.5 * 3 = 10.5, which rounds to 11.
        /// </summary>
        public int GetDoubleSweepPirce(uint totalDiam)
        {
            SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1267);
            return Convert.ToInt32(Math.Round((double) ((totalDiam / 10f) * dataById.diam[0]), MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// A wave of zero is stored as 1, and the change is announced with the UPDATE_ENERGY code.
        /// </summary>
        public void UpdateWaveInfo(ushort wave, ushort waveSum)
        {
            this.curWave = wave;
            this.maxWave = waveSum;
            if (this.curWave <= 0)
            {
                this.curWave = 1;
            }
            base.DataUpdate(this.UPDATE_ENERGY);
        }
    }
}
