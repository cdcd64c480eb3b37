/*
 * Extends JianShiAiController for the local player. Update first dismounts on maps that hide
 * mounts and, at most every 0.5 s on maps with a SysSafe row, shows a message when the player
 * crosses a safe-zone boundary. Unless the player is team-following, it then checks arrival at
 * pending fly targets (NPC, task, map NPC), opens waiting views and drives idle auto-questing;
 * while following, it instead re-requests the follow once a second. During a convoy it sets the
 * convoy stop flag from the last fight time, and base.Update runs last. UpdateOther handles the
 * idle path effect, periodic MP and monster-hurt sync and automatic meditation. CheckCanHalfAi
 * gates half-auto using press and roll timestamps, and SetAi and the half-auto setters mirror
 * their flags into BattleMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.data;
using com.game.module.battle;
using com.game.module.Convoy;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.module.Meditation;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.effect;
using Com.Game.Module.Boss;
using Com.Game.Module.Character;
using com.game.module.Guide;
using Com.Game.Module.Map;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.game.Public.Message;
using com.game.consts;
using com.game.module.map;
using Com.Game.Module;
using com.game.manager;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// 玩家AI控制器
    /// </summary>
    public class MeAiController : JianShiAiController
    {
        /// <summary>
        /// Created in Init from effect "20006"; while it is null, ShowAutoSerachRoad does nothing.
        /// </summary>
        private GameObject _autoRoundEffect = null;
        /// <summary>
        /// Seconds spent in the IDLE state with no move input. It is reset only by pressing the
        /// move button or joystick, not by leaving IDLE.
        /// </summary>
        private float _autoMoveTime = 0f;
        /// <summary>
        /// Height of the first child BoxCollider, read in Init, or 0 when there is none. The path
        /// effect sits 1 unit above this height.
        /// </summary>
        private float _roleHeiht = 0;
        /// <summary>
        /// Start of the main-task idle countdown in Time.time; 0 means no countdown is running.
        /// </summary>
        float autoTime;

        //状态保存
        float _lastFightTime;
        /// <summary>
        /// 0.6 s that must pass after the last move-control press before half-auto may act.
        /// </summary>
        private const float HALFAI_MOVE_DELAY = 600f / 1000f;
        float _lastPressedTime;
        /// <summary>
        /// 1.3 s that must pass after the last roll before half-auto may act.
        /// </summary>
        private const float HALFAI_ROLL_DELAY = 1300f / 1000f;
        float _lastRollTime;
        /// <summary>
        /// realtimeSinceStartup of the last ContinueFollow request.
        /// </summary>
        float lastFollowUpdateTime;
        public GameObject AutoRoundEffect
        {
            get { return _autoRoundEffect; }
        }


        /// <summary>
        /// realtimeSinceStartup of the last safe-zone check. It only advances when the map has a
        /// SysSafe row, so maps without one look up the table on every frame.
        /// </summary>
        float lastUpdateTime;
        /// <summary>
        /// Starts true, so starting inside a safe zone shows nothing, while the first check that
        /// finds the player outside shows the leave message.
        /// </summary>
        private bool isSafe = true;

        /// <summary>
        /// Cleared in CheckMapFlyToNpc on arrival.
        /// </summary>
        private bool isFly = false; //控制是瞬间还是拖动的地图

        uint tmpTask;
        /// <summary>
        /// realtimeSinceStartup while a guide was last running; waiting NPC dialogs and commits
        /// hold off until 0.5 s after it.
        /// </summary>
        float lastGuideTime; // 最后一次引导时间
        /// <summary>
        /// realtimeSinceStartup before which the hang check in CheckAutoTask is skipped, so that
        /// check runs at most once per second.
        /// </summary>
        private float nextHangCheckTime; // 下一次挂机自动寻路的时间

        private uint lasthp;
        /// <summary>
        /// Last MP value sent through SyncMpChange; it is compared every 2 s.
        /// </summary>
        private uint lastmp;
        private Dictionary<ulong, uint> petHpDic = new Dictionary<ulong, uint>();
        /// <summary>
        /// Time.time at which the next MP comparison is due.
        /// </summary>
        private float updateTime;
        /// <summary>
        /// Time.time at which the next SendMonHurt is allowed on maps that need sync.
        /// </summary>
        private float sendMonHurtTime;

        public override void SetAi(bool value)
        {
            // The base flag is set first, then mirrored into BattleMode so the two agree.
            base.SetAi(value);
            Singleton<BattleMode>.Instance.IsAutoSystem = value;
        }

        /// <summary>
        /// 设置半自动
        /// </summary>
        public void SetHalfAi2(bool value, bool updateValue = true)
        {            
            // Calls the base setter directly, so unlike SetHalfAi this does not clear the task
            // monster. With updateValue false, BattleMode keeps its flag and only the half-auto
            // status in BattleView is hidden.
            base.SetHalfAi(value);
            if (updateValue)
            {
                Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
            }
            else
            {
                BattleView.Instance.HideHalfAiStatus();
            }           
        }

        public override void SetTaskMonster(com.game.module.Task.TaskMonsterVo vo)
        {
            // Drops the cached nearest enemy unless it is a MonsterDisplay whose monsterId equals
            // the new task's. A null vo, a non-monster enemy or a monster without a MonsterVo all
            // clear it, so the base must pick a target anew.
            if (this.nearestEnemy != null)
            {
                if (vo == null)
                {
                    nearestEnemy = null;
                }
                else if (this.nearestEnemy is com.elrinia.bases.display.character.MonsterDisplay)
                {
                    MonsterVo tVo = nearestEnemy.GetMeVoByType<com.game.vo.MonsterVo>();
                    if (tVo == null || tVo.monsterId != vo.monsterId)
                    {//最近的怪物和需打怪不一样
                        nearestEnemy = null;
                    }
                }
                else
                {
                    nearestEnemy = null;
                }

            }
            base.SetTaskMonster(vo);
        }

        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);
            // Switching half-auto off also forgets the task monster and, through SetTaskMonster,
            // the nearest enemy.
            if (!value)
            {
                SetTaskMonster(null);
            }
            Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
        }

        /// <summary>
        /// Records the roll time.
        /// </summary>
        public void DoRollRecord()
        {
            // CheckCanHalfAi reads this to keep half-auto idle for HALFAI_ROLL_DELAY after a roll.
            _lastRollTime = Time.time;
        }

        /// <summary>
        /// 不显示坐骑的地图自动下坐骑
        /// </summary>
        private void CheckMount()
        {
            // Checked every frame; dismounts only when a mount is active on a map that does not
            // show mounts.
            if (!MapParser.Instance.IsShowMount)
            {
                if (Singleton<MountMode>.Instance.HasMountAdd())
                {
                    Singleton<MountMode>.Instance.MountDown(true);
                }
            }
        }

        protected override void Update()
        {
            CheckMount();
            var now = Time.realtimeSinceStartup;
            // Throttles the safe-zone check to once per 0.5 s of real time.
            if (now - lastUpdateTime >= 0.5f)
            {
                var safeVo = BaseDataMgr.instance.GetDataById<SysSafe>(MapParser.Instance.MapId);
                if (safeVo != null)
                {
                    lastUpdateTime = now;
                    var isInSafe = MapParser.Instance.isHalf_Safe(transform.position.x, transform.position.z);
                    // Messages appear only when the state changes, not on every check.
                    if (this.isSafe != isInSafe)
                    {
                        this.isSafe = isInSafe;
                        if (this.isSafe)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MeAiController_100"));

                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("MeAiController_200"));
                        }
                    }
                }
            }
            // While following a team, all arrival, view and auto-task checks are skipped; pending
            // fly targets stay set and are handled once following ends.
            if (!MeVo.instance.TeamFollowState)
            {

                CheckFlayNPC();
                CheckAutoTask();

                CheckFlayTask();
                CheckViewOpen();
                CheckMapFlyToNpc();
            }
            else
            {
                // Re-requests the follow once per real second.
                if (now - lastFollowUpdateTime >= 1.0f)
                {
                    Singleton<TeamControl>.Instance.ContinueFollow();
                    lastFollowUpdateTime = now;
                }
            }
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                // CheckAutoRecoverHp repeats the convoy check itself.
                CheckAutoRecoverHp();
            }
            // The base update runs after this class's checks in the same frame.
            base.Update();

        }
        //check飞到npc
        void CheckFlayNPC()
        {
            if (Singleton<MapControl>.Instance.Fly_NPCID != 0)
            {
                // Arrival is tested in the scaled coordinates used by Fly_X and Fly_Y: each axis
                // is truncated to ushort and must be within 2 of the target. Example: x = 10.0
                // gives (ushort)16.07 = 16, which counts as arrived for any Fly_X from 14 to 18.
                ushort nowX = (ushort)(this.transform.position.x * 1.6070609f);
                ushort nowY = (ushort)(this.transform.position.z * 1.6070609f);
                if (MapParser.Instance.MapId == Singleton<MapControl>.Instance.Fly_MapID
                    && Math.Abs(nowX - Singleton<MapControl>.Instance.Fly_X) <= 2
                    && Math.Abs(nowY - Singleton<MapControl>.Instance.Fly_Y) <= 2)
                {
                    Singleton<NpcDialogModel>.Instance.SetCurNpc((uint)Singleton<MapControl>.Instance.Fly_NPCID, 0, 200);
                    Singleton<NpcDialogView>.Instance.OpenView();
                    // Cleared so the dialog opens only once per fly request.
                    Singleton<MapControl>.Instance.Fly_NPCID = 0;
                }
            }
        }
        //check飞到任务
        void CheckFlayTask()
        {
            if (TaskUtil.taskFlyVo != null)
            {
                TaskFlyVo vo = TaskUtil.taskFlyVo;
                // Uses the same scaled position and 2-unit tolerance as CheckFlayNPC.
                var nowX = (ushort)(this.transform.position.x * 1.6070609f);
                var nowY = (ushort)(this.transform.position.z * 1.6070609f);
                if (MapParser.Instance.MapId == vo.mapId
                    && Math.Abs(nowX - vo.tx) <= 2
                    && Math.Abs(nowY - vo.ty) <= 2)
                {
                    TaskUtil.DoTask(vo.task);
                    // Cleared after DoTask so the task runs once per arrival.
                    TaskUtil.taskFlyVo = null;
                }
            }
        }

        /// <summary>
        /// Handles a map-fly request. On the target map it finds the NPC in the parsed npc list by
        /// id and, when within 2 scaled units of it, schedules guide 111 one second later, closing
        /// an open NPC dialog first. If the NPC is not in the list, the request stays pending and
        /// is retried every frame.
        /// </summary>
        void CheckMapFlyToNpc()
        {
            if (Singleton<MapMode>.Instance.mapFlyVo != null)
            {
                var vo = Singleton<MapMode>.Instance.mapFlyVo;
                var nowX = (ushort)(this.transform.position.x * 1.6070609f);
                var nowY = (ushort)(this.transform.position.z * 1.6070609f);
                if (MapParser.Instance.MapId == vo.mapId)
                {
                    var npcs = MapParser.Instance.npcs;
                    var npc = npcs.Find((MapElementVo o) => { return o.id == vo.npcId; });
                    if (npc != null &&
                             Math.Abs(nowX - npc.tx) <= 2 &&
                             Math.Abs(nowY - npc.ty) <= 2)
                    {
                        vp_Timer.In(1f, new vp_Timer.Callback(() =>
                        {
                            if (Singleton<NpcDialogView>.Instance.IsOpened)
                            {
                                Singleton<NpcDialogView>.Instance.CloseView();
                                UIGuideConst.openByUIGuideID2(111);
                            }
                            else
                            {
                                UIGuideConst.openByUIGuideID2(111);
                            }
                        }));
                        // Cleared right away so only one timer is scheduled, even though the
                        // callback fires a second later.
                        Singleton<MapMode>.Instance.mapFlyVo = null;
                        isFly = false;
                    }
                }
            }
        }

        /// <summary>
        /// 检测自动打开界面
        /// </summary>
        void CheckViewOpen()
        {
            //check延时任务
            ViewManager.CheckOpenStateTaskImmediately();

            // Refreshed on every frame of a guide, so the checks below wait 0.5 s after the guide
            // ends.
            bool inGuide = GuideScriptManager.Instance.IsInGuide();
            if (inGuide)
            {
                lastGuideTime = Time.realtimeSinceStartup;
            }
            // Runs only when no mall, function-open sequence, other view or guide is in the way.
            if (!Singleton<MallMainView>.Instance.IsOpened
                && !FunOpenMgr.Instance.IsRunning
                && !ViewManager.HasOpen
                && !inGuide)
            {
                if (Time.realtimeSinceStartup - lastGuideTime > 0.5f)
                {
                    //打开待提交npc
                    bool hasWait = Singleton<NpcDialogModel>.Instance.OpenWaitNpc();
                    // The pending commit is sent directly only when no waiting NPC dialog was
                    // opened. The id is cleared either way, so it is tried once.
                    if (TaskUtil.waitCommitTaskId != 0)
                    {
                        if (!hasWait)
                        {
                            Singleton<TaskModel>.Instance.CommitTask(TaskUtil.waitCommitTaskId, 0);
                        }
                        TaskUtil.waitCommitTaskId = 0;
                    }

                }
            }

        }

        /// <summary>
        /// With the default 0, the countdown restarts on the next standing frame; passing a
        /// Time.time value makes it count from that moment instead.
        /// </summary>
        public void ResetAutoTaskTime(float time = 0)
        {
            autoTime = time;
        }

        void CheckAutoTask()
        {
            var tVo = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Main);
            // STAND is the state counted as standing. With no controller, IDLE is assumed, which
            // blocks the countdown.
            var state = MeController != null ? MeController.ACTControler.State : (int)EnumAnimatorType.IDLE;
            // Main-task ids up to 100089 use the 10-second auto path finding; every other case
            // uses the once-per-second hang check below.
            if (tVo != null && tVo.TaskId <= 100089)
            {
                // In a mirror copy, autoTime is back-dated by 8 s every frame. Once the player is
                // out of the copy and still standing, path finding starts about 2 s later instead
                // of 10.
                if (MapParser.Instance.IsMirrorCopy)
                {
                    //残影副本不进行挂机
                    autoTime = Time.time - 8;
                    return;
                }
                // Half-auto or any state other than STAND stops the countdown, which then restarts
                // from zero.
                if (isHalfAi || state != (int)EnumAnimatorType.STAND)
                {//走路不能 自动走
                    autoTime = 0;
                    return;
                }
                int mapType = MapParser.Instance.MapVo.type;
                // Only city and common-copy maps count down.
                if (mapType != (int)EnumMapType.CITY && mapType != (int)EnumMapType.COMMON_COPY)
                {
                    autoTime = 0;
                    return;
                }

                if (ViewManager.HasOpen || MapMode.InStory || GuideScriptManager.Instance.IsInGuide())
                {
                    // Back-dated by 9 s, so path finding follows about 1 s after the view, story
                    // or guide ends, provided the player is still standing.
                    autoTime = Time.time - 9;
                    return;
                }

                if (autoTime == 0)
                {
                    // The first standing frame starts the countdown.
                    autoTime = Time.time;
                }
                else if (Time.time - autoTime >= 10)//超过10s进行自动寻路
                {
                    // Re-armed so a player who keeps standing retries path finding every 10 s.
                    // Example: a countdown started at t = 20 fires at t = 30, then again at t =
                    // 40.
                    autoTime = Time.time;
                    Singleton<TaskModel>.Instance.AutoFindTask();
                }
            }
            else if(Time.realtimeSinceStartup > nextHangCheckTime)
            {
                nextHangCheckTime = Time.realtimeSinceStartup + 1;
                if (isHalfAi || state != (int)EnumAnimatorType.STAND
                      || ViewManager.HasOpen || MapMode.InStory || GuideScriptManager.Instance.IsInGuide()
                      || !MapParser.Instance.IsCommonMap())
                {
                    // Any busy state restarts the hang timer held by TaskModel.
                    Singleton<TaskModel>.Instance.ResetHangTime();
                }
                else if(Singleton<TaskModel>.Instance.AutoHangStartTime > 0 && Time.realtimeSinceStartup > Singleton<TaskModel>.Instance.AutoHangStartTime)
                {
                    if (!MapParser.Instance.IsWildBossCopy)
                    {
                        //在野外boss本中不弹挂机提示框
                        UIGuideConst.openByUIGuideID2(300);
                    }

                }
                
            }
        }
        
        /// <summary>
        /// Returns false while a move control is held (stamping the press time), for 0.6 s after
        /// release and for 1.3 s after the last roll. Example: a release at 5.0 s and a roll at 4.5
        /// s allow half-auto from 5.8 s, the later of 5.6 and 5.8.
        /// </summary>
        protected override bool CheckCanHalfAi()
        {
            //方向键按下重置时间
            if (MeControler.IsPressedMoveButton == true || NGUIJoystick.IsPressed == true)
            {
                _lastPressedTime = Time.time;
                return false;
            }

            if ((Time.time - _lastPressedTime) < HALFAI_MOVE_DELAY)
            {
                return false;
            }

            if ((Time.time - _lastRollTime) < HALFAI_ROLL_DELAY)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Static, so it is shared by all instances. Starting at 0, it lets the first meditation
        /// check happen once Time.time passes 60.
        /// </summary>
        static float sleepTime;

        /// <summary>
        /// 重置睡眠时间
        /// </summary>
        public static void ResetSleepTime()
        {
            // Pushes the next automatic meditation check 60 s into the future.
            sleepTime = Time.time;
        }
        static vp_Timer.Callback hus;

        public override void UpdateOther()
        {
            ShowAutoSerachRoad();
            if (Time.time > updateTime)
            {
                // MP is compared at most every 2 s and synced only when it has changed.
                updateTime = Time.time + 2f;
                if (lastmp != MeVo.instance.CurMp)
                {
                    lastmp = MeVo.instance.CurMp;
                    Singleton<RoleMode>.Instance.SyncMpChange();
                }
            }
            if (MapParser.Instance.NeedSyn)
            {
                // On maps that need sync, monster damage is sent at most every 0.5 s.
                if (Time.time > sendMonHurtTime)
                {
                    sendMonHurtTime = Time.time + 0.5f;
                    Singleton<SkillMode>.Instance.SendMonHurt();
                }
            }

            // Runs every 60 s for players of level 24 or higher whose meditation is not full. The
            // timer is reset even when meditation does not start, so the next try comes 60 s
            // later.
            if (Time.time - sleepTime > 60
                && MeVo.instance.Level >= 24
                && MeditationMode.IsFull == false)
            {

                ResetSleepTime();
                //判断模块已开启  模块:入定
                if (MapControl.isCityMap && Singleton<MeditationMode>.Instance.IsOnMeditation == false && GameConfig.isFuncOpen(20004))
                {
                    //打坐
                    Singleton<MeditationControl>.Instance.CallStartMeditation();
                }
            }

        }
        private void ShowAutoSerachRoad()
        {
            // Under full AI the method returns early without hiding the effect, so the effect
            // keeps its current active state.
            if (IsAi)
                return;
            
            if (_autoRoundEffect == null)
                return;
            if (MeControler.IsPressedMoveButton || NGUIJoystick.IsPressed)
            {
                _autoMoveTime = 0;
            }
            else if (MeController.ACTControler.State == (int)EnumAnimatorType.IDLE)
            {
                _autoMoveTime += Time.deltaTime;
            }
            // The effect stays hidden until 1 s of input-free IDLE has built up, and whenever the
            // state is not IDLE.
            if (_autoMoveTime < 1 || MeController.ACTControler.State != (int)EnumAnimatorType.IDLE)
            {
                AutoRoundEffect.SetActive(false);
            }
            else if(!MapControl.isBeginnersCopy(BaseRoleVo.mapId))
            {
                // Outside the beginners' copy, the effect follows the player at collider height
                // plus 1, but it is only switched on in city maps.
                AutoRoundEffect.transform.position = (transform.position + new Vector3(0, _roleHeiht + 1.0f, 0));
                if (MapParser.Instance.MapVo.type == (int)EnumMapType.CITY)
                {
                    AutoRoundEffect.SetActive(true);
                }
                
            }
        }

        public override void Init()
        {
            _autoRoundEffect = EffectMgr.Instance.GetMainEffectGameObject("20006", 0);
            // Turned once to the camera's rotation at creation, so it faces the camera as the
            // camera was at Init.
            if (_autoRoundEffect != null)
                _autoRoundEffect.transform.rotation = Singleton<MapControl>.Instance.MyCamera.MainCamera.transform.rotation;

            BoxCollider thisCollider = GetComponentInChildren<BoxCollider>();
            if (null != thisCollider)
            {
                _roleHeiht = thisCollider.size.y;
            }
        }
        public void SetLastFightTime()
        {
            // Feeds the 10-second convoy rule in CheckAutoRecoverHp.
            _lastFightTime = Time.time;
        }
        void CheckAutoRecoverHp()
        {
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                // The convoy stays stopped for 10 s after the last fight. Example: a fight at t =
                // 100 keeps isStop true until t = 110.
                if (Time.time - _lastFightTime >= 10)
                {
                    Singleton<ConvoyMode>.Instance.isStop = false;
                }
                else
                {
                    Singleton<ConvoyMode>.Instance.isStop = true;
                }
            }
        }
    }
}
