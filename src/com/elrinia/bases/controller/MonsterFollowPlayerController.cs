/*
 * Keeps a non-boss monster trailing its master player while the monster's AI is not running.
 * Update acts only after at least 0.6 seconds have built up and only if the master has moved since
 * the last recorded position. It then measures the flat x/z distance between them. Within 2.5
 * units it at most turns the monster to match the master's facing. Further away it moves straight
 * to a reachable random point behind the master, and if none is found it follows an A* path to the
 * master. Start reads monsterAi and playerVo, so both must be assigned before it runs.
 */
using UnityEngine;
using com.game;
using com.game.utils;
using com.elrinia.bases.display.character.state;
using com.game.manager;
using com.game.module.map;
using com.elrinia.bases.display.controler;
using com.game.vo;
using com.game.autoroad;
using System.Collections.Generic;
using PCustomDataType;

namespace com.elrinia.bases.controller
{
    class MonsterFollowPlayerController : MonoBehaviour
    {
        public MonsterAiController monsterAi;
        public PlayerVo playerVo;
        private ActionControler MeController;
        private Transform _master;
        private MonsterVo _meEnemyVo;
        /// <summary>
        /// Built up from frame time and reset only when a move or a turn is issued, so once 0.6 s
        /// has passed every later frame checks again until one of those happens.
        /// </summary>
        private float _waitTime = 0f;
        float WAIT_INTERVAL = 0.6f;

        // 离主人超过2.5米，就跟上
        public const float MAX_DISTANCE = 2.5f;

        // 在原地等待停留超时的时间，进行角度平滑
        public const float SMOOTH_ANGLE_TIME = 5.0f;

        // 广播时主角坐标
        Vector3 _lastMasterPosition = new Vector3();

        float _lastSmoothAngleTime = 0f;

        void Start()
        {
            _master = playerVo.Controller.transform;
            MeController = monsterAi.MeController;
            _meEnemyVo = MeController.Me.GetVo() as MonsterVo;

        }

        void Update()
        {

            if (monsterAi == null || monsterAi.IsRunAI) return;
            if (!_master) return;

            // 副本演出时不追寻
            if (MapMode.InStory) return;

            // boss类型不跟随
            if (_meEnemyVo.MonsterVO.type == 2) return;

            //怪物死亡不跟随
            if (_meEnemyVo.CurHp <= 0) return;

            _waitTime += Time.deltaTime;
            if (_waitTime < WAIT_INTERVAL)
            {
                return;
            }

            // 主人没动，停止跟随
            if (_lastMasterPosition == _master.position) return;

            // 离主人很近时，不需要寻路，原地平滑一下角度
            float xGap = transform.position.x - _master.position.x;
            float zGap = transform.position.z - _master.position.z;
            // Height is ignored: a gap of x 2 and z 1.5 gives 2.5, which is not below
            // MAX_DISTANCE, so the monster follows.
            float distanceToPlayer = Mathf.Sqrt(xGap * xGap + zGap * zGap);

            if ( distanceToPlayer < MAX_DISTANCE)
            {
                // 5秒角度平滑,且怪不在移动
                // 玩家也停下的时候，怪才能平滑，防止抖动过大
                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME && MeController.ACTControler.State == ACTION_TYPE.NONE
                    && playerVo.Controller != null && playerVo.Controller.ACTControler.State == ACTION_TYPE.NONE)
                {
                    // Runs at most once every 5 seconds and only while both monster and player are
                    // idle; if it doesn't run, the recorded master position stays the same.
                    MeController.SmoothAngleChangeByAngle((int)_master.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;

                    // 更新广播点和等待时间
                    _lastMasterPosition = _master.position;
                    _waitTime = 0f;
                }

                // 离的很近不跟随
                return;
            }

            // Barriers stay unlocked through the reachability test and the path search and are
            // locked again at the end; no return sits between the two calls.
            MapParser.Instance.UnLockAllBarrier(true);

            Vector3 dest = GetCanGoDest();

            // A zero vector means no sampled point was reachable, so the A* fallback runs.
            if( dest != Vector3.zero )
            {
                _lastMasterPosition = _master.position;
                MeController.MoveTo(dest.x, dest.z, null);
                _waitTime = 0f;
            }
            else
            {
                // Both ends are scaled by the same factor into the pathfinder's space, using only
                // x and z.
                Vector2 current = new Vector2(transform.position.x * 1.6070609f, transform.position.z * 1.6070609f);
                Vector2 target = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);

                List<Vector2> path = AutoRoad.intance.GetAstar().FindPath(current, target);

                // On a null or empty path nothing is issued and the timer is not reset, so the
                // next frame tries again.
                if (path != null && path.Count > 0)
                {
                    List<PPath> conversionPath = new List<PPath>();
                    for (int i = 0; i < path.Count; i++)
                    {
                        PPath point = new PPath();
                        // Each point is converted back to map units and truncated to ushort for
                        // PPath.
                        point.x = (ushort)((path[i].x + 0.5f) * 100f * 0.62225395f);
                        point.y = (ushort)((path[i].y + 0.5f) * 100f * 0.62225395f);
                        conversionPath.Add(point);
                    }
                    MeController.SetMovePath(conversionPath);

                    _lastMasterPosition = _master.position;
                    _waitTime = 0f;
                }
            }

            MapParser.Instance.UnLockAllBarrier(false);
        }

        /// <summary>
        /// Tries up to 20 candidates 1.5 to 2.0 units from the master (MAX_DISTANCE times 0.6 to
        /// 0.8). It returns the first one that checkCanGo accepts from the monster's current
        /// position, or Vector3.zero if none passes.
        /// </summary>
        private Vector3 GetCanGoDest()
        {
            Vector3 Pos = transform.position;

            int count = 20;
            while (count > 0)
            {
                float distance = UnityEngine.Random.Range(0.6f, 0.8f) ;
                count--;
                float angle = 0f;

                // The first five tries use a negative angle, which makes RotateTowards turn away
                // from the master's right, toward behind-left; the other fifteen turn from
                // straight behind toward the right by up to 90 degrees.
                if (count < 15)
                    angle = UnityEngine.Random.Range(-0.0f, 1f);
                else
                    angle = UnityEngine.Random.Range(-1f, 0f);

                Vector3 dir = Vector3.RotateTowards(-_master.forward, _master.right, angle * Mathf.PI / 2, 1);
                dir = dir.normalized;
				Vector3 pos = _master.position +dir * MAX_DISTANCE * distance;

                if (AutoRoad.intance.GetAstar().checkCanGo(Pos.x, Pos.z, pos.x, pos.z))
                {
                    return pos ;
                }
            }
            return Vector3.zero;
        }
    }
}
