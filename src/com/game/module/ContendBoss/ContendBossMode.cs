/*
 * Holds the client state of the contended-boss activity. This covers the boss list sorted for
 * display, the remaining draw and kill counts, and a set of map ids that drives the red point. It
 * also holds the activity end time, plus the robot teammates and damage records used inside the
 * boss map. Views subscribe to dataUpdated and are told of changes through DataUpdate with the
 * UPDATE_* codes. UpdateRobot clears the robot, damage and display collections before it rebuilds
 * the teammates, and SetDamageVo fills the damage list as displays are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.game.module.DamageInfo;
using com.game.module.fight.arpg;
using com.game.module.Experience;
using com.game.module.RoleReborn;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.vo;
using com.game;
using com.game.Public.Rules;
using UnityEngine;

namespace com.game.module.ContendBoss
{
    class ContendBossMode : BaseMode<ContendBossMode>
    {
        /// <summary>
        /// These codes go to DataUpdate and DataUpdateWithParam. UPDATE_BOSSINFO has the same
        /// value, 4, as the initial ContendTask.
        /// </summary>
        public const byte UPDATE_START = 1;

        public const byte UPDATE_TASK = 2;

        public const byte UPDATE_MESSAGE = 3;

        public const byte UPDATE_BOSSINFO = 4;

        public const byte SHOW_MEDCINE_GUIDE = 20;

        public const byte AFTER_BOSS_DEAD = 21;

        /// <summary>
        /// The update code of the contended boss state (first time, draws and kills left).
        /// </summary>
        public static class DataUpdateType
        {
            public const int STATE_UPDATE = 5;
        }

        public byte drawRemainTimes;

        public byte killRemainTimes;

        public bool isBossDead = false;

        public int ContendBossEndTime = 0;

        public bool isFirstTime;

        List<uint> MapID = new List<uint>();

        public byte ContendTask = 4;

        private List<PCustomDataType.PBossContend> _BossInfo = new List<PCustomDataType.PBossContend>();

        private List<PCustomDataType.PMemberDamage> list = new List<PCustomDataType.PMemberDamage>();

        public List<PCustomDataType.PBossContend> BossInfo
        {
            get { return _BossInfo; }
            set
            {
                _BossInfo = value;
                // The assigned list itself is stored and sorted in place. If exactly one entry of
                // a pair has refreshTime 0, that entry comes first; refresh times 0 and 300 put
                // the 0 entry ahead. Otherwise entries are ordered by the first VIP requirement of
                // their boss resource, lowest first, looked up for the player's current reborn
                // stage.
                _BossInfo.Sort(delegate(PCustomDataType.PBossContend o1, PCustomDataType.PBossContend o2)
                {
                    if ((o1.refreshTime == 0 || o2.refreshTime == 0) && (o1.refreshTime != o2.refreshTime))
                    {
                        return (o1.refreshTime == 0) ? -1 : 1;
                    }
                    else
                    {
                        SysBossresource sys = BaseDataMgr.instance.GetBossContendInfo(o1.mapId, Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level));
                        SysBossresource sys2 = BaseDataMgr.instance.GetBossContendInfo(o2.mapId, Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level));
                        return (int) (sys.vip[0] - sys2.vip[0]);
                    }
                });
            }
        }

        public bool isOpen
        {
            get
            {
                SysGuideLimitVo _roadLimitSysMap = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(288);
                // The activity is open once the player's level reaches the lvl of guide-limit
                // record 288, which is also the id the view uses as its panel id.
                if (MeVo.instance.Level >= _roadLimitSysMap.lvl)
                {
                    return true;
                }
                return false;
            }
        }

        public override bool ShowTips
        {
            get { return false; }
        }

        public void UpdateBossDead()
        {
            isBossDead = true;
            // Sets a server-time deadline 60 seconds after the boss died.
            ContendBossEndTime = ServerTime.Instance.Timestamp + 60;
        }

        public void updateItemInfo()
        {
            DataUpdate(UPDATE_BOSSINFO);
        }

        /// <summary>
        /// The red point shows while MapID holds any map id.
        /// </summary>
        private bool ShowRedPoint()
        {
            if (MapID.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the map of each entry with refreshTime 0, without duplicates. No ids are removed
        /// here; only CreatMapIdlList removes them.
        /// </summary>
        public void UpdateNowList(List<PCustomDataType.PBossContend> BossInfo)
        {
            if (BossInfo.Count > 0)
            {
                foreach (var bossContend in BossInfo)
                {
                    if (bossContend.refreshTime == 0)
                    {
                        if (!MapID.Contains(bossContend.mapId))
                        {
                            MapID.Add(bossContend.mapId);
                        }
                    }
                }
            }
        }

        public void CreatMapIdlList(byte state,uint mapid)
        {
            // State 1 removes the map id and any other state adds it. The Contains checks keep
            // each id in the list at most once.
            if (state == 1)
            {
                if (MapID.Contains(mapid))
                {
                    MapID.Remove(mapid);
                }
            }
            else
            {
                if (!MapID.Contains(mapid))
                {
                    MapID.Add(mapid);
                }             
            }
        }

        public int ShowLevel()
        {
            // Returns the lowest open level among features 288, 74, 117 and 45.
            int level = Math.Min(OpenLevelLimitManager.GetOpenLevel(288), OpenLevelLimitManager.GetOpenLevel(74));
            int level2 = Math.Min(OpenLevelLimitManager.GetOpenLevel(117), OpenLevelLimitManager.GetOpenLevel(45));
            return Math.Min(level, level2);
        }

        public bool IsStart
        {
            // Based on Unity's real time since startup, not on server time, so the end time only
            // applies to this client session.
            get { return EndTime > Time.realtimeSinceStartup; }
        }

        float endTime;

        public float EndTime
        {
            get { return endTime; }
            private set { endTime = value; }
        }

        public void OnState(ushort time)
        {
            // Example: a time of 300 at real time 1000 sets EndTime to 1300, and IsStart stays
            // true until then. A time of 0 makes IsStart false at once, because the test is
            // strictly greater than. The experience activity button for 288 gets the new state
            // before the UPDATE_START listeners run.
            EndTime = Time.realtimeSinceStartup + time;
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1,new ExperienceActBtnUpdateEvent(288,IsStart));
            DataUpdateWithParam(UPDATE_START, null);
        }

        public bool IsTeammateRobot()
        {
            return this.ListTeammate.Count > 0;
        }


        public bool isContendBoss()
        {
            // The current map counts as a contended-boss map only when its type is 6 and its
            // subtype is 21.
            SysMapVo sysMapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            if (sysMapVo.type == 6 && sysMapVo.subtype == 21)
            {
                return true;
            }
            return false;
        }

        public List<PlayerVo> ListTeammate = new List<PlayerVo>();

        public List<CacheDamageVo> ListDamages = new List<CacheDamageVo>();

        Dictionary<ulong, BaseDisplay> dicRobotDisplay = new Dictionary<ulong, BaseDisplay>();
        internal void UpdateRobot(List<PCustomDataType.PRobot> list)
        {
            // All three collections are cleared, so the new robot list replaces the old teammates,
            // damage records and registered displays.
            ListTeammate.Clear();
            ListDamages.Clear();
            dicRobotDisplay.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                var robot = list[i];
                // Each robot's userid is overwritten with its list index (0, 1, 2 and so on)
                // before conversion. Every robot joins the player's fight camp.
                robot.userid = (ulong)i;
                PlayerVo playerVo = VoUtils.ToPlayerVo(robot);
                playerVo.isRobot = true;
                playerVo.fightCamp = MeVo.instance.fightCamp;
                ListTeammate.Add(playerVo);
            }
        }

        private void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                // Turns off map sync, switches on the display's AI and puts the display in the
                // player's camp.
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = MeVo.instance.fightCamp;
            }
        }

        public void SendMonsterDead(uint bossid)
        {
            Singleton<ContendBossControl>.Instance.SendBossDead(bossid);
        }

        internal void SetDamageVo(ulong id, BaseDisplay dispaly)
        {
            dicRobotDisplay[id] = dispaly;
            // Damage records are built once two or more displays are registered. Example: after
            // ids 0 and 1 are registered, ListDamages holds one record per robot, each linked to
            // its PlayerVo. These are followed by the player's own record DamageVos[0], renamed to
            // the player's name and id.
            if (dicRobotDisplay.Count >= 2)
            {
                foreach (var keyValue in dicRobotDisplay)
                {
                    var val = new CacheDamageVo();
                    var playerVo = (keyValue.Value).GetMeVoByType<PlayerVo>();
                    val.Name = playerVo.Name;
                    val.Id = keyValue.Key;
                    playerVo.CacheDamageVo = val;
                    ListDamages.Add(val);
                }
                ListDamages.Add(DamageInfoView.DamageVos[0]);
                DamageInfoView.DamageVos[0].Name = MeVo.instance.Name;
                DamageInfoView.DamageVos[0].Id = MeVo.instance.Id;
            }
        }
    }
}
