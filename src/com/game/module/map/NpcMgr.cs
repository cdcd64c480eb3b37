/*
 * Queues NPCs sent by the server, per map id, and spawns them one at a time on a throttled tick.
 * addServerNpc appends entries to the list for a map. Once start has been called, execute runs at
 * most every 0.1 seconds: it takes the first entry queued for the current map, drops it from the
 * queue, and creates its display unless one with that id already exists. RemoveNpc takes an NPC
 * off the map and out of the current map's queue, and stop halts ticking and discards every queue.
 * Server NPCs and config-created NPCs share NpcLoadCallback, which turns the loaded model to its
 * configured facing.
 */
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.debug;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Scene;

namespace com.game.module.map
{
    public class NpcMgr : BaseMode<NpcMgr>
    {
        /// <summary>
        /// Minimum gap in seconds between spawns, so ten queued NPCs need about a second to appear.
        /// </summary>
        private float delay
        {
            get { return 0.1f; }
        }
        /// <summary>
        /// Pending server NPCs keyed by map id as a string; execute only drains the list of the
        /// currently loaded map.
        /// </summary>
        private IDictionary<string, IList<DisplayVo>> _serverNpcVoList;
        /// <summary>
        /// Time.time of the last spawn attempt, or of start, measured against delay.
        /// </summary>
        private float _beginTime;
        private bool _isRuning;

        public NpcMgr()
        {
            _serverNpcVoList = new Dictionary<string, IList<DisplayVo>>();
        }

        /// <summary>
        /// 添加需创建的NPC数据
        /// </summary>
        /// <param name="mapId">地图编号</param>
        /// <param name="id">怪物id</param>
        /// <param name="npcId">配置id</param>
        /// <param name="x">坐标x</param>
        /// <param name="y">坐标y</param>
        /// <param name="enterNum">当前进入次数</param>
        public void addServerNpc(string mapId, uint id, uint npcId, float x, float y, uint enterNum)
        {
            NpcVo npcData = new NpcVo()
            {
                Id = id,
                X = x,
                Y = y,
                Type = (int)DisplayType.SERVER_NPC_DISPLAY,
                ModelLoadCallBack = NpcLoadCallback,
            };
            // An empty map id returns after npcData is built but before anything is stored, so
            // that NPC is never queued.
            if (StringUtils.isEmpty(mapId))
            {
                return;
            }
            IList<DisplayVo> currList = null;
            if (_serverNpcVoList.ContainsKey(mapId))
            {
                currList = _serverNpcVoList[mapId];
            }
            else
            {
                currList = new List<DisplayVo>();
                _serverNpcVoList.Add(mapId, currList);
            }
            SysNpcVo monsterConfigData = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcId);
            npcData.NpcId = npcId;
            npcData.currEnterNum = enterNum;
            // The configured enter_num becomes the cap, paired with the current count passed in as
            // enterNum.
            npcData.enterNumMax = (uint)monsterConfigData.enter_num;
            currList.Add(npcData);
        }


        /// <summary>
        /// 删除指定的NPC
        /// </summary>
        /// <param name="id"></param>
        public void RemoveNpc(string id)
        {
            if (StringUtils.isEmpty(id))
            {
                return;
            }
            // Only the current map's queue is searched; an entry queued under another map id stays
            // queued.
            uint mapId = MapParser.Instance.MapId;
            string mapIdStr = mapId.ToString();
            ServerNpcDisplay currNpcDisplay = AppMap.Instance.GetServerNpc(id);
            //如果已在地图上
            if (currNpcDisplay != null)
            {
                AppMap.Instance.remove(currNpcDisplay, true);
            }
            IList<DisplayVo> list = _serverNpcVoList.ContainsKey(mapIdStr) ? _serverNpcVoList[mapIdStr] : null;
            if (list == null)
            {
                return;
            }
            foreach (DisplayVo vo in list)
            {
                if (vo.Id.ToString().Equals(id))
                {
                    // Breaking right after Remove stops the foreach before it continues over the
                    // changed list; only the first entry with a matching id is removed.
                    list.Remove(vo);
                    break;
                }
            }
        }

        /// <summary>
        /// Creates a config NPC at once, bypassing the queue and the delay.
        /// </summary>
        public void CreateNpc(uint id, float x, float y)
        {
            NpcVo vo = new NpcVo()
            {
                Id = id,
                X = x,
                Y = y,
                Type = (int)DisplayType.NPC_DISPLAY,
                ModelLoadCallBack = NpcLoadCallback,

            };
            DisplayCreater.CreateNpc(vo);
        }

        public void stop()
        {
            _isRuning = false;
            // NPCs queued before stop are discarded, so they will not spawn after the next start.
            _serverNpcVoList.Clear();
        }

        public void start()
        {
            // A repeated start keeps the earlier _beginTime instead of restarting the wait.
            if (_isRuning)
            {
                return;
            }
            _isRuning = true;
            _beginTime = Time.time;
        }

        public void execute()
        {
            if (!_isRuning)
            {
                return;
            }
            float currTime = Time.time;
            if (currTime - _beginTime < delay)
            {
                return;
            }
            try
            {
                // The timer resets before any work, so a failing entry still costs a full delay
                // before the next try.
                _beginTime = currTime;
                uint mapId = MapParser.Instance.MapId;
                string mapIdStr = mapId.ToString();
                IList<DisplayVo> list = _serverNpcVoList.ContainsKey(mapIdStr) ? _serverNpcVoList[mapIdStr] : null;
                if (list == null || list.Count < 1)
                {
                    return;
                }
                // Entries are taken in the order they were added, one per tick.
                NpcVo npcVo = list[0] as NpcVo;
                //避免重复生成
                if (AppMap.Instance.GetServerNpc(npcVo.Id.ToString()) != null)
                {
                    // An NPC already on the map is dropped from the queue without creating a
                    // second display.
                    list.Remove(npcVo);
                    return;
                }
                list.Remove(npcVo);
                ServerNpcDisplay display = DisplayCreater.CreateServerNpc(npcVo);
                AutoRoad.intance.CheckMoveToServerNPC(display);
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, and an entry already removed from the queue is
                // not put back.
                Log.error(this, "-execute() 添加怪物到场景出错,reason:" + e.StackTrace);
            }
        }

        private void NpcLoadCallback(BaseDisplay npcDisplay)
        {
            // Config NPCs are looked up by display Id, while server NPCs use the NpcId stored in
            // their vo.
            SysNpcVo sysVo = BaseDataMgr.instance.GetNpcVoById((uint)npcDisplay.GetVo().Id);
            if (npcDisplay.Type == (int)DisplayType.SERVER_NPC_DISPLAY)
            {
                sysVo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetMeVoByType<NpcVo>().NpcId);
            }
            // Rotates the model by the configured towards angle around the vertical axis; without
            // config data the rotation is left as it is.
            if (sysVo != null)
                npcDisplay.GoBase.transform.rotation = Quaternion.AngleAxis(sysVo.towards, Vector3.up);
        }
    }
}
