/*
 * Keeps the client-side state of the climbing tower. This covers the last and highest reached map,
 * stage, HP, price, box state, reset count and spirit values, plus the tower task list and the
 * robot and guild member lists. Server data arrives as DungeonTowerInfoMsg_8_20 and is copied in
 * by UpdateTowerStatus. The parameterless request methods only send module 8 messages and set none
 * of these fields themselves. Tower progress is read from the tower table through BaseDataMgr by
 * following each entry's next link, and some setters call DataUpdate with an update code so
 * listeners on this singleton can refresh.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using Proto;
using PCustomDataType;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMode : BaseMode<ClimbTowerMode>
    {
        /// <summary>
        /// Update codes passed to DataUpdate; the reset-times and spirit-soul codes are fired from
        /// the ResetTimes and CurSpiritSoul setters.
        /// </summary>
        public readonly int UPDATE_RESET_TIMES = 1;
        public readonly int UPDATE_SPIRIT_SOUL = 2;
        //战斗奖励
        public static int UPDATE_SUBREWARD_INFO = 5;
        //进入下一关
        public static int UPDATE_OPEN_NEXT_SENCE = 55;
        //原地打斗
        public static int UPDATE_STILL_THIS_SENCE = 56;
        public static int GUILD_MENBER_HRLP = 70;

        public bool isInbox;
        private uint maxId;
        private uint lastMapId;
        public byte num;
        private bool _isUpdate;
        /// <summary>
        /// Cleared by UpdateTowerStatus at the end of its first call and never set back to true
        /// here.
        /// </summary>
        private bool isFirst = true;
        private uint spiritPoint;
        private uint spiritSoul;
        private int spiritPoint_Add;
        private int spiritSoul_Add;
        private uint _curSpiritSoul;
        private List<SysTask> allClimbTowerTask;
        public int SubTaskID;
        public bool isFinishThieMap;
        public bool isNewClimbTime;
        public bool isShowingReward;
        private uint spiritPointCanUse;
        private uint spiritSoulCanUse;
        private ushort curStage;
        private ushort price;
        private bool isBoxOpen;
        private ulong hp;
        public List<PRobot> RobotInfo;
        private byte resetTimes;
        private int layer;
        /// <summary>
        /// Nine localized strings, looked up once when the instance is built; nine is also the
        /// factor GetCurLayer multiplies the stage by.
        /// </summary>
        private string[] layerChar = new string[]
        {
            LanguageManager.GetWord("ClimbTowerMode_300"),
            LanguageManager.GetWord("ClimbTowerMode_400"),
            LanguageManager.GetWord("ClimbTowerMode_500"),
            LanguageManager.GetWord("ClimbTowerMode_600"),
            LanguageManager.GetWord("ClimbTowerMode_700"),
            LanguageManager.GetWord("ClimbTowerMode_800"),
            LanguageManager.GetWord("ClimbTowerMode_900"),
            LanguageManager.GetWord("ClimbTowerMode_1000"),
            LanguageManager.GetWord("ClimbTowerMode_1100")
        };
        public List<PGuildMember> MenberInfo;
        public uint MaxId
        {
            get { return maxId; }
            private set { maxId = value; }
        }
        public uint LastMapId
        {
            get { return lastMapId; }
            set { lastMapId = value; }
        }
        public bool isUpdate
        {
            get { return _isUpdate;}
            set { _isUpdate = value;}
        }
        /// <summary>
        /// Tower entry id of the map to play next. With no map cleared (LastMapId 0) it is the id
        /// of the first entry in the tower list. Otherwise it is the next link of the last map, and
        /// if that link is 0 it is the id after LastMapId, e.g. last 1005 with next 0 gives 1006.
        /// </summary>
        public uint MapId
        {
            get
            {

                if (LastMapId == 0)
                {
                    return (uint)BaseDataMgr.instance.GetTowerList()[0].id;
                }
                uint id = (uint)BaseDataMgr.instance.GetTower(LastMapId).next;
                if (id == 0) id = this.LastMapId+1;
                return id;
            }
        }
        public uint SpiritPoint
        {
            get { return spiritPoint; }
            set { spiritPoint = value; }
        }
        public uint SpiritSoul
        {
            get { return spiritSoul; }
            set { spiritSoul = value; }
        }
        public int SpiritPoint_Add
        {
            get { return spiritPoint_Add; }
            set { spiritPoint_Add = value;}
        }
        public int SpiritSoul_Add
        {
            get { return spiritSoul_Add; }
            set { spiritSoul_Add = value; }
        }
        public uint CurSpiritSoul
        {
            get { return _curSpiritSoul; }
            // Every assignment fires UPDATE_SPIRIT_SOUL, even when the value does not change.
            set {
                _curSpiritSoul = value;
                DataUpdate(UPDATE_SPIRIT_SOUL);
            }
        }
        public List<SysTask> AllClimbTowerTask
        {
            get { return allClimbTowerTask;}
            set { allClimbTowerTask = value;}
        }
        /// <summary>
        /// Stores the sub-task id and notifies listeners with UPDATE_SUBREWARD_INFO;
        /// UpdateStartSubTaskID stores it without notifying.
        /// </summary>
        public void UpdateSubTaskID(int id)
        {
            this.SubTaskID = id;
            this.DataUpdate(ClimbTowerMode.UPDATE_SUBREWARD_INFO);
        }
        public void UpdateStartSubTaskID(int id)
        {
            this.SubTaskID = id;
        }
        /// <summary>
        /// Rebuilds AllClimbTowerTask as a new list of every SysTask whose type is 9, kept in the
        /// order the data manager returns them; the old list is replaced, not cleared.
        /// </summary>
        public void GetTaskList()
        {
            List<SysTask> list = BaseDataMgr.instance.GetDataListByType<SysTask>();
            List<SysTask> climList = new List<SysTask>();
            foreach (SysTask task in list)
            {
                if (task.type == 9)
                    climList.Add(task);
            }
            this.AllClimbTowerTask = climList;
        }
        public uint SpiritPointCanUse
        {
            get { return spiritPointCanUse; }
            set { spiritPointCanUse = value; }
        }
        public uint SpiritSoulCanUse
        {
            get{ return spiritSoulCanUse;}
            set { spiritSoulCanUse = value; }
        }
        public ushort CurStage
        {
            get { return curStage; }
            set { curStage = value; }
        }
        public ushort Price
        {
            get { return price; }
            set { price = value; }
        }
        public bool IsBoxOpen
        {
            get { return isBoxOpen; }
            set { isBoxOpen = value; }
        }

        public void UpdateTowerStatus(DungeonTowerInfoMsg_8_20 msg)
        {
            //启动阶段产生的数据增量不计算CurSpiritSoul
            if (!isFirst && LastMapId != msg.mapid)
            {
                SysThroughVo vo = BaseDataMgr.instance.GetTower(msg.mapid);
                if(vo!=null)
                    this.SpiritSoul_Add = vo.soul_point;
            }
            
            LastMapId = msg.mapid;
            MaxId = msg.maxid;
            Hp = msg.hp;
            Price = msg.price;
            CurStage = msg.floor;
            IsBoxOpen = msg.isBoxOpen == 1;
            isFirst = false;
            // ResetTimes is assigned last because its setter fires UPDATE_RESET_TIMES, so
            // listeners read the fields already updated above.
            ResetTimes = msg.resetTime;
         }
        //获取当前打到第几层
        public int GetCurLayer()
        {
            // Counts layers across stages: stage 2, layer 3 gives (2-1)*9+3 = 12; with no cleared
            // map the result is 0.
            if (LastMapId != 0)
            {
                SysThroughVo vo = BaseDataMgr.instance.GetTower(LastMapId);
                return (vo.stage-1)*9+vo.layer;
            }
            else
                return 0;

        }

        public ulong Hp
        {
            get { return hp; }
            set { hp = value; }
        }

        public byte ResetTimes
        {
            get { return resetTimes; }
            set 
            { 
                resetTimes = value;
                DataUpdate(UPDATE_RESET_TIMES);
            }
        }

        public void UpdateRobot(List<PRobot> list)
        {
            // Hands the robot list to PlayerRobotMgr with SetRobotAi as its callback; RobotInfo is
            // not touched here.
            Singleton<PlayerRobotMgr>.Instance.SetRobot(list,SetRobotAi);
        }
        private void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            // A null display is ignored. Otherwise map sync is turned off, the display's AI is
            // switched on and it is put in the local player's own fight camp.
            if (enemyDisplay != null)
            {
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = com.game.vo.MeVo.instance.fightCamp;
            }
        }
        public int Layer
        {
            get { return layer; }
            set { layer = value; }
        }

        public bool IsTowerMapId(uint mapId)
        {
            // A linear scan comparing map_id, which is a different field from the entry id that
            // MapId and GetTower work with.
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach (SysThroughVo vo in towerList)
            {
                if (vo.map_id == mapId)
                    return true;
            }
            return false;
        }
        public void GetTowerInfo()
        {
            // The waiting view is opened before the 8_20 request is sent; this method does not
            // close it.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Proto.Module_8.write_8_20();
            AppNet.gameNet.send(stream);
        }
        public void ReceiveTowerReward()
        {
            MemoryStream stream = Proto.Module_8.write_8_21();
            AppNet.gameNet.send(stream);
        }
        public void ResetTower()
        {
            // isUpdate is cleared before the request goes out; Mopup does the same for its
            // request.
            isUpdate = false;
            MemoryStream stream = Proto.Module_8.write_8_22();
            AppNet.gameNet.send(stream);
        }
        public void Mopup()
        {
            isUpdate = false;
            MemoryStream stream = Proto.Module_8.write_8_27();
            AppNet.gameNet.send(stream);
        }

        public void RequestSpiritSoul()
        {
            MemoryStream stream = Proto.Module_8.write_8_23();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Starts at the next map to play (MapId itself is checked first) and follows next links.
        /// Each entry's goods string is parsed into rows of ints, and the first entry with a row
        /// whose first value is 120000 is returned. If the chain ends because GetTower yields null,
        /// that null is returned.
        /// </summary>
        public SysThroughVo GetNextHaveJJD()
        {
            SysThroughVo vo = BaseDataMgr.instance.GetTower(MapId);
            while (vo != null)
            {
                //not top and need jiu jian dao
                int[][] goods = StringUtils.GetArrayStringToInt2(vo.goods);
                foreach (int[] item in goods)
                {
                    if (item[0] == 120000)//this is the jiu jian dao
                        return vo;
                }
                vo = BaseDataMgr.instance.GetTower((uint)vo.next);
            }
            //top
            return vo;
        }
        /// <summary>
        /// Returns an empty string for null, otherwise the entry's name unchanged.
        /// </summary>
        public string GetFullName(SysThroughVo vo)
        {
            if (vo == null)
            {
                return string.Empty;
            }
            string name = vo.name;

            return name;
        }


    }
}
