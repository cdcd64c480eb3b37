/*
 * Drives the player's own character each frame. Render reads keyboard movement, desktop skill
 * hotkeys and chat arrow keys, and keeps a foot arrow pointing at an off-screen must-kill monster,
 * the next open barrier or a convoy waypoint; Execute handles mouse clicks on the map and passes
 * the hero's grid position to MapMode.SendRolePoint when it changes. The foot arrow is one shared
 * GameObject created on first use and placed by TweenChange, and CheckShowArrow, CheckGuideArrow
 * and the GuidePos/GuideConvoyPos setters all show, hide or re-aim it, so whichever runs last in a
 * frame decides where it points. Convoy guidance runs an A* search from the hero to a fixed
 * per-map point and feeds only the first node into GuidePos, while ground clicks become AutoRoad
 * moves through a coroutine that retries until the hero can move. World x/z is multiplied by
 * 1.6070609 wherever a grid position is sent, tested or searched.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character;
using UnityEngine;
using System;
using System.Collections;
using com.game.module.test;
using com.game.module.battle;
using com.game.vo.shortcut;
using com.game.module.Guide;
using com.game.manager;
using com.game.module.effect;
using com.game.autoroad;
using com.game.module.main;
using com.game.module.map;
using com.game;
using com.game.module.Meditation;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Story;
using com.game.utils;
using System.Collections.Generic;
using com.game.module.Convoy;
using com.game.module.ContendBoss;
using com.elrinia.bases.display;
using com.game.module.hud;
using Com.Game.Module.Chat;
using com.game.module.Task;
using com.game.module.FightAwake;

namespace com.elrinia.bases.display.controler
{
    //主角控制器
    public class MeControler : PlayerControler
    {
        //上下左右的输入
        public static bool IsPressedMoveButton = false;

        /// <summary>
        /// Set to true in Render on the Windows and macOS editors, the Windows player and the
        /// Windows web player; nothing in this class sets it back to false.
        /// </summary>
        public static bool IsEditor = false;

        /// <summary>
        /// Backing store for MoveDirAngle: the normalized keyboard axis direction, or zero after
        /// the keys are released.
        /// </summary>
        private Vector2 idh;
        /// <summary>
        /// Public, so a value assigned from outside also makes Render call MoveByAngle each frame
        /// while it stays non-zero and self control is allowed; in this class only Render's
        /// key-release branch zeroes it.
        /// </summary>
        public Vector2 MoveDirAngle
        {
            get
            {
                return idh;
            }
            set
            {
                idh = value;
            }
        }

        /// <summary>
        /// These are public fields, so writing them directly skips the property setters below and
        /// neither the arrow refresh nor the convoy path check runs.
        /// </summary>
        public Vector3 _guidePos;
        public Vector3 _guideConvoyPos;
        /// <summary>
        /// Setting the guide target zeroes _footArrowCheckCount, which postpones the next monster
        /// scan in CheckShowArrow by ten calls, then re-aims or hides the foot arrow at once
        /// through CheckGuideArrow.
        /// </summary>
        public Vector3 GuidePos
        {
            get
            {
                return _guidePos;
            }
            set
            {
                _guidePos = value;
                _footArrowCheckCount = 0;
                CheckGuideArrow();
            }
        }

        /// <summary>
        /// Render assigns this every frame while convoying on one of the listed maps, so
        /// CheckSetGuidePos runs once per frame; outside a convoy it is set to zero each frame,
        /// which clears the cached path.
        /// </summary>
        public Vector3 GuideConvoyPos
        {
            get
            {
                return _guideConvoyPos;
            }
            set
            {
                _guideConvoyPos = value;
                CheckSetGuidePos();
            }
        }

        /// <summary>
        /// The arrow is instantiated without a parent, so it would outlive this component; it and
        /// its HUD text are destroyed here, and guideChild goes with the arrow as its child.
        /// </summary>
        public void OnDestroy()
        {
            if (guideArrowGo != null)
            {
                Destroy(guideArrowGo);
            }
            
            if (guideArrowText != null)
            {
                Destroy(guideArrowText);
            }
        }

        private Vector3 orgRolePos = new Vector3(0, 0, 0);
        /// <summary>
        /// Per-frame input and guidance. The early returns are ordered: a story, the isFengYunBang
        /// map, charm or a scene change stop everything below, including the auto HP/MP check at
        /// the end.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            // Clearing the static held-key flag means MoveForward sees no held key once the story
            // ends, until a new key press sets it again.
            if (MapMode.InStory)
            {
                IsPressedMoveButton = false;
                return;
            }

            if (MapParser.Instance.isFengYunBang)
            {
                return; //过场动画里自动寻路会崩溃。
            }

            if (MeVo.instance.IsCharm() || Singleton<MapMode>.Instance.IsChangingScene)
                return;

            // Map type 1 gets neither the off-screen arrow nor the trap check; every other type
            // gets the trap check, and the arrow is also skipped on type 4, the red tower and the
            // guild promotion map.
            if (MapParser.Instance.MapVo.type != 1)
            {
                if (MapParser.Instance.MapVo.type != 4 && !MapParser.Instance.isRedTower && !MapParser.Instance.IsGuildPromotionMap)
                    CheckShowArrow();
                CheckReduceSpeed();
            }

            // On map 10000 the convoy target depends on which convoy map was chosen, and on the
            // convoy map itself a fixed point for that map is used; coordinates are written in
            // thousandths and divided by 1000. On any other map nothing is assigned, so the setter
            // and CheckSetGuidePos do not run that frame.
            if (ConvoyMode.Instance.IsConvoying)
            {
                if (MapParser.Instance.MapId == 10000u)
                {
                    if (ConvoyMode.Instance.ConvoyMapID == 10004u)
                    {
                        GuideConvoyPos = new Vector3(81204 / 1000.0f, 0, 68759 / 1000.0f);
                    }
                    if (ConvoyMode.Instance.ConvoyMapID == 10001u)
                    {
                        GuideConvoyPos = new Vector3(99249 / 1000.0f, 0, 42624 / 1000.0f);
                    }
                    if (ConvoyMode.Instance.ConvoyMapID == 10003u)
                    {
                        GuideConvoyPos = new Vector3(60047 / 1000.0f, 0, 5289 / 1000.0f);
                    }
                    if (ConvoyMode.Instance.ConvoyMapID == 10005u)
                    {
                        GuideConvoyPos = new Vector3(84315 / 1000.0f, 0, 24579 / 1000.0f);
                    }
                    if (ConvoyMode.Instance.ConvoyMapID == 10002u)
                    {
                        GuideConvoyPos = new Vector3(9022 / 1000.0f, 0, 69381 / 1000.0f);
                    }
                }
                else if (MapParser.Instance.MapId == ConvoyMode.Instance.ConvoyMapID)
                {
                    if (MapParser.Instance.MapId == 10004u)
                    {
                        GuideConvoyPos = new Vector3(63781 / 1000.0f, 0, 9022 / 1000.0f);
                    }
                    else if (MapParser.Instance.MapId == 10001u)
                    {
                        GuideConvoyPos = new Vector3(12756 / 1000.0f, 0, 72492 / 1000.0f);
                    }
                    else if (MapParser.Instance.MapId == 10003u)
                    {
                        GuideConvoyPos = new Vector3(5289 / 1000.0f, 0, 63158 / 1000.0f);
                    }
                    else if (MapParser.Instance.MapId == 10005u)
                    {
                        GuideConvoyPos = new Vector3(21467 / 1000.0f, 0, 70625 / 1000.0f);
                    }
                    else if (MapParser.Instance.MapId == 10002u)
                    {
                        GuideConvoyPos = new Vector3(23956 / 1000.0f, 0, 77470 / 1000.0f);
                    }
                }
            }
            else
            {
                // Outside a convoy both targets are cleared; GuidePos is assigned only while it is
                // non-zero, so its setter, which resets the monster-scan counter, does not fire
                // every frame.
                GuideConvoyPos = Vector3.zero;
                if (_guidePos != Vector3.zero)
                {
                    GuidePos = Vector3.zero;
                }
            }
           
            // With the chat view open the up arrow recalls the last sent message, and nothing else
            // below runs except the auto HP/MP check, so keyboard movement and hotkeys are ignored
            // while typing.
            if (Singleton<ChatView>.Instance.IsOpened)
            {
                // up arrow
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Singleton<ChatView>.Instance.SetLastSendMsg();
                }
            }
            else
            {
                // up arrow
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    ChatMode.Instance.DataUpdate(ChatMode.Instance.UPDATE_UPARROW);
                }

                // dowm arrow
                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    ChatMode.Instance.DataUpdate(ChatMode.Instance.UPDATE_DOWNARROW);
                }


                // Disabled input clears the held-key flag before returning, which also skips
                // CheckAutoEatHpMp for this frame.
                if (MapMode.DisableInput)
                {
                    IsPressedMoveButton = false;
                    return;
                }

                // Desktop-only combat hotkeys; each key switches the AI off before issuing its
                // command.
                if(Application.platform == RuntimePlatform.WindowsEditor 
                       || Application.platform == RuntimePlatform.OSXEditor 
                       || Application.platform == RuntimePlatform.WindowsPlayer
                       || Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    IsEditor = true;
                    // A null AiController ends Render here, so keyboard movement and the auto
                    // HP/MP check are skipped for the frame.
                    if (AiController == null) return;
                    if (Input.GetKeyDown(KeyCode.J))
                    {
                        AiController.SetAi(false);
                        // J builds an ActionVo of type attack and queues it with AttackController;
                        // the other keys map to skill slots K=4, U=5, I=6, O=7 and Space=8.
                        ActionVo vo = new ActionVo();
                        vo.ActionType = "attack";
                        AttackController.AddAttackList(vo);
                    }
                    if (Input.GetKeyDown(KeyCode.K))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(4);
                    }
                    if (Input.GetKeyDown(KeyCode.U))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(5);
                    }
                    if (Input.GetKeyDown(KeyCode.I))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(6);
                    }
                    if (Input.GetKeyDown(KeyCode.O))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(7);
                    }
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(8);
                    }
                }

                //移动走路控制
                float moveAH = Input.GetAxis("Horizontal");
                float moveAV = Input.GetAxis("Vertical");

                // Any non-zero axis counts as pressed and switches the AI off; the pair is
                // normalized, so diagonal input such as (1, 1) becomes about (0.71, 0.71) and only
                // the direction reaches MoveByAngle.
                if (moveAH > 0 || moveAV > 0 || moveAH < 0 || moveAV < 0)
                {
                    AiController.SetAi(false);
                    MoveDirAngle = new Vector2(moveAH, moveAV).normalized;
                    IsPressedMoveButton = true;
                }
                else
                {
                    // StopWalk runs only on the frame the keys are released, not on every idle
                    // frame, so path-following or click moves started elsewhere keep going while
                    // no key is held.
                    if (IsPressedMoveButton)
                    {
                        MoveDirAngle = Vector2.zero;
                        StopWalk();
                    }
                    IsPressedMoveButton = false;
                }
                // TaskUtil.StopGuaJi is called before each keyboard step, and
                // Directions.GetAngleByVector2 turns the direction into the angle MoveByAngle
                // takes.
                if (MoveDirAngle != Vector2.zero && Com.Game.Module.Role.RoleMode.AllowControlSelf)
                {
                    TaskUtil.StopGuaJi();
                    MoveByAngle(Directions.GetAngleByVector2(MoveDirAngle), false);
                }
            }

            // Throttled inside to one SkillMode check per second.
            CheckAutoEatHpMp();
        }

        /// <summary>
        /// Keeps the convoy arrow on the next A* waypoint. A zero convoy target drops the path.
        /// With a path, more than ten consecutive calls moving away from GuidePos, or coming within
        /// 1.8 units of it, drops a multi-node path and zeroes lastConvoyTime. Without a path a new
        /// search runs at most once every two seconds, and the zeroed lastConvoyTime lets the next
        /// one run straight away.
        /// </summary>
        private void CheckSetGuidePos()
        {
            if (_guideConvoyPos == Vector3.zero)
            {
                convoyGuidePaths.Clear();
                return;
            }
            else if (convoyGuidePaths.Count > 0)
            {
                float currDistance = Vector3.Distance(transform.position, GuidePos);
                if (checkNum > 10 || Vector3.Distance(transform.position, GuidePos) < 1.8f)
                {
                    if (convoyGuidePaths.Count > 1)
                    {
                        convoyGuidePaths.Clear();
                    }
                    lastConvoyTime = 0;
                }
                else
                {
                    // Only calls that move away raise the count; any call that gets closer resets
                    // it, and an equal distance leaves it unchanged.
                    if (currDistance > lastDistance)
                    {
                        checkNum++;
                    }
                    else if (currDistance < lastDistance)
                    {
                        checkNum = 0;
                    }
                }
                lastDistance = currDistance;
            }
            else if (Time.time - lastConvoyTime >= 2)
            {
                FindConvoyPaths();
            }
            // Reached on every non-zero call, so during a convoy the arrow is re-aimed at GuidePos
            // each frame.
            CheckGuideArrow();
        }
        /// <summary>
        /// Time of the last convoy path search; the two-second throttle in CheckSetGuidePos
        /// measures from it.
        /// </summary>
        private float lastConvoyTime = 0;
        /// <summary>
        /// Grid cells returned by the A* search; only element 0 is ever turned into a guide point.
        /// </summary>
        private List<Vector2> convoyGuidePaths = new List<Vector2>();
        /// <summary>
        /// Distance to GuidePos recorded on the previous call, compared with the current one to
        /// detect the hero moving away.
        /// </summary>
        private float lastDistance = 1000;
        /// <summary>
        /// Consecutive calls in which the hero moved away from GuidePos; reset by each new search
        /// and by any call that gets closer.
        /// </summary>
        private int checkNum;
        /// <summary>
        /// Converts the hero and the convoy target to grid coordinates with the 1.6070609 factor
        /// and asks AutoRoad's A* for a path. The first cell becomes a world point at its centre:
        /// cell (10, 20) gives (10.5 × 0.62225395, 0, 20.5 × 0.62225395) ≈ (6.53, 0, 12.76).
        /// </summary>
        private void FindConvoyPaths()
        {
            lastConvoyTime = Time.time;
            Vector3 myPos = this.transform.position;
            Vector2 startPos = new Vector2(myPos.x * 1.6070609f, myPos.z * 1.6070609f);
            Vector2 endPos = new Vector2(_guideConvoyPos.x * 1.6070609f, _guideConvoyPos.z * 1.6070609f);
            convoyGuidePaths = AutoRoad.intance.GetAstar().FindPath(startPos, endPos);
            checkNum = 0;

            // An empty path leaves GuidePos and lastDistance as they were, and because
            // lastConvoyTime was just set, the next attempt waits two seconds.
            if (convoyGuidePaths.Count == 0) return;

            Vector2 l = convoyGuidePaths[0];

            GuidePos = new Vector3((l.x + 0.5f) * 0.62225395f, 0, (l.y + 0.5f) * 0.62225395f);
            // Assigning GuidePos above already re-aimed the arrow; this baseline makes the next
            // CheckSetGuidePos comparison start from the new waypoint.
            lastDistance = Vector3.Distance(transform.position, GuidePos);

        }
        protected void test17()
        {
            String target = ",\"w\":\"[^\"]*\"}";
            string inputs = LanguageManager.GetWord("MeControler_200");

            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(target);
            if (reg.IsMatch(inputs))
            {

                System.Text.RegularExpressions.MatchCollection matchesa = System.Text.RegularExpressions.Regex.Matches(inputs, target);
                foreach (System.Text.RegularExpressions.Match match in matchesa)
                {
                    Debug.LogWarning(match.Value);
                }
            }
        }

        /// <summary>
        /// The first trap whose controller's CheckAndReduceSpeed returns true plays Me's
        /// be-attacked effect and returns early, skipping the reset; only a frame in which no trap
        /// returns true sets MoveSpeedRadio back to 1.
        /// </summary>
        private void CheckReduceSpeed()
        {
            List<TrapDisplay> trapList = AppMap.Instance.trapList;
            foreach (var item in trapList)
            {
                if (item.trapController != null && item.trapController.CheckAndReduceSpeed())
                {
                    Me.StartShowModelBeAttackedEffect();
                    return;
                }
            }
            MoveSpeedRadio = 1;

        }


        /// <summary>
        /// Counts CheckShowArrow calls; the monster list is scanned only on every tenth call, and
        /// the results below are reused for the calls in between.
        /// </summary>
        private int _footArrowCheckCount = 0;
        /// <summary>
        /// Results of the last scan: the nearest qualifying monster outside the viewport, its
        /// distance, and whether any qualifying monster was on screen.
        /// </summary>
        private MonsterDisplay _outScreenMonster = null;
        private float _minDistance = float.MaxValue;
        private bool _hasMonster = false;

        /// <summary>
        /// Barrier the arrow leads to when no must-kill monster is left to point at; picked and
        /// cleared in CheckShowArrow, and cleared by Clear.
        /// </summary>
        private MapElementVo _currentGuideBarrier;
        private int _currentGuideBarrierPhase = 0;//0进入下一间 1离开传送阵
        private Vector3 _currentGuideBarrierPosition;//currentGuideBarrierPhase 0进门中间 1离开传送阵中心
        /// <summary>
        /// Requires _currentGuideBarrier to be non-null. Phase 0 gives the midpoint of the two
        /// barrier points, e.g. x/z points (2, 0) and (6, 4) give (4, 0, 2); phase 1 gives the
        /// barrier's open point.
        /// </summary>
        private Vector3 GetCurrentGuideBarrierPhasePosition()
        {
            if (_currentGuideBarrierPhase == 0)
            {
                return new Vector3((_currentGuideBarrier.barrierPt1X + _currentGuideBarrier.barrierPt2X) / 2f,
                    0, (_currentGuideBarrier.barrierPt1Z + _currentGuideBarrier.barrierPt2Z) / 2f);
            }
            else
            {
                return new Vector3(_currentGuideBarrier.openPtX, 0, _currentGuideBarrier.openPtZ);
            }
        }
        /// <summary>
        /// Viewport bounds: a monster whose viewport x or y falls outside 0 to 1 counts as off
        /// screen.
        /// </summary>
        private const float CHECK_MON_OUTSCREEN_MAX = 1;
        private const float CHECK_MON_OUTSCREEN_MIN = 0;
        //敌人在屏幕外箭头指引
        private void CheckShowArrow()
        {

            // Without a main camera nothing happens, and the arrow stays in whatever state it was
            // left in.
            if (Camera.main != null)
            {
                _footArrowCheckCount++;
                // A monster qualifies when it has a controller, is not transparent, has CurHp
                // other than zero, is must_kill and is not the hero's guild monster. The first
                // qualifying monster found on screen stops the scan with _hasMonster set;
                // otherwise the nearest off-screen one is kept.
                if ( _footArrowCheckCount % 10 == 0  )
                {
                    _hasMonster = false;
                    _outScreenMonster = null;

                    _minDistance = float.MaxValue;
                    IList<MonsterDisplay> list = AppMap.Instance.monsterList;
                    foreach (MonsterDisplay item in list)
                    {
                        if (item.Controller == null)
                        {
                            continue;
                        }
                        if ( item.isTransparent)
                        {
                            continue;
                        }
                        if (item.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                        {
                            continue;
                        }
                        if (!item.MonsterVo.must_kill)
                        {
                            continue;
                        }
                        if (item.Monster.isMyGuildMonster(MeVo.instance))
                        {
                            continue;
                        }
                        Vector3 screenPoint = Camera.main.WorldToViewportPoint(item.Controller.transform.position);
                        if (screenPoint.x < CHECK_MON_OUTSCREEN_MIN
                            || screenPoint.x > CHECK_MON_OUTSCREEN_MAX
                            || screenPoint.y < CHECK_MON_OUTSCREEN_MIN
                            || screenPoint.y > CHECK_MON_OUTSCREEN_MAX)
                        {
                            float distance = Vector3.Distance(this.transform.position, item.Controller.transform.position);
                            if (distance < _minDistance)
                            {
                                _minDistance = distance;
                                _outScreenMonster = item;
                            }
                        }
                        else
                        {
                            // Breaking here can leave _outScreenMonster holding a monster found
                            // earlier in the list, but the display code below tests _hasMonster
                            // and hides the arrow in that case.
                            _hasMonster = true;
                            break;
                        }
                    }
                    _footArrowCheckCount = 0;
                    // With nothing to point at and a non-zero monWave, the currently open barrier
                    // becomes the target in phase 0; an existing barrier target is kept across
                    // scans so its phase is not reset. Any monster target clears the barrier.
                    if (!_hasMonster && (_outScreenMonster == null || _outScreenMonster.Controller == null))
                    {
                        if (_currentGuideBarrier == null && MeVo.instance.monWave != 0)
                        {
                            _currentGuideBarrier = MapParser.Instance.GetCurrentOpenBarrier();
                            _currentGuideBarrierPhase = 0;
                            if (_currentGuideBarrier != null)
                            {
                                _currentGuideBarrierPosition = GetCurrentGuideBarrierPhasePosition();
                            }
                        }
                    }
                    else
                    {
                        _currentGuideBarrier = null;
                        _currentGuideBarrierPhase = 0;
                    }

                }

                // An on-screen monster, or no off-screen target, leads either to the barrier arrow
                // or to hiding the arrow; otherwise the arrow points at the off-screen monster.
                if (_outScreenMonster == null || _outScreenMonster.Controller == null || _hasMonster)
                {

                    if (_currentGuideBarrier != null)
                    {
                        if (_outScreenMonster == null || _outScreenMonster.Controller == null)
                        {
                            if (!_hasMonster)
                            {
                                if (guideArrowGo == null)
                                {
                                    guideArrowGo = Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject());
                                    guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                                    guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new UnityEngine.Vector3(0, -2));
                                }
                                else if (!guideArrowGo.activeSelf)
                                {
                                    guideArrowGo.SetActive(true);
                                    guideArrowText.SetActive(true);
                                    isTween = false;
                                }
                                // Within 3 units of the phase 0 point the target switches to phase
                                // 1, the open point, and the distance is recomputed for it.
                                var d = Vector3.Distance(_currentGuideBarrierPosition, transform.position);
                                if (_currentGuideBarrierPhase == 0 && d < 3f)
                                {
                                    _currentGuideBarrierPhase = 1;
                                    _currentGuideBarrierPosition = GetCurrentGuideBarrierPhasePosition();
                                    d = Vector3.Distance(_currentGuideBarrierPosition, transform.position);
                                }
                                // Vector3.Lerp clamps t to 0..1, so 2.5 / d puts the point 2.5
                                // units toward the target: d = 10 gives t = 0.25, and any d below
                                // 2.5 gives the target itself.
                                var pos = Vector3.Lerp(transform.position, _currentGuideBarrierPosition, 2.5f / d);
                                TweenChange(pos, _currentGuideBarrierPosition);
                                return;
                            }
                        }
                    }
                    // Unity's bool conversion is false for a missing or destroyed object, so the
                    // hide runs only when the arrow exists.
                    if (guideArrowGo)
                    {
                        guideArrowGo.SetActive(false);
                        guideArrowText.SetActive(false);
                    }

                }
                else
                {
                    // Off-screen monster branch: the arrow is created on first use or reshown if
                    // hidden, then aimed at the monster's current position.
                    isTween = false;
                    if (guideArrowGo == null)
                    {
                        guideArrowGo = Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject());
                        guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new UnityEngine.Vector3(0, -2));
                        guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                    }
                    else if (!guideArrowGo.activeSelf)
                    {
                        isTween = false;
                        guideArrowText.SetActive(true);
                        guideArrowGo.SetActive(true);
                    }
                    Vector3 pos = Vector3.Lerp(transform.position, _outScreenMonster.Controller.transform.position, 2.5f / _minDistance);
                    TweenChange(pos, _outScreenMonster.Controller.transform.position);
                }
            }

        }

        bool isTween = false;
        /// <summary>
        /// Places and rotates the shared arrow. Both ends are lifted to y = 1 and the arrow sits 2
        /// units from the hero's GoBase toward the target: 8 units apart gives t = 0.25, and under
        /// 2 units it sits on the target. The root copies the camera's Euler angles, and the child
        /// is spun in local z toward the target as seen on screen. guideArrowGo and guideChild must
        /// already exist.
        /// </summary>
        void TweenChange(Vector3 position, Vector3 forward)
        {
            var pos = AppMap.Instance.me.GoBase.transform.position;
            pos.y = 1;
            var tf = forward;
            tf.y = 1;

            float lengrth = Vector3.Distance(pos, tf);
            guideArrowGo.transform.position = Vector3.Lerp(pos, tf, 2f / lengrth);

            pos = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(pos);
            tf = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(tf);

            // Cross(up, dir).z equals -dir.x, so a target to the left on screen keeps the plain
            // angle from up and a target to the right gets 360 minus it: straight right gives 270,
            // straight left 90, straight up 360, the same as 0.
            Vector3 dir = tf - pos;
            Vector3 cross_dir = Vector3.Cross(Vector2.up, dir);        //求叉积 判断左右两边
            float targetAngle = 0;
            if (cross_dir.z > 0)
            {
                targetAngle = Vector2.Angle(Vector2.up, dir);
            }
            else
            {
                targetAngle = 360 - Vector2.Angle(Vector2.up, dir);
            }
            guideArrowGo.transform.eulerAngles = MapControl.Instance.MyCamera.MainCamera.transform.eulerAngles;

            // A fixed 55 degrees is added to the screen angle before it is written to the child's
            // local z.
            Vector3 locAngle = guideChild.transform.localEulerAngles;
            locAngle.z = targetAngle + 55;
            guideChild.transform.localEulerAngles = locAngle;
        }

        /// <summary>
        /// Shared arrow, its HUD text and its first child; created by CheckShowArrow or
        /// CheckGuideArrow and destroyed in OnDestroy. The text is shown and hidden together with
        /// the arrow.
        /// </summary>
        GameObject guideArrowGo;
        GameObject guideArrowText;
        GameObject guideChild;

        //光效
        GameObject _guideEffectGameObject;

        /// <summary>
        /// Shows the arrow and aims it at _guidePos when that is non-zero, creating it on first
        /// use, or hides it when it is zero. Zero is the no-target marker, so a guide target at the
        /// world origin cannot be shown.
        /// </summary>
        private void CheckGuideArrow()
        {
            if (_guidePos != Vector3.zero)
            {
                if (guideArrowGo == null)
                {
                    guideArrowGo = Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject());
                    guideChild = guideArrowGo.transform.GetChild(0).gameObject;
                    guideArrowText = HudView.Instance.AddItem("GO", guideArrowGo.transform, HudView.Type.Text, 15, new UnityEngine.Vector3(0, -2));
                }
                else if (!guideArrowGo.activeSelf)
                {
                    guideArrowGo.SetActive(true);
                    guideArrowText.SetActive(true);

                }

                TweenChange(transform.position, _guidePos); 
            }
            else
            {
                if (guideArrowGo != null && guideArrowGo.activeSelf)
                {
                    guideArrowGo.SetActive(false);
                    guideArrowText.SetActive(false);
                }
            }
        }


        private void Roll()
        {
            if (!MapMode.InStory &&
                !MapMode.DisableInput &&
                !UICamera.isOverUI &&
                !GetMeVo().IsNoMove())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    isMove = true;

                    touchPosition = Input.mousePosition;

                    time = Time.time;

                    if (_isLastTouchUp)
                    {

                        if ((Time.time - _lastTouchUpTime) > MAX_DOUBLE_CLICK_TIME)
                        {

                            _isLastTouchUp = false;

                            return;

                        }

                        Vector2 dis = touchPosition - _lastTouchUpPosition;
                        float disSqrMagnitude = dis.sqrMagnitude;
                        if (disSqrMagnitude >= MAX_DOUBLE_CLICK_DISTANCE)
                        {

                            _isLastTouchUp = false;

                            return;

                        }

                        isMove = false;

                        Vector2 myScreenPos = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(this.gameObject.transform.position);

                        Vector2 disScreen = touchPosition - myScreenPos;

                        float moveAngle = Directions.GetAngleByVector2(disScreen);

                        SkillController.moveAngle = moveAngle;

                        SkillController.RequestUseSkill(8);

                        return;

                    }

                }
                else if (isMove && Input.GetMouseButton(0))
                {


                    Vector2 screenVector = (Vector2)Input.mousePosition - touchPosition;

                    if (screenVector.sqrMagnitude > 20000 && (Time.time - time) < 0.2f)
                    {

                        isMove = false;

                        float angle = Directions.GetAngleByVector2(screenVector);

                        SkillController.moveAngle = angle;

                        SkillController.RequestUseSkill(8);

                        return;

                    }
                }

                if (Input.GetMouseButtonUp(0))
                {

                    if ((Time.time - time) < MAX_CLICK_TIME)
                    {

                        _lastTouchUpPosition = Input.mousePosition;

                        _isLastTouchUp = true;

                        _lastTouchUpTime = Time.time;

                    }

                }

            }

        }

        private bool isMove = false;

        private float time = 0;

        private Vector2 touchPosition;

        private Vector2 _lastTouchUpPosition;

        private bool _isLastTouchUp = false;

        private float _lastTouchUpTime;

        private float MAX_DOUBLE_CLICK_TIME = 0.8f;

        private float MAX_CLICK_TIME = 0.3f;

        private float MAX_DOUBLE_CLICK_DISTANCE = 10000f;

        /// <summary>
        /// Earliest Time.time for the next position send on rideable maps; shared by both sync
        /// blocks in Execute.
        /// </summary>
        private float _curSyncTime;

        /// <summary>
        /// Last grid position passed to SendRolePoint; a send happens only when the truncated
        /// position differs from it.
        /// </summary>
        private ushort sendx;
        private ushort sendy;


        /// <summary>
        /// Seconds between position sends on maps with can_ride set.
        /// </summary>
        private const float CITY_POSITION_SYNC_INTERVAL = 0.25f;
        /// <summary>
        /// Handles clicks and pending hits before the base update, then syncs the grid position.
        /// </summary>
        protected override void Execute()
        {
            MouseClick();

            CheckHit();

            // Unity's overloaded == treats a destroyed component as null, so once this component
            // has been destroyed the base update and sync are skipped.
            if (this == null)
            {
                return;
            }

            base.Execute();

            // On rideable maps a send is attempted at most every 0.25 s, and the early return also
            // skips the ContendBoss block; on other maps it runs every frame. The cast truncates:
            // x = 10.0 gives 16.07 and sends 16.
            if (MapParser.Instance.NeedSyn)
            {
                SysMapVo mapVo = MapParser.Instance.MapVo;
                if (mapVo != null && mapVo.can_ride)
                {
                    if (Time.time < _curSyncTime)
                        return;
                }

                _curSyncTime = Time.time + CITY_POSITION_SYNC_INTERVAL;

                //同步位置
                ushort posX = (ushort)((transform.position.x) * 1.6070609f);

                ushort posY = (ushort)((transform.position.z) * 1.6070609f);



                // Only a changed grid cell is sent, so standing still sends nothing.
                if (sendx != posX || sendy != posY)
                {
                    MapMode.Instance.SendRolePoint(posX, posY);
                    sendx = posX;
                    sendy = posY;
                }

                
            }



			

            // Same sync for the ContendBoss teammate-robot case. If both blocks run in one frame,
            // the second finds sendx and sendy already equal and sends nothing more; on rideable
            // maps the _curSyncTime just set makes it return.
            if (ContendBossMode.Instance.isContendBoss() && ContendBossMode.Instance.IsTeammateRobot())
            {
                SysMapVo mapVo = MapParser.Instance.MapVo;
                if (mapVo != null && mapVo.can_ride)
                {
                    if (Time.time < _curSyncTime)
                        return;
                }

                _curSyncTime = Time.time + CITY_POSITION_SYNC_INTERVAL;

                //同步位置
                ushort posX = (ushort)((transform.position.x) * 1.6070609f);

                ushort posY = (ushort)((transform.position.z) * 1.6070609f);

                if (sendx != posX || sendy != posY)
                {
                    MapMode.Instance.SendRolePoint(posX, posY);
                    sendx = posX;
                    sendy = posY;
                }
            }
        }

        /// <summary>
        /// Acts on a left-button release over the scene, unless over UI or
        /// ClickEventHandler.monseClickEnable() is true. A hit named mount is swapped for the first
        /// child of its parent, and only names containing an underscore are looked up in AppMap as
        /// displays.
        /// </summary>
        private void MouseClick()
        {
            if (UICamera.isOverUI) return;
            if (!ClickEventHandler.monseClickEnable() && Input.GetMouseButtonUp(0))
            {
                if (MapMode.InStory)
                {
                    return;
                }

                if (object.ReferenceEquals(Camera.main, null))
                {
                    return;
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    GameObject hitObj = hit.transform.gameObject;
                    if (hitObj.name=="mount")
                    {
                        hitObj = hitObj.transform.parent.GetChild(0).gameObject;
                    }
                    if (hitObj.name.IndexOf("_", StringComparison.Ordinal) != -1)
                    {
                        BaseDisplay display = AppMap.Instance.GetDisplay(hitObj.name);

                        if (display == null)
                        {
                            DoClickGroundMove();
                            return;
                        }
                        // Clicking the hero itself does nothing.
                        if (display is MeDisplay)
                        {

                        }
                        else if (display is PlayerDisplay || display is MonsterDisplay)
                        {
                            // Players and monsters go to ClickEventHandler, and NPCs cancel the
                            // guide state and walk there through AutoRoad; any other display, or a
                            // name AppMap does not know, becomes a ground move.
                            ClickEventHandler.Call(display);
                        }
                        else if (display is NpcDisplay)
                        {
                            GuideScriptManager.Instance.CacelGuideState();
                            AutoRoad.intance.moveTo(display);
                        }
                        else
                        {
                            DoClickGroundMove();
                        }
                    }
                    else
                    {
                        // A hit whose name has no underscore clears the saved clicker before the
                        // ground move.
                        ClickEventHandler.SaveClicker(null);
                        DoClickGroundMove();
                    }
                }
                else
                {
                    // A click that hits no collider also closes the role menu before the ground
                    // move.
                    MainView.Instance.CloseRoleMenu();
                    DoClickGroundMove();
                }
            }
        }

        /// <summary>
        /// Time the cannot-path message was last shown, limiting it to once per 0.8 s.
        /// </summary>
        private float _lastClickGroundTime;

        /// <summary>
        /// Turns a click into a walk target. The click is consumed without moving on the
        /// isFengYunBang map, under isMissionProtect, during a scene change, with input disabled,
        /// while the bottom-right icons are visible (they are hidden instead), or in team follow.
        /// </summary>
        private void DoClickGroundMove()
        {
            if (MapParser.Instance.isFengYunBang)
            {
                return;
            }

            if (isMissionProtect || Singleton<MapMode>.Instance.IsChangingScene || MapMode.DisableInput)
                return;



            MainTopRightView.Instance.HidePopMenu();
            Singleton<MainBottomView>.Instance.ResetSoundGrid();

            if (Singleton<GuideView>.Instance.IsOpened)
            {
                Singleton<GuideView>.Instance.CloseView();
            }

            if (!Singleton<MainBottomRightView>.Instance.IsHideIcon)
            {
                Singleton<MainBottomRightView>.Instance.Hide();
                return;
            }

            //检查队伍跟随状态
            if (MeVo.instance.CheckTeamFollowState())
            {
                return;
            }

            // The screen point and the plane data go to CalPlaneLineIntersectPoint and only the
            // result's x and z are used; the tile check takes them scaled by 1.6070609 and
            // truncated, and a blocked tile gives no move.
            Vector3 groundPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            groundPos = Singleton<Assets.Scripts.com.game.module.MapView.SubCurMapView>.Instance.CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, MapParser.Instance.FarLayer1.forward, groundPos);
            int posx = (int)(groundPos.x * 1.6070609f);
            int posy = (int)(groundPos.z * 1.6070609f);
            if (MapParser.Instance.isCanMoveByTile(posx, posy))
            {

                // While AutoRoad is routing or half-auto battle is on, the message appears when
                // more than 0.8 s have passed since the last one; when it is not shown, the move
                // coroutine starts as in the normal case.
                if ((AutoRoad.intance.isRoading || Singleton<BattleMode>.Instance.IsHalfAutoSystem) &&
                    (Time.time - _lastClickGroundTime > 0.8f)) //0.8秒内点击地面一次提示战斗中不能寻路
                {
                    MessageManager.Show(LanguageManager.GetWord("MeControler_100"));
                    _lastClickGroundTime = Time.time;
                }
                else
                {
                    CoroutineManager.StartCoroutine(WaitToMove(new Vector3(groundPos.x, 0, groundPos.z)));
                }
            }
            if (Singleton<GuideView>.Instance.IsOpened && !com.game.module.Guide.GuideScriptManager.Instance.Isforce)
            {
                Singleton<GuideView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Stops GuaJi and AutoRoad routing, then makes up to 11 attempts 0.3 s apart to hand the
        /// point to AutoRoad once the hero's controller exists and isCanMove() is true; if that
        /// never happens, the coroutine ends after about 3.3 s without moving.
        /// </summary>
        private IEnumerator WaitToMove(Vector3 pos)
        {
            int n = 0;

            TaskUtil.StopGuaJi();
            AutoRoad.intance.isRoading = false;
            while (n <= 10)
            {

                n++;

                ActionControler meActionController = MeVo.instance.Controller;

                if (meActionController != null && meActionController.isCanMove())
                {
                    AutoRoad.intance.moveTo(MeVo.instance.Controller, pos);
                    yield break;
                }
                else
                {
                    yield return new WaitForSeconds(0.3f);
                    continue;
                }
            }
        }

        private void showCursor(Vector3 pos)
        {
            Vector3 final = pos;
            final.y = this.transform.position.y;
            final.z = 0;
            EffectMgr.Instance.CreateMainEffect("20002", final);
        }

        /// <summary>
        /// When ClickEventHandler reports a pending hit, walking stops before the handler's Call
        /// runs.
        /// </summary>
        private void CheckHit()
        {
            if (!ClickEventHandler.IsHit()) return;
            StopWalk();
            ClickEventHandler.Call();
        }

        private void ClickPoint(float x, float y)
        {
            Vector3 pos = this.transform.position;
            if (x > pos.x) //右
            {
                Target.x = x - 0.5f;
            }
            else if (x < pos.x) //左
            {
                Target.x = x + 0.5f;
            }
            if (y > pos.z) //下
            {
                Target.y = y - 0.5f;
            }
            else if (y < pos.z) //上
            {
                Target.y = y + 0.5f;
            }
        }


        /// <summary>
        /// Mount timer upkeep before the base move: while walking in LOGICAL_RUN or LOGICAL_WALK
        /// with no scene or awake change under way, MountReset runs only if auto-ride is on; every
        /// other case, including not walking, calls MountResetTime.
        /// </summary>
        protected override void Move()
        {
            if (this.IsWalking && ACTControler != null)
            {
                if (this.ACTControler.State == ACTState.LOGICAL_RUN ||
                    this.ACTControler.State == ACTState.LOGICAL_WALK)
                {
                    if (!Singleton<MapMode>.Instance.IsChangingScene && !Singleton<FightAwakeMode>.Instance.isReayChange)
                    {
                        if (Singleton<MountMode>.Instance.isAutoRideMount)
                        {
                            MountMode.Instance.MountReset();
                        }
                    }
                    else
                    {
                        //换地图重置挂机上马倒计时
                        MountMode.Instance.MountResetTime();
                    }
                }
                else
                {
                    //换地图重置挂机上马倒计时
                    MountMode.Instance.MountResetTime();
                }
            }
            else
            {
                //换地图重置挂机上马倒计时
                MountMode.Instance.MountResetTime();
            }
            base.Move();
        }

        /// <summary>
        /// Target is a Vector2 whose y holds world z. Within 0.01 on both axes the current point is
        /// reached: with no joystick or key held, or during a story, MoveFromPath takes the next
        /// point and walking stops when there is none; while input is held the hero keeps stepping.
        /// </summary>
        protected override void MoveForward()
        {
            if (System.Math.Abs(this.transform.position.x - Target.x) < 0.01f &&
                System.Math.Abs(this.transform.position.z - Target.y) < 0.01f)
            {
                if ((!NGUIJoystick.IsPressed && !IsPressedMoveButton) || MapMode.InStory)
                {
                    if (!MoveFromPath(this))
                    {
                        StopWalk();
                    }
                }
                else
                {
                    Forward();
                }
            }
            else
            {
                Forward();
            }
        }

        /// <summary>
        /// Each step resets the AI sleep timer, ends meditation at most once every 5 s (closing the
        /// view if open, otherwise asking MeditationControl to stop) and checks for an arrival
        /// story.
        /// </summary>
        protected override void Forward()
        {
            base.Forward();

            MeAiController.ResetSleepTime();

            if (Singleton<MeditationMode>.Instance.IsOnMeditation && Time.time > nextStopTime)
            {
                nextStopTime = Time.time + 5;
                if (Singleton<MeditationView>.Instance.IsOpened)
                {
                    Singleton<MeditationView>.Instance.CloseView();
                }
                else
                {
                    Singleton<MeditationControl>.Instance.CallStopMeditation();
                }
            }

            PlayHeroArriveStory();
        }
        private float nextStopTime;
        private bool _PlayHeroArriveStoryPlaying = false;
        /// <summary>
        /// On maps where MapControl allows a copy story, the hero's grid position goes to
        /// StoryControl. A started story sets InStory, turns monster AI off and hides MainView
        /// until the callback runs; when none starts, the callback is called directly and does
        /// nothing unless an earlier story is still marked as playing.
        /// </summary>
        private void PlayHeroArriveStory()
        {
            //情景动画
            if (MapControl.Instance.CanPlayCopyStory(MapParser.Instance.MapId))
            {
                Vector2 pos = new Vector2(transform.position.x * 1.6070609f, transform.position.z * 1.6070609f);
                if (StoryControl.Instance.PlayHeroArriveStory(MapParser.Instance.MapResouceId, pos, PlayHeroArriveStoryCallback))
                {
                    _PlayHeroArriveStoryPlaying = true;
                    MapMode.InStory = true;
                    MonsterMgr.CanSetAi = false;
                    if (MainView.Instance.gameObject)
                    {
                        MainView.Instance.gameObject.SetActive(false);
                    }

                }
                else
                {
                    PlayHeroArriveStoryCallback();
                }
            }

        }

        /// <summary>
        /// Undoes PlayHeroArriveStory's changes once per started story; if MainView's GameObject is
        /// gone, the view is reopened through OpenView instead.
        /// </summary>
        private void PlayHeroArriveStoryCallback()
        {
            if (_PlayHeroArriveStoryPlaying)
            {
                _PlayHeroArriveStoryPlaying = false;
                MapMode.InStory = false;
                if (MainView.Instance.gameObject)
                {
                    MainView.Instance.gameObject.SetActive(true);
                }
                else
                {
                    MainView.Instance.OpenView();
                }
                MonsterMgr.CanSetAi = true;
            }
        }

        /// <summary>
        /// The empty override means the base class Logic body does not run through this call for
        /// the hero.
        /// </summary>
        protected override void Logic()
        {

        }

        /// <summary>
        /// Drops the barrier target and the convoy path, so guidance restarts with a fresh pick and
        /// search; the arrow itself is not hidden here.
        /// </summary>
        internal void Clear()
        {
            
            _currentGuideBarrier = null;
            convoyGuidePaths.Clear();
        }

        private const string WALK_SOUND = "1000";

        private uint addMP;

        private float nextCheckTime;

        /// <summary>
        /// Calls SkillMode's auto HP/MP check at most once per second; Render drives it each frame.
        /// </summary>
        private void CheckAutoEatHpMp()
        {
            if (Time.time > nextCheckTime)
            {
                nextCheckTime = Time.time + 1;
                Singleton<SkillMode>.Instance.CheckAutoEatHpMp();
            }

        }
        /// <summary>
        /// When true, ground clicks do not start a move.
        /// </summary>
        public bool isMissionProtect = false;

    }
}
