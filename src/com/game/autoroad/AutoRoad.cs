using System;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using Com.Game.Module.Build;
using PCustomDataType;
using UnityEngine;

namespace com.game.autoroad
{
    /// <summary>
    /// Walks the player by itself: along a path found on the map's tiles to a spot, a figure or
    /// an NPC, crossing to the target's map first when it lies on another one (rolePaths holds
    /// the maps still to cross). Reaching an NPC talks to it.
    /// </summary>
    public class AutoRoad
    {
        public static readonly AutoRoad intance = new AutoRoad();

        private const float TILE_PER_UNIT = 1.6070609f;

        public bool isRoading;
        public List<uint> rolePaths = new List<uint>();

        private AStar astar;
        private MapDataVo astarMap;
        /// <summary>
        /// The walk to go on with once the map of its target is entered.
        /// </summary>
        private RunPathVo pendingPath;
        private MoveEndCallback pendingCallback;
        private bool pendingTalk;

        private AutoRoad()
        {
            Singleton<MapMode>.Instance.dataUpdated += OnMapUpdated;
        }

        /// <summary>
        /// The path finder of the current map (made anew when the map changes).
        /// </summary>
        public AStar GetAstar()
        {
            MapDataVo map = MapParser.Instance.mapDataVo;
            if (astar == null || astarMap != map)
            {
                astarMap = map;
                astar = new AStar(map != null ? map.tiles : new byte[0, 0]);
            }
            return astar;
        }

        /// <summary>
        /// Walks a figure to a world point along a found path, stopping cut tiles short of it.
        /// With straight the figure walks there without looking for a path.
        /// </summary>
        public void moveTo(ActionControler controler, Vector3 target, int cut = 0, MoveEndCallback callback = null, bool isLookAt = false, bool straight = false)
        {
            if (controler == null)
            {
                return;
            }
            Vector3 from = controler.transform.position;
            List<Vector2> tiles = straight ? new List<Vector2>() : GetAstar().FindPath(
                new Vector2(from.x * TILE_PER_UNIT, from.z * TILE_PER_UNIT),
                new Vector2(target.x * TILE_PER_UNIT, target.z * TILE_PER_UNIT));
            List<PPath> paths = new List<PPath>();
            for (int i = 0; i < tiles.Count - cut; i++)
            {
                paths.Add(ToPath(tiles[i].x / TILE_PER_UNIT, tiles[i].y / TILE_PER_UNIT));
            }
            if (cut == 0 || tiles.Count == 0)
            {
                paths.Add(ToPath(target.x, target.z));
            }
            if (paths.Count == 0)
            {
                // already there
                if (callback != null)
                {
                    callback(controler);
                }
                return;
            }
            isRoading = true;
            controler.SetMovePath(paths, o =>
            {
                isRoading = false;
                if (callback != null)
                {
                    callback(o);
                }
            });
        }

        /// <summary>
        /// Walks the player to a figure of this map; with no callback, reaching it acts as a tap
        /// on it (an NPC opens its talk).
        /// </summary>
        public void moveTo(BaseDisplay display, MoveEndCallback callback = null)
        {
            if (display == null || display.GoBase == null || AppMap.Instance.me == null)
            {
                return;
            }
            moveTo(AppMap.Instance.me.Controller as ActionControler, display.GoBase.transform.position, 1, o =>
            {
                if (callback != null)
                {
                    callback(o);
                }
                else
                {
                    ClickEventHandler.Call(display);
                }
            });
        }

        /// <summary>
        /// Walks the player to a waypoint (a spot or a figure, in tiles) on any map: when it is on
        /// another map the player goes there first and the walk goes on after.
        /// With talkToNpc, reaching an NPC without a callback opens its talk.
        /// </summary>
        public void moveTo(RunPathVo vo, MoveEndCallback callback = null, bool talkToNpc = true)
        {
            if (vo == null || AppMap.Instance.me == null)
            {
                return;
            }
            if (vo.MapId != 0 && vo.MapId != MapParser.Instance.MapId)
            {
                pendingPath = vo;
                pendingCallback = callback;
                pendingTalk = talkToNpc;
                rolePaths.Clear();
                rolePaths.Add(vo.MapId);
                isRoading = true;
                Singleton<MapMode>.Instance.changeScene(vo.MapId);
                return;
            }
            BaseDisplay display = vo.GetDisplay();
            if (display != null && (callback != null || talkToNpc))
            {
                moveTo(display, callback);
                return;
            }
            Vector3 target = display != null && display.GoBase != null ? display.GoBase.transform.position
                : new Vector3(vo.x / TILE_PER_UNIT, 0, vo.y / TILE_PER_UNIT);
            moveTo(AppMap.Instance.me.Controller as ActionControler, target, display != null ? vo.cut : 0, callback);
        }

        /// <summary>
        /// Walks the player to an NPC of the NPC table, on whichever map it stands.
        /// </summary>
        public void MoveToNpc(uint npcId, bool talkToNpc = true)
        {
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(npcId);
            if (npc == null)
            {
                return;
            }
            moveTo(new RunPathVo(npc.mapid, 0, 0, npcId.ToString(), RunPathVo.TYPE_NPC), null, talkToNpc);
        }

        /// <summary>
        /// Whether the player stands within two tiles of (x, y) of mapId.
        /// </summary>
        public bool IsTargetPoint(uint mapId, int x, int y)
        {
            if (mapId != MapParser.Instance.MapId || AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
            {
                return false;
            }
            Vector3 pos = AppMap.Instance.me.GoBase.transform.position;
            return Mathf.Abs(pos.x * TILE_PER_UNIT - x) <= 2 && Mathf.Abs(pos.z * TILE_PER_UNIT - y) <= 2;
        }

        public void ClearRoadPath()
        {
            rolePaths.Clear();
            pendingPath = null;
            pendingCallback = null;
            isRoading = false;
        }

        /// <summary>
        /// A server NPC appeared: when the walk waits for it, it goes on to it.
        /// </summary>
        public void CheckMoveToServerNPC(ServerNpcDisplay display)
        {
            if (display == null || pendingPath == null || !pendingPath.IsTZNpc() || pendingPath.targetID != display.GetVo().Id.ToString())
            {
                return;
            }
            pendingPath = null;
            moveTo(display, pendingCallback);
        }

        /// <summary>
        /// Waits until no scene is being entered, then runs callback.
        /// </summary>
        public IEnumerator WaitMove(Action callback)
        {
            while (Singleton<MapMode>.Instance.IsChangingScene || AppMap.Instance.me == null)
            {
                yield return null;
            }
            callback();
        }

        private void OnMapUpdated(object sender, int code)
        {
            if (code != MapMode.UPDATE_CHANGE_SCENE || pendingPath == null)
            {
                return;
            }
            rolePaths.Remove(MapParser.Instance.MapId);
            if (pendingPath.MapId != MapParser.Instance.MapId)
            {
                return;
            }
            RunPathVo vo = pendingPath;
            pendingPath = null;
            if (!vo.IsTZNpc() || vo.GetDisplay() != null)
            {
                moveTo(vo, pendingCallback, pendingTalk);
            }
            else
            {
                pendingPath = vo;
            }
        }

        private static PPath ToPath(float x, float z)
        {
            PPath path = new PPath();
            path.x = (ushort)(x * 100);
            path.y = (ushort)(z * 100);
            return path;
        }
    }
}
