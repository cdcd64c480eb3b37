/*
 * Runs an offline free-for-all round against machine-controlled opponents. Start replaces the
 * shared battle record on PVPLuanDouMode, spawns RobotNum robots whose stats are scaled down from
 * the local player's, and loads the kill-title ladder. OnePlayerDeth is fed each death: it counts
 * the local player's kills and deaths in that shared record, updates the title, and schedules a
 * revival after ReliveTime seconds. When the kill count reaches SUCC_COND_KILL_NUM it ends the
 * round through Over instead. Dispose removes the spawned robots, drops the battle record and
 * cancels pending revivals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game.vo;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Proto;
using com.game.module.test;
using com.game.module.PVPLd;
using com.game.module.copy;
using Com.Game.Module.Copy;

namespace com.game.module.PVPLd
{
    public class LuanDouMiniMode : BaseMode<LuanDouMiniMode>
    {
        #region 成员变量
        public const int RobotNum = 5;//默认5个机器人
        public const float RobotAttrRatio = 0.3f;//机器人属性比 0.1到0.3之间=（玩家属性的10%-30%）
        public const float ReliveTime = 5f;
        public const int SUCC_COND_KILL_NUM = 5;

        /// <summary>
        /// Keys are the robot vos handed to PlayerMgr, and Dispose removes those same keys. Each
        /// value is a twin vo built with the same job, model, stats, position and skills.
        /// </summary>
        public Dictionary<PlayerVo, PlayerVo> playerVoMap = new Dictionary<PlayerVo, PlayerVo>();
        private int[] jobArr = new int[]{1,2,3};//机器人职业数组
        /// <summary>
        /// Incremented before use, so the first robot gets id 1001. It is never reset, so ids keep
        /// rising across repeated Start calls.
        /// </summary>
        private ulong RobotID = 1000;
        #endregion

        #region 玩法逻辑
        //初始化战局数据并创建机器人
        public void Start()
        {
            //初始化
            CreateRobot();

            // Titles of type 6 sorted by id. OnePlayerDeth indexes this list by the current kill
            // count.
            titleList = BaseDataMgr.instance.GetTitleListByType(6);
            titleList = titleList.OrderBy(p => p.id).ToList();
        }
        //创建战局数据
        private void CreateRobot()
        {
            // Assigns a new record to the shared field, so kills and deaths from any earlier round
            // are dropped before robots are added.
            var myInfo = Singleton<PVPLuanDouMode>.Instance.battleInfo = new PvpLdRealRecordMsg_59_5();
            myInfo.roleNum = 1;//策划需求 默认为我自己1人

            playerVoMap.Clear();

            AddRobot(RobotNum);
        }
        //增加机器人
        public void AddRobot(int roleNum)
        {
            // roleNum is raised before the loop, so camp numbers start above the new total. With
            // roleNum 1 and 5 robots it becomes 6, giving camps 16 to 20, one per robot.
            Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum += (byte)roleNum;
            for (int i = 0; i < roleNum; i++)
            {
                PlayerVo base_vo = new PlayerVo();
                PlayerVo show_vo = new PlayerVo();

                base_vo.fightCamp= show_vo.fightCamp = (byte)(Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum + i + 10);
                base_vo.isMachine = show_vo.isMachine = true;
                byte job =0;
                // The first three robots take jobs 1, 2 and 3 in order; any further robot gets a
                // random one of them.
                if (i < jobArr.Length)
                {
                    job = (byte)jobArr[i];
                }
                else
                {
                    job = (byte)jobArr[UnityEngine.Random.Range(0, jobArr.Length)];
                }
                show_vo.job = base_vo.job = job;
                show_vo.Id = base_vo.Id = ++RobotID;
                SysRoleBaseInfoVo infoVo = BaseDataMgr.instance.GetSysRoleBaseInfo(show_vo.job);
                show_vo.ModelID = base_vo.ModelID = infoVo.Model;
                show_vo.ClothUrl = base_vo.ClothUrl = "Model/Role/" + infoVo.Model + "/Model/" + infoVo.Model + ".assetbundle";
                show_vo.WeaponId = base_vo.WeaponId = (uint)infoVo.weapon;
                show_vo.Level = base_vo.Level = MeVo.instance.Level;

                // Random factor between 0.1 and 0.3; its reciprocal is the divisor passed on, e.g.
                // ratio 0.2 gives a divisor of 5.
                float ratio = UnityEngine.Random.Range(0.1f, RobotAttrRatio);
                show_vo.setAttrWithDiv(MeVo.instance, 1/ratio, false);
                base_vo.setAttrWithDiv(MeVo.instance, 1 / ratio, false);
                show_vo.resetHpMp();
                base_vo.resetHpMp();

                show_vo.mapId = base_vo.mapId = MapParser.Instance.MapId;
                show_vo.X = base_vo.X = MeVo.instance.X;
                show_vo.Y = base_vo.Y = MeVo.instance.Y;
                string[] strArr = StringUtils.GetValueListFromString(base_vo.SysRoleBaseInfo.SkillList, ',');
                List<uint> skillIdList = new List<uint>();
                for (int j = 0; j < strArr.Length; j++)
                {
                    // Skips the first three ids in the job's comma-separated skill list and keeps
                    // the rest.
                    if (j >= 3)
                    {
                        skillIdList.Add(uint.Parse(strArr[j]));
                    }
                }
                base_vo.SetSkillList(skillIdList);
                show_vo.SetSkillList(skillIdList);

                playerVoMap.Add(show_vo, base_vo);
                PlayerMgr.instance.addPlayer(show_vo);
            }

            //更新UI
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }
        //玩家死亡
        public void OnePlayerDeth(PlayerDisplay player)
        {
            // Deaths on any map other than the mini arena, or before Start has created the battle
            // record, are ignored.
            if (!MapParser.Instance.IsLuanDouMini)
                return; 

            var bInfo = Singleton<PVPLuanDouMode>.Instance.battleInfo;
            if (bInfo == null)
                return;

            if (player.Controller == null)
                return;

            // Each death falls into one of three cases: the local player died, the local player
            // made the kill, or someone else made the kill.
            if (player == AppMap.Instance.me)
            {
                //我死了
                bInfo.dead++;
            }
            else if (player.Controller.killer == AppMap.Instance.me)
            {
                //杀死了敌人
                bInfo.kill++;

                // Compared with ==, so the round ends on exactly the fifth kill, and that victim
                // gets no revival timer.
                if (bInfo.kill == SUCC_COND_KILL_NUM)
                {
                    Over();
                }
                else
                {
                    //更换称号（称号取逻辑写在Mode中）
                    if (titleList.Count > bInfo.kill)
                    {
                        Singleton<PVPLuanDouMode>.Instance.MyTitle = titleList[bInfo.kill].id;
                        Singleton<PVPLuanDouMode>.Instance.DataUpdate(1004);
                    }


                    //非三种情况就证明是敌人死亡，复活倒计时启动
                    vp_Timer.In(ReliveTime, OnLuanDouMiniPlayerRelive, player);
                }
            }
            else
            {
                //其他玩家
                //复活倒计时启动
                vp_Timer.In(ReliveTime, OnLuanDouMiniPlayerRelive, player);
            }

            // Code 1003 is the same refresh AddRobot sends after spawning.
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(1003);
        }
        //复活玩家
        private void OnLuanDouMiniPlayerRelive(object parm)
        {
            // The timer hands back the display as an object; anything that is not a PlayerDisplay
            // is ignored.
            var player = parm as PlayerDisplay;
            if (player == null)
                return;

            if (player.Controller == null)
                return;

            var ctrl = player.GetMeVoByType<PlayerVo>();
            // Restores full HP and moves the display back to its vo's X/Y. For robots, AddRobot
            // set that to the local player's position at spawn time.
            ctrl.CurHp = ctrl.Hp;
            player.Pos(ctrl.X, ctrl.Y);
            player.Relive();
        }
        //删除复活计时器
        public void DisposeReliveTimer()
        {
            // The string matches the name of the revival callback, so keep the two in step if
            // either is renamed.
            vp_Timer.CancelAll("OnLuanDouMiniPlayerRelive");
        }
        #endregion

        #region 释放操作
        public void Dispose()
        {
            foreach (var item in playerVoMap.Keys)
            {            
                PlayerMgr.instance.removePlayer(item.Id, false, true);
            }
            // battleInfo is cleared only when robots existed. Calling Dispose with an empty map
            // leaves the shared record in place.
            if (playerVoMap.Count > 0)
            {
                Singleton<PVPLuanDouMode>.Instance.battleInfo = null;
                playerVoMap.Clear();
            }
            DisposeReliveTimer();
        }
        #endregion

        #region 血战到底玩法 到达击杀目标时处理

        private void Over()
        {
            // Closes out the copy first, then requests the result from CopyMode with argument 0.
            CopyClearManager.Instance.LuanDouMiniOver();
            Singleton<CopyMode>.Instance.RequestResult(0);
        }
        #endregion

        private List<SysTitleVo> titleList = new List<SysTitleVo>();
    }
}
