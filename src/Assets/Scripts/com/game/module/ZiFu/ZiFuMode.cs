/*
 * Holds the client-side state of the ZiFu feature and turns server messages into that state. After
 * each change it calls DataUpdate with a code, so listeners know which part changed. Incoming
 * messages replace or patch zifuInfo, the attack target list, the paged attack and defense logs,
 * and the saved attack and defense teams with their summed fight points. A one-second vp_Timer
 * counts refineLeftTime down and sets state 2 when it reaches zero; ShowTips reports that state.
 * When a team save is answered while StartAfterSave or FightAfterSave is set, it closes the team
 * setup view and sends the pending start or attack request.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using Proto;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Other classes in this document reach the single instance through
    /// Singleton&lt;ZiFuMode&gt;.Instance.
    /// </summary>
    class ZiFuMode : BaseMode<ZiFuMode>
    {
        /// <summary>
        /// True only when zifuInfo exists and its state is 2, which is also the state runLeftTime
        /// sets when the countdown ends.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (this.zifuInfo != null && this.zifuInfo.state == 2)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Counts of unlock config rows of type 1 and type 2, filled by InitConfig.
        /// </summary>
        public byte ZiFuCommonHoleCount;
        public byte ZiFuDiamHoleCount;

        /// <summary>
        /// Codes passed to DataUpdate: 1 whenever zifuInfo changes, 2 on each countdown update, 3
        /// for the attack target list, 4 for the defense log and 5 for the attack log. Code 8
        /// follows any change to the team lists.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;//自符信息更新
        public readonly int UPDATE_CODE_2 = 2;//自符剩余时间
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_NEW_TEAM_INFO = 6;
        public readonly int UPDATE_ITEM_ON_SELECT = 7;
        public readonly byte UPDATE_MY_TEAM_LIST = 8;
        public readonly int UPDATE_FIGHT_INFO = 9;//战斗推送战报安全服务器验证回复   
        public readonly int UPDATE_CHANGE_TEAM_INFO = 10;    //切换阵容信息回复
        public bool isSendLiBao;

        public byte NowOpenType;

        /// <summary>
        /// ZiFuRightTeamSetInfoItem.OnSet writes this slot index from the clicked object's name.
        /// IsTeamSetNewSet and IsTeamSetChange record whether that slot was empty or held the trump
        /// in NowChoiceTrumpID.
        /// </summary>
        public int ZiFuTeamSetIndex;
        public bool IsTeamSetNewSet = false;
        public bool IsTeamSetChange = false;
        public uint NowChoiceTrumpID = 0;
        /// <summary>
        /// While one of these flags is set, the next UpdateTeamInfo reply attacks NowSelectEnemyId
        /// (FightAfterSave) or sends the start request with the defense team (StartAfterSave).
        /// </summary>
        public bool FightAfterSave = false;
        public bool StartAfterSave = false;
        /// <summary>
        /// ZiFuRoleItemView sets this when its fight button is clicked; zero means no enemy is
        /// chosen.
        /// </summary>
        public ulong NowSelectEnemyId = 0;

        /// <summary>
        /// These start as empty messages, so the handlers that patch single fields have an object
        /// to write into before a full message arrives.
        /// </summary>
        public ZifuInfoMsg_123_1 zifuInfo = new ZifuInfoMsg_123_1();
        public ZifuAttackListMsg_123_8 zifuAttackInfo = new ZifuAttackListMsg_123_8();
        public ZifuLogInfoMsg_123_12 zifuDefenseLog = new ZifuLogInfoMsg_123_12();
        public ZifuLogInfoMsg_123_12 zifuAttackLog = new ZifuLogInfoMsg_123_12();
        public List<PGoodsSimple> ziFuAttackAwards = new List<PGoodsSimple>();
        public uint refineLeftTime;
        public PlayerVo enemyPlayerVo;
        public int buyAtkNumMax;
        public bool showDefenseTips = false;

        /// <summary>
        /// AttackList and DefenseList hold the trump ids the server last reported for each team.
        /// AttackPoint and DefensePoint are recomputed from those ids on every team message.
        /// </summary>
        public List<uint> AttackList = new List<uint>();
        public List<uint> PrefabAttackList = new List<uint>();
        public List<uint> DefenseList = new List<uint>();
        public List<uint> PrefabDefenseList = new List<uint>();
        public ulong AttackPoint = 0;
        public ulong DefensePoint = 0;
        public Proto.ZifuLogInfoMsg_123_12 AtaackMsg = null;
        public Proto.ZifuLogInfoMsg_123_12 DefenseMsg = null;
        public Proto.ZifuAttackMsg_123_10 EnemyTeamInfo;

        /// <summary>
        /// 配置初始化
        /// </summary>
        public void InitConfig()
        {
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysZifuUnlockVo>();

            // The counters are reset first, so calling InitConfig again does not double them; rows
            // of any other type are not counted.
            this.ZiFuCommonHoleCount = 0;
            this.ZiFuDiamHoleCount = 0;
            foreach (object temp in dic.Values)
            {
                SysZifuUnlockVo vo = temp as SysZifuUnlockVo;
                if (vo.type == 1)
                {
                    this.ZiFuCommonHoleCount++;
                }
                else if (vo.type == 2)
                {
                    this.ZiFuDiamHoleCount++;
                }
            }
        }

        /// <summary>
        /// 自符信息（格式化自符格子数据）
        /// </summary>
        /// <param name="data"></param>
        public void updateZiFuInfo(ZifuInfoMsg_123_1 data)
        {
            // Replaces the whole info object; the other handlers then patch it one field at a
            // time.
            this.zifuInfo = data;
            DataUpdate(this.UPDATE_CODE_1);
        }
        /// <summary>
        /// 自符抢夺状态变化
        /// </summary>
        /// <param name="data"></param>
        public void updateZiFuInfo(ZifuStateMsg_123_2 data)
        {
            zifuInfo.state = data.state;
            // Restarts the countdown from remainTime; updateLeftTime raises code 2 itself, before
            // code 1 is raised here.
            updateLeftTime(data.remainTime);
            DataUpdate(this.UPDATE_CODE_1);
        }
        /// <summary>
        /// 刷新击杀奖励结果
        /// </summary>
        /// <param name="message"></param>
        public void startRefineBack(ZifuRefineMsg_123_3 message)
        {
            this.zifuInfo.state = message.state;
            this.zifuInfo.refineNum = message.refineNum;
            this.zifuInfo.refreshCost = message.refreshCost;
            updateLeftTime(message.remainTime);
            DataUpdate(this.UPDATE_CODE_1);
        }
        /// <summary>
        /// 完成精炼的返回
        /// </summary>
        /// <param name="message"></param>
        public void finishRefineBack(ZifuFinishRefineMsg_123_4 message)
        {
            this.zifuInfo.state = message.state;
            DataUpdate(this.UPDATE_CODE_1);
        }

        /// <summary>
        /// 增加自符孔
        /// </summary>
        /// <param name="posList"></param>
        public void addZifuHole(List<PZifuPos> posList)
        {
            // Holes are appended, not merged, so a position sent twice appears twice.
            this.zifuInfo.posList.AddRange(posList);
            DataUpdate(this.UPDATE_CODE_1);
        }
        /// <summary>
        /// 刷新完成
        /// </summary>
        /// <param name="data"></param>
        public void refreshFinish(ZifuRefreshPosMsg_123_6 data)
        {
            // Unlike addZifuHole, a refresh replaces the whole position list.
            this.zifuInfo.posList = data.posList;
            this.zifuInfo.refreshCost = data.refreshCost;
            DataUpdate(this.UPDATE_CODE_1);
        }

        /// <summary>
        /// 更改攻击队伍与防守队伍的信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateTeamInfo(Proto.TrumpChangeArrayMsg_38_24 msg)
        {
            // Type 1 is the attack team; every other type is handled as the defense team.
            if (msg.type == 1)
            {
                AttackPoint = 0;
                // The Prefab list is a copy of the saved team for the team setup view to edit; the
                // saved list changes only when a save is answered.
                AttackList = msg.list;
                PrefabAttackList = new List<uint>(msg.list);
                for (int i = 0; i < AttackList.Count; i++)
                {
                    // Each id is looked up in TrumpMode and its fightPoint is added; for example,
                    // trumps with 1200 and 800 give an AttackPoint of 2000.
                    AttackPoint += Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(AttackList[i]).pTrump.fightPoint;
                }

            }
            else
            {
                DefenseList = msg.list;
                PrefabDefenseList = new List<uint>(msg.list);
                DefensePoint = 0;
                for (int i = 0; i < DefenseList.Count; i++)
                {
                    DefensePoint += Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(DefenseList[i]).pTrump.fightPoint;
                }

            }
            // The pending action runs after the new lists are stored, so it sends the saved team.
            // Clearing the flag stops a later team reply from repeating it.
            if (StartAfterSave) //存储成功
            {
                if (Singleton<ZiFuTeamSetView>.Instance.IsOpened)
                {
                    Singleton<ZiFuTeamSetView>.Instance.CloseView();
                }
                Singleton<ZiFuControl>.Instance.SendStartRefine(Singleton<ZiFuMode>.Instance.DefenseList);
                StartAfterSave = false;
            }
            if (FightAfterSave)
            {
                if (Singleton<ZiFuTeamSetView>.Instance.IsOpened)
                {
                    Singleton<ZiFuTeamSetView>.Instance.CloseView();
                }
                // With no enemy selected, the method returns here: FightAfterSave stays set and
                // code 8 is not raised.
                if (Singleton<ZiFuMode>.Instance.NowSelectEnemyId == 0) { return; }
                Singleton<ZiFuControl>.Instance.RequestAttack(Singleton<ZiFuMode>.Instance.NowSelectEnemyId, Singleton<ZiFuMode>.Instance.AttackList);
                FightAfterSave = false;
            }
            DataUpdate(UPDATE_MY_TEAM_LIST);
        }

        /// <summary>
        /// 获取队伍
        /// </summary>
        /// <param name="msg"></param>
        public void GetTeamInfo(Proto.TrumpTrumpArrayInfoMsg_38_23 msg)
        {
            // Same loading as UpdateTeamInfo but with no pending start or attack step.
            if (msg.type == 1)
            {
                AttackList = msg.list;
                PrefabAttackList = new List<uint>(msg.list);
                AttackPoint = 0;
                for (int i = 0; i < AttackList.Count; i++)
                {
                    AttackPoint += Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(AttackList[i]).pTrump.fightPoint;
                }

            }
            else
            {
                DefenseList = msg.list;
                PrefabDefenseList = new List<uint>(msg.list);
                DefensePoint = 0;
                for (int i = 0; i < DefenseList.Count; i++)
                {
                    DefensePoint += Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(DefenseList[i]).pTrump.fightPoint;
                }
            }

            DataUpdate(UPDATE_MY_TEAM_LIST);
        }
        /// <summary>
        /// 更新剩余时间
        /// </summary>
        /// <param name="time"></param>
        public void updateLeftTime(uint time)
        {
            this.refineLeftTime = time;
            // A zero time is only stored. An earlier timer still fires, but runLeftTime does
            // nothing while the time is zero.
            if (this.refineLeftTime > 0)
            {
                // Cancelling first keeps only one countdown running when a new remaining time
                // arrives.
                vp_Timer.CancelAll("runLeftTime");
                // Starts after one second and repeats refineLeftTime times at one-second
                // intervals, each call removing one second; for example, 5 gives five calls that
                // end at zero.
                vp_Timer.In(1,  runLeftTime,(int)this.refineLeftTime, 1);
            }
            DataUpdate(this.UPDATE_CODE_2);
        }

        public bool ShowFinishHHHD()
        {
            // Same test as ShowTips.
            if (this.zifuInfo != null && this.zifuInfo.state == 2)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 运行自符剩余时间
        /// </summary>
        private void runLeftTime()
        {
            if (this.refineLeftTime > 0)
            {
                this.refineLeftTime--;
                DataUpdate(this.UPDATE_CODE_2);
                // At zero the timer is stopped and state 2 is set locally, without waiting for the
                // server, before code 1 is raised.
                if (this.refineLeftTime <= 0)
                {
                    vp_Timer.CancelAll("runLeftTime");
                    this.zifuInfo.state = 2;
                    DataUpdate(this.UPDATE_CODE_1);
                }
            }
        }

        /// <summary>
        /// 获取攻击列表的信息包括（格式化自符格子数据）
        /// </summary>
        /// <param name="message"></param>
        internal void updateAttackListInfo(ZifuAttackListMsg_123_8 message)
        {
            this.zifuAttackInfo = message;
            DataUpdate(this.UPDATE_CODE_3);
        }
        /// <summary>
        /// 刷新攻击列表的目标信息（格式化自符格子数据）
        /// </summary>
        /// <param name="message"></param>
        internal void updateAttackList(ZifuRefreshAttackListMsg_123_9 message)
        {
            this.zifuAttackInfo.list = message.list;
            DataUpdate(this.UPDATE_CODE_3);
        }
        /// <summary>
        /// 更新战报回复(分为防守战报和攻击战报)
        /// </summary>
        /// <param name="message">信息</param>
        public void updateZifuLog(ZifuLogInfoMsg_123_12 message)
        {
            // Type 2 is the attack log and any other type is the defense log. Page 1 replaces the
            // stored log, and only the next page (stored page + 1) is appended; a repeated or
            // skipped page is dropped but still raises the update code. For example, with page 2
            // stored, page 3 is appended and page 2 again is ignored.
            if (message.type == 2)
            {
                if (message.page == 1)
                {
                    this.zifuAttackLog = message;
                }
                else if (message.page == this.zifuAttackLog.page + 1)
                {
                    this.zifuAttackLog.info.AddRange(message.info);
                    this.zifuAttackLog.page = message.page;
                    this.zifuAttackLog.pageSum = message.pageSum;
                }
                DataUpdate(this.UPDATE_CODE_5);
            }
            else
            {
                if (message.page == 1)
                {
                    this.zifuDefenseLog = message;
                }
                else if (message.page == this.zifuDefenseLog.page + 1)
                {
                    this.zifuDefenseLog.info.AddRange(message.info);
                    this.zifuDefenseLog.page = message.page;
                    this.zifuDefenseLog.pageSum = message.pageSum;
                }
                DataUpdate(this.UPDATE_CODE_4);
            }
        }

        /// <summary>
        /// 刷新攻击奖励，主要在与刷新目标，更换中产出
        /// </summary>
        /// <param name="list"></param>
        internal void updateAttackAwards(List<PGoodsSimple> list)
        {
            // Only stores the list; no update code is raised for this change.
            this.ziFuAttackAwards = list;
        }

        /// <summary>
        /// 作用:从后台返回阵容信息
        /// </summary>
        /// <param name="TrumpInfo"></param>
        public void SetTrumpTeamInfo(Proto.ZifuAttackMsg_123_10 TrumpInfo)
        {
            // Keeps the raw message and builds the enemy PlayerVo from it through
            // ZiFuFightHelpClass.
            this.EnemyTeamInfo = TrumpInfo;
            this.enemyPlayerVo = ZiFuFightHelpClass.Instance.createEnemyVo(TrumpInfo);
        }

        public void createEnemyVo(Proto.ZifuAttackMsg_123_10 msg)
        {
            // Rebuilds only enemyPlayerVo and leaves EnemyTeamInfo as it was.
            this.enemyPlayerVo = ZiFuFightHelpClass.Instance.createEnemyVo(msg);
        }

    }
}
