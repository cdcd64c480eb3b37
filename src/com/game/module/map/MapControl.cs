using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.loading;
using Com.Game.Module.GuardShengZong;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.game.autoroad;
using com.elrinia.bases.display;
using com.elrinia.bases.display.vo;
using com.elrinia.bases.display.character;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.module.ZiFu;
using Com.Game.Module.BloodMoon;
using Com.Game.Module.Adventure;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// Map messages: entering a map (the server answers 4_1 after the game is entered and after
    /// each change of scene) loads it through MapParser and puts the player's figure on it.
    /// </summary>
    public class MapControl : BaseControl<MapControl>
    {
        /// <summary>
        /// Tiles of the map grid in one world unit (as MapParser converts them).
        /// </summary>
        private const float TILE_PER_UNIT = 1.6070609f;

        public uint Fly_MapID;
        public int Fly_X;
        public int Fly_Y;
        public int Fly_NPCID;

        private MyCamera myCamera;
        private uint refreshedMonsterId = 800000000;
        private readonly List<MapMonsterListMsg_4_8.MapMonster> waitingMonsters = new List<MapMonsterListMsg_4_8.MapMonster>();

        protected override void NetListener()
        {
            AppNet.main.addCMD(1025u, Fun_4_1);                                       // 进入地图
            AppNet.main.addCMD(1032u, Fun_4_8);                                       // 地图怪物
            AppNet.main.addCMD(1033u, Fun_4_9);                                       // 敌人位置
        }

        public static bool isCityMap
        {
            get { return MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.type == (int)EMapType.World && MapParser.Instance.MapVo.subtype == 0; }
        }

        /// <summary>
        /// The first maps a new player is led through, before the main city.
        /// </summary>
        public static bool isBeginnersCopy(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            return vo != null && vo.type == (int)EMapType.Copy && vo.lvl <= 1;
        }

        public static bool IsMirrorCopy(uint mapId)
        {
            SysMapRandRange range = BaseDataMgr.instance.GetDataById<SysMapRandRange>(MapParser.Instance.MapId);
            return range != null && range.mirror_mapid == mapId;
        }

        public SysMapVo CurMapVo
        {
            get { return MapParser.Instance.MapVo; }
        }

        /// <summary>
        /// The scene camera, made on first use.
        /// </summary>
        public MyCamera MyCamera
        {
            get
            {
                if (myCamera == null)
                {
                    myCamera = Object.FindObjectOfType<MyCamera>();
                }
                if (myCamera == null)
                {
                    GameObject go = new GameObject("MainCamera");
                    Object.DontDestroyOnLoad(go);
                    myCamera = go.AddComponent<MyCamera>();
                    myCamera.MainCamera = go.AddComponent<Camera>();
                }
                return myCamera;
            }
        }

        public void TestLog(string step)
        {
            Debug.Log("进入地图 " + step + ": " + MapParser.Instance.MapId);
        }

        private void Fun_4_1(INetData receiveData)
        {
            TestLog("1");
            MapEnterMsg_4_1 msg = new MapEnterMsg_4_1();
            msg.read(receiveData.GetMemoryStream());
            MapMode mode = Singleton<MapMode>.Instance;
            if (msg.code != 0)
            {
                mode.IsChangingScene = false;
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo me = MeVo.instance;
            me.mapId = msg.mapId;
            me.X = msg.x / 100f;
            me.Y = msg.y / 100f;
            mode.IsChangingScene = true;
            // leaving the rune fight's map undoes what its start set up
            if (MapParser.Instance.IsZiFuFight)
            {
                ZiFuFightHelpClass.Instance.onExitFightMap();
            }
            TestLog("2");
            MapParser.Instance.LoadMap(msg.mapId, msg.phase, null, MapCallback);
            TestLog("3");
        }

        /// <summary>
        /// The scene is there with its NPCs: the player's figure goes on it (made once, it
        /// outlives scene loads) and the main screen opens.
        /// </summary>
        private void MapCallback(uint mapId)
        {
            MeVo me = MeVo.instance;
            if (AppMap.Instance.me == null)
            {
                // The look (model, outfit, a body changed by a buff) goes by the map entered.
                DisplayCreater.InitMeVoChange(me);
                // the skill bar reads the figure's controller, which comes with its model
                me.ModelLoadCallBack = delegate
                {
                    me.ModelLoadCallBack = null;
                    Singleton<MainView>.Instance.ShowViewByMap();
                };
                DisplayCreater.CreateMe(me);
            }
            else if (AppMap.Instance.me.GoBase != null)
            {
                AppMap.Instance.me.GoBase.transform.position = new Vector3(me.X, 0, me.Y);
            }
            if (AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
            {
                MyCamera.MeTransform = AppMap.Instance.me.GoBase.transform;
            }
            Singleton<StartLoadingView>.Instance.CloseView();
            Singleton<MainView>.Instance.OpenView();
            Singleton<MapMode>.Instance.SceneChanged();
            // the guard's map sets the guard up (and remembers its tab for the way out); any other ends the guarding
            Singleton<GuardMode>.Instance.ChangeSceneOk();
            // the rune fight's map: entering it starts the fight
            if (MapParser.Instance.IsZiFuFight)
            {
                ZiFuFightHelpClass.Instance.StartFight();
            }
            // an adventure stage's map (type 3, subtype 7) entered for its fight: its opponent stands
            if (MapParser.Instance.IsJueZhanYiJi && AdventureMode.Instance.AdventureState == 1)
            {
                AdventureControl.Instance.StartFight();
            }
            // a map with kill drops (pk_drop) announces the blood moon
            Singleton<BloodMoonMode>.Instance.ShowBuff();
            CreateWaitingMonsters();
        }

        /// <summary>
        /// The map's monsters; while a scene is being entered they wait for it (a scene load
        /// clears what stood on the last one).
        /// </summary>
        private void Fun_4_8(INetData receiveData)
        {
            MapMonsterListMsg_4_8 msg = new MapMonsterListMsg_4_8();
            msg.read(receiveData.GetMemoryStream());
            waitingMonsters.AddRange(msg.monsters);
            if (!Singleton<MapMode>.Instance.IsChangingScene)
            {
                CreateWaitingMonsters();
            }
        }

        private void CreateWaitingMonsters()
        {
            List<MapMonsterListMsg_4_8.MapMonster> monsters = new List<MapMonsterListMsg_4_8.MapMonster>(waitingMonsters);
            waitingMonsters.Clear();
            foreach (MapMonsterListMsg_4_8.MapMonster item in monsters)
            {
                MonsterVo vo = new MonsterVo();
                vo.Id = item.id;
                vo.monsterId = item.monsterId;
                // the map's monster list carries no HP: a monster enters at its table's full HP
                vo.Hp = vo.CurHp = vo.MonsterVO.hp;
                vo.X = item.x / 100f;
                vo.Y = item.y / 100f;
                Singleton<MonsterMgr>.Instance.AddMonster(vo);
            }
        }

        /// <summary>
        /// Where the nearest enemy stands: the server answers 4_9, which AI walks the player to.
        /// </summary>
        public void WhereEnemy()
        {
            AppNet.gameNet.send(Module_4.write_4_9());
        }

        /// <summary>
        /// Where a monster of the map stands (by its id there, or by its table id).
        /// </summary>
        public void MapMonstWhere(uint monId, uint monsterId = 0)
        {
            AppNet.gameNet.send(Module_4.write_4_10(monId, monsterId));
        }

        private void Fun_4_9(INetData receiveData)
        {
            MapEnemyLocalMsg_4_9 msg = new MapEnemyLocalMsg_4_9();
            msg.read(receiveData.GetMemoryStream());
            MapMode.EnemyLocal local = new MapMode.EnemyLocal();
            local.exist = msg.exist;
            local.x = msg.x;
            local.y = msg.y;
            Singleton<MapMode>.Instance.m_EnemyLocal = local;
        }

        /// <summary>
        /// The next wave of the first map's monsters, waiting in MapMode.waitMonList, comes out
        /// at the map's born point.
        /// </summary>
        public void RefreshMonster()
        {
            MapMode mode = Singleton<MapMode>.Instance;
            MapElementVo born = MapParser.Instance.mapDataVo != null ? MapParser.Instance.mapDataVo.getBornPointVo() : null;
            foreach (uint monsterId in mode.waitMonList)
            {
                MonsterVo vo = new MonsterVo();
                vo.Id = ++refreshedMonsterId;
                vo.monsterId = monsterId;
                vo.X = born != null ? born.x : 0;
                vo.Y = born != null ? born.z : 0;
                Singleton<MonsterMgr>.Instance.AddMonster(vo);
            }
            mode.waitMonList.Clear();
        }

        /// <summary>
        /// The transfer points of the map, as figures to walk into.
        /// </summary>
        public void CreateMapPoint(uint mapId)
        {
            if (mapId != MapParser.Instance.MapId || MapParser.Instance.mapDataVo == null)
            {
                return;
            }
            foreach (MapTransferVo transfer in MapParser.Instance.mapDataVo.transfers)
            {
                DisplayVo vo = new DisplayVo();
                vo.Id = (ulong)transfer.id;
                vo.X = transfer.x;
                vo.Y = transfer.z;
                DisplayCreater.CreateMapPoint(vo);
            }
        }

        /// <summary>
        /// The teammates chosen to guard the holy site stand on its map as role figures.
        /// </summary>
        public void CreateGuardTeammates()
        {
            GuardMode guard = Singleton<GuardMode>.Instance;
            if (guard.teammateAttrs == null)
            {
                return;
            }
            foreach (PlayerVo vo in guard.teammateAttrs)
            {
                PlayerMgr.instance.addPlayer(vo);
            }
        }

        /// <summary>
        /// A pet fell: it lies down and its death head (the wait to come back) shows.
        /// </summary>
        public void DoPetDeath(PetDisplay petDisplay)
        {
            if (petDisplay == null || petDisplay.Controller == null)
            {
                return;
            }
            petDisplay.Controller.DoDeath();
            petDisplay.Controller.SetGoNameVisible(false);
            if (petDisplay.Controller.GoHealth != null)
            {
                petDisplay.Controller.GoHealth.SetActive(false);
            }
            if (petDisplay.Controller.GoDeath != null)
            {
                petDisplay.Controller.GoDeath.SetActive(true);
            }
        }

        /// <summary>
        /// A walkable spot near pos on mapId for a treasure to lie on; pos itself off this map.
        /// </summary>
        public Vector3 getWabaoNewPoint(uint mapId, Vector3 pos)
        {
            if (mapId != MapParser.Instance.MapId)
            {
                return pos;
            }
            Com.Game.Module.Build.Node node = AutoRoad.intance.GetAstar().checkNode(new Vector2(pos.x * TILE_PER_UNIT, pos.z * TILE_PER_UNIT), 4);
            return node != null ? new Vector3(node.x / TILE_PER_UNIT, 0, node.y / TILE_PER_UNIT) : pos;
        }

        /// <summary>
        /// Flies the player to a tile of a map: at once when it's this map, else by a change of
        /// scene. The task to go on with is kept for when the player stands there.
        /// </summary>
        public void FlyToMap(uint mapId, int x = 0, int y = 0, bool needRandom = false, TaskVo taskVo = null, bool isNpc = false)
        {
            Fly_MapID = mapId;
            Fly_X = x;
            Fly_Y = y;
            if (taskVo != null)
            {
                TaskUtil.taskFlyVo = new TaskFlyVo(mapId, x, y, taskVo);
            }
            float worldX = x / TILE_PER_UNIT;
            float worldY = y / TILE_PER_UNIT;
            if (mapId == MapParser.Instance.MapId && AppMap.Instance.me != null)
            {
                AppMap.Instance.me.Controller.MoveTo(worldX, worldY);
                return;
            }
            Singleton<MapMode>.Instance.changeScene(mapId, true, worldX, worldY);
        }

        public void changeSceneByTransPoint(MapTransferVo transferVo)
        {
            Singleton<MapMode>.Instance.changeScene(transferVo.tar_Map, true, transferVo.tar_tx / TILE_PER_UNIT, transferVo.tar_ty / TILE_PER_UNIT);
        }

        public void RequestPickItem(uint dropId)
        {
            AppNet.gameNet.send(Module_4.write_4_6(dropId));
        }

        public void RequestGuWu(byte type)
        {
            AppNet.gameNet.send(Module_4.write_4_7(type));
        }

        /// <summary>
        /// A drop flies from where it fell to where it lies.
        /// </summary>
        public void CreateDropCallBack(BaseDisplay display, Vector3 from, Vector3 to)
        {
            if (display.GoBase != null)
            {
                display.GoBase.transform.position = to;
            }
        }

        public IEnumerator CheckAuthChangeTrump(BaseRoleVo masterVo)
        {
            yield return null;
        }

        public bool CanPlayCopyStory(uint mapId)
        {
            return !MapMode.InStory;
        }
    }
}
