/*
 * Makes a maid follow its master's display. Start picks the animation set, caches the master
 * transform and notes whether the master is the local player. Update then decides every 0.5 s
 * whether to walk toward the master (when 3 units or more away) or to stand, and on every frame it
 * teleports the maid through ReturnToMaster once the horizontal gap reaches FLY_MAX_DISTANCE.
 * ReturnToMaster places the maid either at caller-given coordinates or at a path node near the
 * master, then stops walking, plays the smoke effect only for the local player's maid and clears
 * skill effects. If there is no master display at Start, the controller does nothing.
 */
using System;
using Com.Game.Module.Character;
using com.game;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using UnityEngine;
using com.game.module.effect;
using com.elrinia.bases.display.controler;

namespace com.elrinia.bases.controller
{
    public class MaidAiController : AiControllerBase
    {
        public MaidVo maidVo;

        public BaseControler baseControler;

        public ActionMgr actionMgr;

        public ActionControler ActionController;

        /// <summary>
        /// Sum of frame deltas. It is only ever added to in this class, so the 0.01 s gate in
        /// Update holds back only the earliest frames.
        /// </summary>
        private float timeInterval = 0;
        /// <summary>
        /// Time.time at which the next walk-or-stand decision is due. It starts at 0, so the first
        /// Update makes one at once.
        /// </summary>
        private float _curSyncTime;
        private const float ELF_POSITION_SYNC_INTERVAL = 0.5f;// 小精灵位置同步的间隔
        private PlayerVo _maidVo = null;
        private MaidVo _meVo = null;
        private PlayerVo _masterVo = null;
        private bool isMyMaid = false;
        /// <summary>
        /// Set only in Start. While it is null, Update returns immediately; ReturnToMaster with
        /// sync false reads it, so that call needs a master as well.
        /// </summary>
        private Transform _master = null;
        /// <summary>
        /// Horizontal (x/z) distance at which Update stops walking and teleports instead.
        /// </summary>
        public const float FLY_MAX_DISTANCE = 8f;   // 瞬移距离
        private float _waitTime = 0f;   // 停留时间
        public bool Move = false;
        private int _currentMapType = 0; // 当前地图类型

        void Start()
        {
            ActionController.ACTControler.InitAnimation("100001");
            if(maidVo.MasterDisplay != null)
                _master = maidVo.MasterDisplay.GoBase.transform;
            // Decides whether ReturnToMaster plays the smoke effect.
            isMyMaid = maidVo.MasterVo is MeVo;
        }
        public void SetMoveSpeed(uint speed)
        {
            if (ActionController != null)
                ActionController.MoveSpeed = (int)speed;
        }
        
 
        void Update()
        {
          
            if (_master == null)
            {
                return;
            }
            timeInterval += Time.deltaTime;

            if (timeInterval < 0.01f)
            {
                return;
            }

            if (Time.time >= _curSyncTime)
            {
                _curSyncTime = Time.time + ELF_POSITION_SYNC_INTERVAL;
                UInt16 px = (UInt16)(transform.position.x * 1.6070609f);
                UInt16 py = (UInt16)(transform.position.z * 1.6070609f);

                // Full 3D distance, unlike the x/z-only teleport check below. For example, 2 units
                // apart horizontally with a 2.5 height difference gives about 3.2, which is enough
                // to walk.
                float dis = Vector3.Distance(transform.position,
                    maidVo.MasterDisplay.GoBase.transform.position);
                //主角移动，女仆才移动
                if (AppMap.Instance.me != null && dis >= 3.0f)
                {
                    // Walks only while the local player exists and the master is at least 3 units
                    // away. MoveTo gets the master's x and z as its target and the IDLE state is
                    // set alongside the move, whereas STAND is used when the maid stays put.
                    Move = true;
                    ActionController.MoveTo(maidVo.MasterDisplay.GoBase.transform.position.x,maidVo.MasterDisplay.GoBase.transform.position.z);
                    ActionController.ACTControler.SetState((int)EnumAnimatorType.IDLE);
                }
                else
                {
                    Move = false;
                    ActionController.ACTControler.SetState((int)EnumAnimatorType.STAND);
                }

            }

            var lenX = transform.position.x - _master.position.x;
            var lenZ = transform.position.z - _master.position.z;
            var sqrt = Mathf.Sqrt(lenX * lenX + lenZ * lenZ);
            // Example: offsets of 6 and 6 give about 8.49, so the maid teleports; offsets of 3 and
            // 4 give 5, so it only walks at the next 0.5 s decision.
            if (sqrt >= FLY_MAX_DISTANCE)
            {
                ReturnToMaster();
                return;
            }
        }

        /// <summary>
        /// 瞬移回主人旁边
        /// </summary>
        public void ReturnToMaster(bool sync = false, float x = 0, float y = 0)
        {
            // With sync set, the given x and y go straight to Pos; otherwise a path node near the
            // master is looked up.
            if (sync)
            {
                ActionController.Me.Pos(x, y);
            }
            else
            {
                // The master's x/z is scaled by 1.6070609 for checkNode, and the node's
                // coordinates are scaled back by 0.62225395, about the reciprocal (1.6070609 ×
                // 0.62225395 ≈ 1).
                var sss = new Vector2(_master.position.x * 1.6070609f, _master.position.z * 1.6070609f);
                var AutoNode = com.game.autoroad.AutoRoad.intance.GetAstar().checkNode(sss, 4);
                // When no node is found the maid stays where it is, but the stop, effect and
                // cleanup below still run.
                if (AutoNode != null)
                {
                    ActionController.Me.Pos(AutoNode.x * 0.62225395f, AutoNode.y * 0.62225395f);
                }
            }
            
            _waitTime = 0f;
            ActionController.StopWalk(true);
            var displayer = ActionController.Me as MaidDisplay;
            if (displayer != null && isMyMaid == true)
            {
                displayer.ShowReliveEffect();//出现烟雾闪现
            }
            SkillController SkillController = ActionController.SkillController;
            EffectMgr.Instance.Clear(SkillController);
        }
    }
}
