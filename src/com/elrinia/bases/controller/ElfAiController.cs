/*
 * Drives the player's elf companion. During a convoy, every frame, it measures how far the line
 * from the player's point to the convoy object passes from the origin, and publishes the convoy
 * position. Only for the elf whose Id matches the local player, once per second, it sends its
 * scaled position when that changed and moves toward the player through AutoRoad. During a convoy
 * the move is gated by the distance: 12 on map 10000 and 16 elsewhere. Beyond it a message is
 * shown and ToElfPoint is set; within 10 that flag and auto-go-to are cleared.
 */
using Com.Game.Module.SystemSetting;
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.module.battle;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.autoroad;
using com.game.manager;
using com.game.module.Convoy;
using com.game.Public.Message;
using com.elrinia.bases.display.controler;

namespace com.elrinia.bases.controller
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    class ElfAiController : AiControllerBase
    {
        private float timeInterval;
        public ActionControler ActionController;
        public ElfVo ElfVo;
        /// <summary>
        /// The next Time.time at which the sync block may run; starting at 0 lets the first
        /// eligible frame sync.
        /// </summary>
        private float _curSyncTime = 0;
        private GameObject Convoy;
        public bool Move = false;
        private float far;
        private const float ELF_POSITION_SYNC_INTERVAL = 1f;
        /// <summary>
        /// The last scaled coordinates sent; both start at 0.
        /// </summary>
        private float sendx=0;
        private float sendy;
        SysMapVo info;
        void Start()
        {
            if (ActionController != null)
            {
                
                ActionController.MoveSpeed = 3000;
                // If no object of that name exists, Find returns null and the convoy distance and
                // ElfPoint updates are skipped.
                Convoy = GameObject.Find("ElfDisplay");
            }
        }
        /// <summary>
        /// Distance from the fixed point (0,0,0) to the line through the two points, by Pythagoras
        /// on the projection. E.g. (3,0,4) and (3,0,0): |vec1| = 5, the projection length is 4, so
        /// sqrt(25 − 16) = 3.
        /// </summary>
        public static float DisPoint2Line(Vector3 linePoint1, Vector3 linePoint2)
        {
            Vector3 point = new Vector3(0f, 0f, 0f);

            Vector3 vec1 = point - linePoint1;
            Vector3 vec2 = linePoint2 - linePoint1;
            Vector3 vecProj = Vector3.Project(vec1, vec2); //得到垂足，即距离最近的点

            float dis = Mathf.Sqrt(Mathf.Pow(Vector3.Magnitude(vec1), 2) - Mathf.Pow(Vector3.Magnitude(vecProj), 2));
            return dis;
        }

        void Update()
        {
            if (Convoy != null && ConvoyMode.Instance.IsConvoying)
            {
                // far is only refreshed here, so outside a convoy it keeps its last value.
                far = DisPoint2Line(MeVo.instance.PointPos, Convoy.transform.localPosition);
            }
            // Runs for every elf, before the ownership check below.
            if (AppMap.Instance.me != null && this.transform.position != AppMap.Instance.me.GoBase.transform.position)
            {
                if (ConvoyMode.Instance.IsConvoying && Convoy != null)
                {
                    ConvoyMode.Instance.ElfPoint = Convoy.transform.localPosition;
                }
            }

            if (ElfVo.Id != MeVo.instance.Id)
            {
                return;
            }
            // timeInterval only grows, so after 0.01 s in total this gate passes every frame.
            timeInterval += Time.deltaTime;
            
            if (timeInterval < 0.01f)
            {
                return;
            }
            if (Time.time >= _curSyncTime)
            {
                _curSyncTime = Time.time + ELF_POSITION_SYNC_INTERVAL;
                // Scaled and truncated by the ushort cast: x = 10 gives 16.07, which becomes 16.
                float x = (ushort)(transform.position.x * 1.6070609f);
                float y = (ushort)(transform.position.z * 1.6070609f);
                // Only changed coordinates are sent, so an elf that stays still sends nothing.
                if(sendx!= x || sendy!= y)
                {
                    MapMode.Instance.SendElfPoint((ushort)x, (ushort)y);
                    sendx = x;
                    sendy = y;
                }
                
                
                if (AppMap.Instance.me != null && this.transform.position != AppMap.Instance.me.GoBase.transform.position)
                {
                    if (ConvoyMode.Instance.IsConvoying)
                    {
                        if (MeVo.instance.mapId == 10000)
                        {
                            // E.g. far 11 while not stopped moves the elf; far 13 shows the
                            // message and sets ToElfPoint. At exactly 12 it moves, or shows the
                            // message if the convoy is stopped.
                            if (!ConvoyMode.Instance.isStop && far <= 12f)
                            {
                                Move = true;
                                AutoRoad.intance.moveTo(ActionController, AppMap.Instance.me.GoBase.transform.position, 1);
                            }
                            else if (far >= 12f)
                            {
                                MessageManager.Show(LanguageManager.GetWord("ConvoyMode_200"));
                                ConvoyMode.Instance.ToElfPoint = true;
                            }

                            // Cleared only within 10, so between 10 and 12 ToElfPoint keeps its
                            // previous value.
                            if (far <= 10f)
                            {
                                BattleView.Instance.isAutoGoTo = false;
                                ConvoyMode.Instance.ToElfPoint = false;
                            }
                        }
                        else
                        {
                            if (!ConvoyMode.Instance.isStop && far <= 16f)
                            {
                                Move = true;
                                AutoRoad.intance.moveTo(ActionController, AppMap.Instance.me.GoBase.transform.position, 1);
                            }
                            else if (far >= 16f)
                            {
                                MessageManager.Show(LanguageManager.GetWord("ConvoyMode_200"));
                                ConvoyMode.Instance.ToElfPoint = true;
                            }

                            if (far <= 10f)
                            {
                                BattleView.Instance.isAutoGoTo = false;
                                ConvoyMode.Instance.ToElfPoint = false;
                            }
                        }
                    }
                    else
                    {
                        Move = true;
                        // Outside a convoy, the elf heads for the player's base on each sync tick.
                        AutoRoad.intance.moveTo(ActionController, AppMap.Instance.me.GoBase.transform.position, 1);
                    }
                }
                else
                {
                    // Also reached when there is no player, leaving Move false.
                    Move = false;
                }
            }
        }
    }
}
