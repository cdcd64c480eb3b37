/*
 * Client-side state and logic for a guard-the-point dungeon, in which monsters walk along fixed
 * lanes to a defended boss and take its HP when they arrive. Server messages come in through the
 * Update* methods, which store paged teammate lists, wave numbers and remaining attempts, then
 * raise numbered DataUpdate events for listeners. ChangeSceneOk must run on each scene change: it
 * decides whether this is the guard map, resets the per-run state and builds the world-space lane
 * points that GetCacheMovePath later reads. Arrivals reported through MonsterRunEnd take HP from
 * the boss registered by GuardBossBorn, and GuardFail runs a chain of camera move, effect and fail
 * view.
 */
namespace Com.Game.Module.GuardShengZong {
    using com.game;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.module.map;
    using com.game.Public.Message;
    using com.game.vo;
    using Com.Game.Module.Copy;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using com.elrinia.bases.display.character;
    using com.elrinia.bases.display.controler;
    using Proto;
    using PCustomDataType;

    /// <summary>
    /// 守卫神宗
    /// </summary>
    public partial class GuardMode : BaseMode<GuardMode> {

        /// <summary>
        /// 更新HP
        /// </summary>
        public readonly int UPDATE_GUARD_HP_ENEMYNUM = 1;

        /// <summary>
        /// 守卫HP信息
        /// </summary>
        public readonly int UPDATE_GUARD_COPY_INFO = 2;

        /// <summary>
        /// 队友信息
        /// </summary>
        public readonly int UPDATE_GUARD_TEAMMATE_INFO = 3;

        /// <summary>
        /// 扫荡信息
        /// </summary>
        public readonly int UPDATE_GUARD_SWEEP = 4;

        /// <summary>
        /// 特效
        /// </summary>
        public readonly int SHOW_GUARD_EFFECT = 10;

        /// <summary>
        /// Shares the value 5 with none of the other DataUpdate codes above, which use 1 to 4 and
        /// 10.
        /// </summary>
        public readonly int CHOOSE_ROLE_RETURN = 5;

        /// <summary>
        /// Set once the guard boss's HP reaches zero; after that MonsterRunEnd ignores further
        /// arrivals until ChangeSceneOk clears it.
        /// </summary>
        public bool theEnd = false;

        /// <summary>
        /// Latest sweep result stored by UpdateSweep for listeners of UPDATE_GUARD_SWEEP.
        /// </summary>
        public DungeonMopUpMsg_8_15 SweepMsg;

        /// <summary>
        /// Per-teammate copies built from server data and given the trump list;
        /// UpdateTeammateAttr(List) replaces them as a whole.
        /// </summary>
        public List<PlayerVo> teammateAttrs;

        /// <summary>
        /// Parallel list to teammateAttrs, built from the same data but without the trump list;
        /// GetBaseAttr reads from it.
        /// </summary>
        public List<PlayerVo> baseTeammateAttrs;

        /// <summary>
        /// 怪物到达终点扣血
        /// </summary>
        public readonly int MONSTER_END_REDUCE_HP = 1;

        /// <summary>
        /// boss到达后重点扣血
        /// </summary>
        public readonly int BOSS_END_REDUCE_HP = 3;

        /// <summary>
        /// 最后一波boss到达终点扣血
        /// </summary>
        public readonly int LAST_BOSS_END_REDUCE_HP = 5;

        /// <summary>
        /// 最后一波boss的typeid
        /// </summary>
        public readonly int LAST_BOSS_TYPEID = 710099;

        /// <summary>
        /// 终点坐标
        /// </summary>
        private const int DEST_CENTER_X = 47;

        private const int DEST_CENTER_Y = 82;

        /// <summary>
        /// 特效坐标
        /// </summary>
        private const int GUARD_EFFECT_X = 47;

        private const int GUARD_EFFECT_Y = 82;

        /// <summary>
        /// 守卫boss
        /// </summary>
        public MonsterVo guardBoss;

        /// <summary>
        /// Display of guardBoss; ShowFailEffect calls DoDeath on its controller once the HP reaches
        /// zero.
        /// </summary>
        public MonsterDisplay guardBossDisplay;

        /// <summary>
        /// Both points are set in ChangeSceneOk to (47.5, 0, 82.5) scaled by 0.62225395, the centre
        /// of the DEST_CENTER cell under the same cell-to-world rule used for the lanes.
        /// </summary>
        public Vector3 guardPoint;

        public Vector3 effectPoint;

        /// <summary>
        /// 最大次数
        /// </summary>
        public byte maxTime = 3;

        /// <summary>
        /// 使用次数
        /// </summary>
        public byte useTime;

        /// <summary>
        /// 是否是boss波
        /// </summary>
        public bool bBoss;

        /// <summary>
        /// Cached result of IsGuardMap, refreshed on every ChangeSceneOk; most handlers do nothing
        /// while it is false.
        /// </summary>
        public bool bGuardMap;

        /// <summary>
        /// True from entering the guard map until GuardSuccess or GuardFail.
        /// </summary>
        public bool bGuarding;

        /// <summary>
        /// 当前波次
        /// </summary>
        public ushort curWave = 1;

        /// <summary>
        /// 最大波次
        /// </summary>
        public ushort maxWave = 3;

        /// <summary>
        /// 活动范围
        /// </summary>
        public float roleActivityDis = 9.45f;

        /// <summary>
        /// 缓存路径
        /// </summary>
        private Dictionary<Vector2, List<Vector2>> cachePaths = new Dictionary<Vector2, List<Vector2>>();

        /// <summary>
        /// 队友信息
        /// </summary>
        public List<PDefendTeammate> allTeammates = new List<PDefendTeammate>();

        /// <summary>
        /// Highest teammate page received from the server (1-based; 0 means none yet).
        /// </summary>
        public byte curPage;

        /// <summary>
        /// Number of pages handed to the UI; GetCanFights returns up to curPageShow * 6 entries.
        /// </summary>
        public byte curPageShow;

        /// <summary>
        /// Total pages reported by the server; ApplyTeammateInfo stops requesting when curPage
        /// reaches it.
        /// </summary>
        public byte sumPage = 1;

        /// <summary>
        /// Keeps a second page request from being sent while one is still pending.
        /// </summary>
        public bool bApplying;

        /// <summary>
        /// 每页数据量
        /// </summary>
        public readonly int NUM_PER_PAGE = 6;

        /// <summary>
        /// 当前选择队友
        /// </summary>
        public PDefendTeammate[] selectTeammates = new PDefendTeammate[3];

        /// <summary>
        /// Looping effect created by StartTeammateAi and cleared on success or failure.
        /// </summary>
        private EffectControler _guardEffect;

        /// <summary>
        /// Time.time after which Update next advances this value.
        /// </summary>
        private float nextTime;

        /// <summary>
        /// 点路径
        /// </summary>
        public Vector3[][] refreshPointsPath;

        /// <summary>
        /// 绿地块路径
        /// </summary>
        private Vector2[][] refreshGridPath = new Vector2[][] { new Vector2[] { new Vector2(48, 52), new Vector2(47, 52) }, new Vector2[] { new Vector2(54, 52), new Vector2(47, 52) }, new Vector2[] { new Vector2(48, 52), new Vector2(47, 52) } };

        /// <summary>
        /// Counts map monsters minus two and never goes below zero, e.g. 5 monsters give 3 and 1
        /// monster gives 0.
        /// </summary>
        public int enemyNum {
            get {
                return Math.Max(0, AppMap.Instance.MonsterNumber - 2);
            }
        }

        /// <summary>
        /// Asks the server for attempt counts; the reply is expected to come back through
        /// UpdateGuardCopyInfo.
        /// </summary>
        public void ApplyGuradInfo() {
            MemoryStream _msg_8_33 = Module_8.write_8_33();
            AppNet.gameNet.send(_msg_8_33);
        }

        /// <summary>
        /// Pages already fetched but not yet shown are revealed locally first; only when all
        /// fetched pages are shown is page curPage + 1 requested, and only if more pages exist and
        /// no request is pending. For example, with curPage 2, curPageShow 1 and sumPage 3, one
        /// call reveals page 2 and the next call requests page 3.
        /// </summary>
        public void ApplyTeammateInfo() {
            if (curPageShow < curPage) {
                this.bApplying = true;
                this.curPageShow += 1;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
                this.bApplying = false;
            } else if (!bApplying && curPage < sumPage) {
                this.bApplying = true;
                MemoryStream _msg_8_34 = Module_8.write_8_34((byte)(curPage + 1));
                AppNet.gameNet.send(_msg_8_34);
            }
        }

        public void UpdateSweep(DungeonMopUpMsg_8_15 msg) {
            this.SweepMsg = msg;
            DataUpdate(this.UPDATE_GUARD_SWEEP);
        }

        /// <summary>
        /// Sends exactly one id per slot in slot order, with 0 for an empty slot, so the server
        /// always receives three entries.
        /// </summary>
        public void ApplyStartChallenge() {
            List<ulong> ids = new List<ulong>();
            for (int i = 0; i < selectTeammates.Length; i++) {
                if (selectTeammates[i] != null) {
                    ids.Add(selectTeammates[i].roleId);
                }
                else {
                    ids.Add(0);
                }
            }
            MemoryStream _msg_8_35 = Module_8.write_8_35(ids);
            AppNet.gameNet.send(_msg_8_35);
            Singleton<LingBaoGroupMode>.Instance.clearTempVO();
        }

        /// <summary>
        /// The slot's current pick is listed first, followed by teammates not picked in any slot.
        /// The list is cut off once it reaches curPageShow * NUM_PER_PAGE entries, for example 12
        /// when two pages are shown.
        /// </summary>
        public List<PDefendTeammate> GetCanFights(int index) {
            var result = new List<PDefendTeammate>();
            var roleids = new List<ulong>();
            if (selectTeammates[index] != null) {
                result.Add(selectTeammates[index]);
            }
            for (int i = 0; i < selectTeammates.Length; i++) {
                if (selectTeammates[i] != null) {
                    roleids.Add(selectTeammates[i].roleId);
                }
            }
            for (int i = 0; i < allTeammates.Count; i++) {
                if (!roleids.Contains(allTeammates[i].roleId)) {
                    result.Add(allTeammates[i]);
                }
                if (result.Count >= curPageShow * NUM_PER_PAGE) {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Attempt counts are stored before the check so that CheckEnterTime sees them even when
        /// the hint flag is left unchanged.
        /// </summary>
        public void UpdateGuardCopyInfo(byte max, byte use) {
            maxTime = max;
            useTime = use;
            if (OpenLevelLimitManager.CheckOpenState(OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME, false)) {
                if (MeVo.instance.guildId != 0) {
                    // The guard hint is updated only when the monster-come feature is open and the player is in
                    // a guild; otherwise the previous flag stays.
                    if (maxTime <= use) {
                        Singleton<CopyMode>.Instance.isShowGuardHhhd = false;
                    }
                    else {
                        Singleton<CopyMode>.Instance.isShowGuardHhhd = true;
                    }
                }
            }
            DataUpdate(UPDATE_GUARD_COPY_INFO);
        }

        public void UpdateWaveInfo(ushort wave, ushort waveSum) {
            curWave = wave;
            maxWave = waveSum;
            DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        /// <summary>
        /// A page is appended only when its start index equals the number of entries already
        /// stored. For example, page 2 is appended only if 6 entries are held, so a repeated or
        /// out-of-order page is dropped, although curPage and curPageShow still advance.
        /// </summary>
        public void UpdateGuardTeammateInfo(byte page, byte pageSum, List<PDefendTeammate> teammates) {
            curPage = page;
            curPageShow++;
            sumPage = pageSum;
            if ((curPage - 1) * NUM_PER_PAGE == allTeammates.Count) {
                allTeammates.AddRange(teammates);
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
            }
        }

        /// <summary>
        /// The order of calls is that the guard-map check runs first, every later step depends on
        /// it, and teammate and slot data are cleared before the UI refresh and the teammate
        /// creation.
        /// </summary>
        public void ChangeSceneOk() {
            theEnd = false;
            bGuardMap = IsGuardMap();
            if (bGuardMap) {
                ClearTeamateData();
                curWave = 1;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
                bBoss = false;
                bGuarding = true;
                Singleton<MapControl>.Instance.CreateGuardTeammates();
                for (int i = 0; i < selectTeammates.Length; i++) {
                    selectTeammates[i] = null;
                }
                guardPoint = new Vector3(29.557062f, 0, 51.335953f);
                effectPoint = new Vector3(29.557062f, 0, 51.335953f);
                guardBoss = null;
                guardBossDisplay = null;
                // The looping effect appears two seconds after entry.
                vp_Timer.In(2f, StartTeammateAi, null);
                cachePaths = new Dictionary<Vector2, List<Vector2>>();
                // Lane grid cells become world points by (cell + 0.5) * 0.62225395, with y left at
                // 0. For example, cell (48, 52) becomes (30.18, 0, 32.67).
                refreshPointsPath = new Vector3[refreshGridPath.Length][];
                for (int i = 0; i < refreshGridPath.Length; i++) {
                    refreshPointsPath[i] = new Vector3[refreshGridPath[i].Length];
                    for (int j = 0; j < refreshPointsPath[i].Length; j++) {
                        refreshPointsPath[i][j].x = (refreshGridPath[i][j].x + 0.5f) * 0.62225395f;
                        refreshPointsPath[i][j].z = (refreshGridPath[i][j].y + 0.5f) * 0.62225395f;
                    }
                }
                Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(47, null);
            }
            else {
                bGuarding = false;
                MyCamera.stopMove = false;
            }
        }

        private void StartTeammateAi() {
            // Despite the method name, its only action is to spawn the looping effect at
            // effectPoint and hand it to the load callback.
            EffectMgr.Instance.CreateMainEffect("20032", effectPoint, true, null, true, 0f, 0f, guardEffectLoadCallBack1, false, true, true);
        }

        private void guardEffectLoadCallBack1(GameObject go) {
            this._guardEffect = go.GetComponent<EffectControler>();
            this._guardEffect.SetLoop(true);
        }

        public void GuardSuccess() {
            if (bGuardMap) {
                bGuarding = false;
                ClearGuardEffect();
            }
        }

        /// <summary>
        /// Starts a fixed sequence: walking monsters outside camp 1 stop and the monster manager
        /// stops, then the camera tweens to the guard cell. CameraStop then swaps the effects, and
        /// the end of the fail effect opens the fail view.
        /// </summary>
        public void GuardFail() {
            if (bGuardMap) {
                bGuarding = false;
                foreach (MonsterDisplay _md in AppMap.Instance.monsterList) {
                    if (_md.MonsterVo.camp != 1) {
                        if (_md.isTransparent == false) {
                            (_md.Controller as ActionControler).StopWalk(true);
                        }
                    }
                }
                Singleton<MonsterMgr>.Instance.stop();
                Singleton<MapControl>.Instance.MyCamera.StartMoveToPointTween(new Vector3(29.557062f, 0, 51.335953f), CameraStop);
            }
        }

        /// <summary>
        /// Resets paging to its empty state, so that the next page received (page 1) matches an
        /// empty list in UpdateGuardTeammateInfo.
        /// </summary>
        private void ClearTeamateData() {
            this.curPage = 0;
            this.curPageShow = 0;
            this.allTeammates.Clear();
        }

        private void CameraStop() {
            ClearGuardEffect();
            EffectMgr.Instance.CreateMainEffect("20033", effectPoint, true, GuardFailEffectEnd, true, 0f, 0f, null, false, true, true);
        }

        private void GuardFailEffectEnd() {
            Singleton<CopyControl>.Instance.OpenCopyFailView(1, 0);
        }

        private void ClearGuardEffect() {
            if (_guardEffect != null) {
                _guardEffect.Clear(true);
                _guardEffect = null;
            }
        }

        public void Update() {
            // Only moves nextTime forward in 30-second steps while on the guard map.
            if (bGuardMap && Time.time > nextTime) {
                nextTime = Time.time + 30f;
            }
        }

        public bool IsGuardMap() {
            // The guard map is recognised only by map type 2 with subtype 16.
            return MapParser.Instance.MapVo.type == 2 && MapParser.Instance.MapVo.subtype == 16;
        }

        /// <summary>
        /// The HP loss depends on the monster: type-3 monsters with LAST_BOSS_TYPEID take 5, other
        /// type-3 monsters take 3, and all others take 1. The subtraction is done in int and
        /// clamped, so 2 HP minus 5 gives 0 instead of wrapping the uint.
        /// </summary>
        public void MonsterRunEnd(int typeId, int monsterType) {
            if (!theEnd) {
                int reduceHp = MONSTER_END_REDUCE_HP;
                if (monsterType == 3) {
                    if (typeId == LAST_BOSS_TYPEID) {
                        reduceHp = LAST_BOSS_END_REDUCE_HP;
                    }
                    else {
                        reduceHp = BOSS_END_REDUCE_HP;
                    }
                }
                if (guardBoss == null) {
                    return;
                }
                guardBoss.CurHp = (uint)Math.Max(0, (int)guardBoss.CurHp - reduceHp);
                ShowFailEffect();
            }
        }

        public void MonsterDeath() {
            if (IsGuardMap()) {
                DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
            }
        }

        /// <summary>
        /// CurHp is unsigned, so this test holds only at exactly zero; theEnd keeps DoDeath from
        /// running again on later arrivals.
        /// </summary>
        private void ShowFailEffect() {
            if (guardBoss.CurHp <= 0) {
                theEnd = true;
                guardBossDisplay.Controller.DoDeath();
            }
        }

        /// <summary>
        /// Allows entry while attempts remain, for example 2 of 3 used; at 3 of 3 it shows an error
        /// and returns false.
        /// </summary>
        public bool CheckEnterTime() {
            if (useTime < maxTime) {
                return true;
            }
            MessageManager.ShowError(LanguageManager.GetWord("GuardMode_100"));
            return false;
        }

        /// <summary>
        /// Returns true only when at least one slot is empty and some unpicked teammate has a flag
        /// other than 1; with all three slots filled it returns false without scanning.
        /// </summary>
        public bool CheckNeedTips() {
            var roleids = new List<ulong>();
            for (int i = 0; i < selectTeammates.Length; i++) {
                if (selectTeammates[i] != null) {
                    roleids.Add(selectTeammates[i].roleId);
                }
            }
            if ((roleids.Count) == 3) {
                return false;
            }
            for (int i = 0; i < allTeammates.Count; i++) {
                if (allTeammates[i].flag != 1 && !roleids.Contains(allTeammates[i].roleId)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Movement is unrestricted off the guard map or during the boss wave; otherwise the target
        /// must lie within roleActivityDis (9.45) of the birth point.
        /// </summary>
        public bool CheckRoleCanGo(Vector3 bornPoint, Vector3 enemyPoint) {
            if (!this.bGuardMap || this.bBoss) {
                return true;
            }
            float distance = Vector3.Distance(bornPoint, enemyPoint);
            if (distance <= this.roleActivityDis) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the last-boss id turns on boss-wave mode; it stays on until ChangeSceneOk resets
        /// it.
        /// </summary>
        public void MonsterBorn(MonsterVo monsterVo) {
            if (monsterVo.MonsterVO.id == LAST_BOSS_TYPEID) {
                bBoss = true;
            }
            DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        public void GuardBossBorn(MonsterVo monsterVo, MonsterDisplay md) {
            guardBoss = monsterVo;
            guardBossDisplay = md;
        }

        /// <summary>
        /// Both attribute lists are rebuilt from scratch. Fashion and wing stars are passed as 0,
        /// and each robot's userid must already appear in allTeammates.
        /// </summary>
        public void UpdateTeammateAttr(List<PRobot> allTeammates) {
            teammateAttrs = new List<PlayerVo>();
            baseTeammateAttrs = new List<PlayerVo>();
            for (int i = 0; i < allTeammates.Count; i++) {
                UpdateTeammateAttr(allTeammates[i].userid, allTeammates[i].skills, allTeammates[i].attr, allTeammates[i].weapon, allTeammates[i].fashion, allTeammates[i].wing, allTeammates[i].weaponStar, 0, 0, allTeammates[i].trumpList, allTeammates[i].x, allTeammates[i].y, allTeammates[i].skillRefine);
            }
        }

        private PDefendTeammate GetDefendInfo(ulong roleId) {
            for (int i = 0; i < allTeammates.Count; i++) {
                if (allTeammates[i].roleId == roleId) {
                    return allTeammates[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Job, name, sex, level and fight point come from the matching allTeammates entry; if
        /// there is none, GetDefendInfo returns null and the field reads throw. The two copies get
        /// the same values, except that only playVO receives the trump list.
        /// </summary>
        public void UpdateTeammateAttr(ulong roleId, List<uint> skills, PBaseAttr recRoleBaseAttr, uint weaponId, uint fashionId, uint wingId, byte weaponStar, byte fashionStar, byte wingStar, List<PTrumpSetInfo> trumpList, ushort posX, ushort posY, List<uint> skillRefine) {
            PlayerVo playVO = new PlayerVo();
            PlayerVo basePlayVO = new PlayerVo();
            PDefendTeammate defendInfo = GetDefendInfo(roleId);
            playVO.Id = (basePlayVO.Id = roleId);
            playVO.job = (basePlayVO.job = defendInfo.job);
            playVO.Name = (basePlayVO.Name = defendInfo.name);
            playVO.sex = (basePlayVO.sex = defendInfo.sex);
            playVO.Level = (basePlayVO.Level = defendInfo.level);
            playVO.WeaponId = (basePlayVO.WeaponId = weaponId);
            playVO.fashionId = (basePlayVO.fashionId = fashionId);
            playVO.WingId = (basePlayVO.WingId = wingId);
            playVO.WeaponStar = (basePlayVO.WeaponStar = weaponStar);
            playVO.FashionStar = (basePlayVO.FashionStar = fashionStar);
            playVO.WingStar = (basePlayVO.WingStar = wingStar);
            Trump.TrumpLogic.AddOtherTrumpList(playVO, trumpList);
            playVO.X = (basePlayVO.X = posX);
            playVO.Y = (basePlayVO.Y = posY);
            playVO.SetSkillList(skills);
            basePlayVO.SetSkillList(skills);
            playVO.refineSkills = (basePlayVO.refineSkills = skillRefine);
            playVO.setAttrByPBase(recRoleBaseAttr, true);
            basePlayVO.setAttrByPBase(recRoleBaseAttr, true);
            playVO.FightPoint = (basePlayVO.FightPoint = defendInfo.fightPoint);
            teammateAttrs.Add(playVO);
            baseTeammateAttrs.Add(basePlayVO);
        }

        /// <summary>
        /// Linear search by id; it returns null when the teammate has no base copy.
        /// </summary>
        public PlayerVo GetBaseAttr(ulong roleId) {
            for (int i = 0; i < baseTeammateAttrs.Count; i++) {
                if (baseTeammateAttrs[i].Id == roleId) {
                    return baseTeammateAttrs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses the lane whose first waypoint is closest to the birth point; on a tie the
        /// earlier lane is kept because the comparison is strict.
        /// </summary>
        private Vector3[] GetRefreshPoint(Vector3 bornPoint) {
            int index = 0;
            float distance = float.MaxValue;
            for (int i = 0; i < refreshPointsPath.Length; i++) {
                float dis = Vector3.Distance(refreshPointsPath[i][0], bornPoint);
                if (dis < distance) {
                    index = i;
                    distance = dis;
                }
            }
            return refreshPointsPath[index];
        }

        /// <summary>
        /// The path sent to the server holds the chosen lane's waypoints in hundredths of world
        /// units (30.18 becomes 3017), followed by one randomised end cell.
        /// </summary>
        public List<PPath> GetCacheMovePath(Vector3 bornPoint, out Vector3 destPoint) {
            int bornX = (int)(bornPoint.x * 1.6070609f);
            int bornY = (int)(bornPoint.z * 1.6070609f);
            Vector3[] path = GetRefreshPoint(bornPoint);
            Vector2 start = new Vector2(DEST_CENTER_X, DEST_CENTER_Y);
            List<PPath> result = new List<PPath>();
            for (int i = 0; i < path.Length; i++) {
                PPath p = new PPath();
                p.x = (ushort)(path[i].x * 100);
                p.y = (ushort)(path[i].z * 100);
                result.Add(p);
            }
            Vector2 dest = GetRandomDest(path[path.Length - 1].x, path[path.Length - 1].z, out destPoint);
            PPath _p = new PPath();
            _p.x = (ushort)((dest.x + 0.5f) * 100 * 0.62225395f);
            _p.y = (ushort)((dest.y + 0.5f) * 100 * 0.62225395f);
            result.Add(_p);
            return result;
        }

        /// <summary>
        /// A grid cell next to a world point (up to one cell off at random), so the guards do not
        /// all stop on the same cell; destPoint is that cell's centre in the world.
        /// </summary>
        private Vector2 GetRandomDest(float x, float z, out Vector3 destPoint) {
            // 1.6070609 is about 1 / 0.62225395, so this maps a world position back to its cell.
            // Range(-1, 2) yields -1, 0 or 1, so a lane end at cell (47, 52) gives a cell from
            // 46–48 by 51–53.
            int cellX = (int)(x * 1.6070609f) + UnityEngine.Random.Range(-1, 2);
            int cellY = (int)(z * 1.6070609f) + UnityEngine.Random.Range(-1, 2);
            destPoint = new Vector3((cellX + 0.5f) * 0.62225395f, 0f, (cellY + 0.5f) * 0.62225395f);
            return new Vector2(cellX, cellY);
        }
    }
}
