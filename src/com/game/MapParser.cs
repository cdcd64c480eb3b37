/*
 * Tracks which map and phase the client is on and drives the switch between them through one
 * shared instance. LoadMap records the previous map, sets MapId (which looks up the map row) and,
 * unless a mirror-copy rule says otherwise, Phase (which parses that phase's resource entry into
 * mapDataVo), then recomputes the map-type flags, parses the copy clear rules and takes one of
 * three paths: wait for a preloaded scene, reuse the current scene, or load the scene bundle. Each
 * path ends in LoadSceneBack, which finds the "Map" object, rebuilds layers, spawns NPCs, traps,
 * barriers and map effects, and calls the stored callback. Barrier objects and the A* walkable
 * tiles are kept in step, and movement queries read mapDataVo's tile grid.
 */
namespace com.game {
	using com.game.autoroad;
	using com.game.data;
	using com.game.manager;
	using com.game.utils;
	using com.game.vo;
	using Assets.Scripts.com.game.module.Task;
	using Assets.Scripts.com.game.utils.Tile;
	using com.game.module.copy;
	using com.game.module.loading;
	using com.game.module.map;
	using com.game.module.test;
	using com.game.module.GameSetting;
	using System.Collections;
	using System.Collections.Generic;
	using com.game.module.effect;
	using UnityEngine;
	using com.elrinia.bases.display.character;

	public class MapParser {
        /// <summary>
        /// Single shared instance; CacheMapTypes reads Instance.MapVo and MapVo interchangeably,
        /// which only agree when it runs on this instance.
        /// </summary>
        public  static MapParser Instance = new MapParser(); 
        /// <summary>
        /// Set through SetAppMap; LoadMap calls stopRender and dispose on it, so it must be
        /// assigned before the first LoadMap.
        /// </summary>
        private AppMap _map;
        public SysMapVo MapVo;
        public MapDataVo mapDataVo;
        /// <summary>
        /// Stored by LoadMap and invoked with the new MapId at the end of LoadSceneBack.
        /// </summary>
        private MapCallback _callback;
		/// <summary>
		/// Starts true, so the IsChange getter reports a change in progress until the first
		/// LoadSceneBack sets it false.
		/// </summary>
		private bool _isChange = true;
		private GameObject _mapGameObject;
		private Transform _cameraTransform;
		private uint _mapId;
		private uint _phase;
		private uint _totalPhase;
		/// <summary>
		/// Both phase-transition bytes come from the second and third comma fields of the current
		/// phase's resource entry, parsed in the Phase setter.
		/// </summary>
		private byte _comeInPhaseType;
		private byte _goOutPhaseType;
		private uint _mapResouceId;
		/// <summary>
		/// Keeps the resource id that was current before the most recent Phase assignment.
		/// </summary>
		private uint _mapResouceIdPrev;
        /// <summary>
        /// These point records are cleared by the Phase setter and refilled from mapDataVo by
        /// CacheMapTypes(false), so they are null between those two calls.
        /// </summary>
        public MapElementVo startPointVo;
        public MapElementVo bronPointVo;
        public MapTransferVo transPointVo;
        public MapTransferVo copyPointVo;
        public MapElementVo endPointVo;
        //副本通关规则
        public int ClearType;
        /// <summary>
        /// Rebuilt on every LoadMap from the map row's through_data string.
        /// </summary>
        public List<CopyClearData> ClearData = new List<CopyClearData>();
        /// <summary>
        /// Only assigned when LoadMap enters the last phase with ClearType 1 or 3; otherwise it
        /// keeps its previous value.
        /// </summary>
        public int MonsterNum;

		/// <summary>
		/// 显示坐骑
		/// </summary>
		public bool IsShowMount;

        //是否需要同步坐标
        private bool _NeedSyn;
        public bool NeedSyn
        {
            get { return _NeedSyn; }
            // Assigned from the map row's need_synchronization flag in CacheMapTypes and cleared
            // by its reset branch.
            set { _NeedSyn = value; ; }
        }

        public bool IsPVPMap;
        public bool IsWildBoss;
        public bool IsWildBossCopy;
        public bool IsCrystal;
        public bool IsShenMoDian;
        public bool IsLuanDou;
        public bool IsLuanDouMini;
        public bool IsMarryMap;
        public bool IsGuildMap;
        public bool IsZiFu;
        public bool IsZiFuSelf;
        public bool IsZiFuFight;
        public bool IsKingWar;
        public bool IsKingWarRank;
        public bool IsKingWarFinals;
        public bool IsMySticalFb;
        public bool IsJueZhanYiJi;
        public bool IsGuildPreBattleMap;
        public bool IsGuildPromotionMap;
        public bool IsConvoyMap;
        public bool IsCrossBoss;
        public bool IsMPAKMap;
        public bool IsWildMap;
        public bool IsMirrorCopy;
        public bool IsGuildSiege;
        public bool IsGuildMonsterInvade;
        public bool IsBounty;
        public bool IsTeamHookCopy;
        public bool IsMemoryStream;
        /// <summary>
        /// Set at the start of LoadMap to the map id that was current before the switch; 0 when
        /// there was none, for example after ResetMap.
        /// </summary>
        public uint lastMapId;
        public bool IsGoldCopy;
        public bool IsExpCopy;
        public bool IsMaterialCopy;
        public bool IsStarMaze;
        public bool IsPkRoom;
        public bool isRedTower;
        public bool isLoveCopy;
        public bool IsGuardMap;
        public bool IsCrossTeamDuel;
        public bool IsPartyMap;
        public bool isBraveDuel;
        public bool isStarWar;
        public bool isTeamDungeon;
        public bool isTeamCopy;
        public bool isClimbTowerMap;
        public bool isContendBoss;
        public bool isFengYunBang;
        public bool isBossMap;
        public bool isMazeMap;
        public bool isSpecialMirrorCopy;
        public bool isMountCopy;
        public bool isRelicCopy;
        public bool isFightAwakeCopy;
        public bool isWorldBossCopy;
        public bool isTrumpCopy;
        public bool isMaidCopy;
        public bool isWingCopy;
        public bool isRefineCopy;
        public bool isPolishCopy;
        public bool isStrenCopy;
        public bool isMainCopy;

        /// <summary>
        /// Cleared at the start of every LoadMap.
        /// </summary>
        public bool IsSpecialChangeMapType;

        /// <summary>
        /// Must run before LoadMap, which dereferences the stored map without a null check.
        /// </summary>
        public void SetAppMap(AppMap map) 
		{
            _map = map;
        }

		/// <summary>
		/// Zeroing the id means the next LoadMap records lastMapId as 0, so GetLastMap returns null
		/// and the full-load path also queues the scene's dependency loaders for progress.
		/// </summary>
		public void ResetMap()
		{
			_mapId = 0;
			_phase = 0;
		}

        /// <summary>
        /// With reset true only the flags are cleared and no map data is read. With false, every
        /// listed flag is recomputed from the type, subtype and id of MapVo, and the point records
        /// are read back from mapDataVo, so both must already be set by the MapId and Phase
        /// setters. For example, a row with type 4 and subtype 2 sets IsWildBoss, IsWildBossCopy
        /// and isBossMap, while IsWildMap stays false.
        /// </summary>
        public void CacheMapTypes(bool reset = false)
		{
            if (reset)
            {
                IsJueZhanYiJi = false;
                IsMySticalFb = false;
                IsPVPMap = false;
                IsWildBoss = false;
                IsWildBossCopy = false;
                IsCrystal = false;
                IsShenMoDian = false;
                IsLuanDou = false;
                IsMarryMap = false;
                IsGuildMap = false;
                IsZiFu = false;
                IsZiFuSelf = false;
                IsZiFuFight = false;
                IsKingWar = false;
                IsKingWarRank = false;
                IsKingWarFinals = false;
                IsStarMaze = false;
                isMazeMap = false;
                IsPkRoom = false;
                IsExpCopy = false;
                IsGoldCopy = false;
                IsCrossBoss = false;
                IsGuardMap = false;
                IsShowMount = false;
                IsMaterialCopy = false;

                isContendBoss = false;
                isRedTower = false;

                NeedSyn = false;
                IsMPAKMap = false;
                IsCrossTeamDuel = false;
                IsWildMap = false;
                IsMirrorCopy = false;
                isStarWar = false;
                isTeamDungeon = false;
                isBraveDuel = false;
                IsGuildSiege = false;
                IsGuildMonsterInvade = false;
                isClimbTowerMap = false;
                isBossMap = false;
				isSpecialMirrorCopy = false;
                isMainCopy = false;
                IsGuildPreBattleMap = false;
                IsGuildPromotionMap = false;
                IsBounty = false;
                IsTeamHookCopy = false;
                IsMemoryStream = false;
                isFengYunBang = false;
                isTeamCopy = false;
                isMountCopy = false;
                isRelicCopy = false;
                isFightAwakeCopy = false;
                isWorldBossCopy = false;
                isTrumpCopy = false;
                isMaidCopy = false;

                isWingCopy = false;
                isRefineCopy = false;
                isPolishCopy = false;
                isLoveCopy = false;
                isStrenCopy = false;
            }
            else
            {
                isFengYunBang = Instance.MapVo.type == 3 && Instance.MapVo.subtype == 6;
                isBraveDuel = Instance.MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.Brave_Duel;
                isContendBoss = Instance.MapVo.type == 6 && MapVo.subtype == 21;
                isStarWar = Instance.MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.Star_War || MapVo.type == 6 && MapVo.subtype == 23;
                IsCrossTeamDuel = Instance.MapVo.type == 5 && Instance.MapVo.subtype == (int)EMapSubType.Cross_TeamDuel;
                IsMPAKMap = Instance.MapVo.type == 6 && Instance.MapVo.subtype == (int)EMapSubType.MP_DropAble;
                IsGuardMap = Instance.MapVo.type == 2 && Instance.MapVo.subtype == 16;

                // Because && binds tighter than ||, map 40006 sets this flag for any type, while
                // 40007 also needs type 5.
                IsPVPMap = MapVo.type == 5 && MapId == 40007 || MapId == 40006; // 暂时写死了
                IsWildBoss = MapVo.type == 4;
                IsWildBossCopy = MapVo.type == 4 && MapVo.subtype == 2;
                IsWildMap = MapVo.type == 4 && MapVo.subtype == 1;
                IsCrystal = MapVo.type == 5 && MapVo.subtype == 6 || MapVo.type == 6 && MapVo.subtype == 24;
                IsShenMoDian = MapVo.type == 3 && MapVo.subtype == 8;
                IsLuanDouMini = MapVo.type == 2 && MapVo.subtype == (int)EMapSubType.UIIn1VS1;
                // The mini variant computed on the line above also counts as LuanDou.
                IsLuanDou = MapVo.type == 5 && MapVo.subtype == 9 || IsLuanDouMini;
                IsMarryMap = MapVo.type == 8;
                IsGuildMap = MapVo.type == 9;
                IsGuildPreBattleMap = MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.Guild_PreBattle;
                IsGuildPromotionMap = MapVo.id == 40015;
                IsZiFuSelf = MapVo.id == 96101;
                IsZiFuFight = MapVo.id == 96102;
                IsZiFu = IsZiFuSelf || IsZiFuFight;
                IsKingWarRank = MapVo.id == 96201;
                IsKingWarFinals = MapVo.id == 96202;
                IsPartyMap = MapVo.type == (int)EMapType.Party;
                IsKingWar = IsKingWarRank || IsKingWarFinals;
                IsMySticalFb = MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.Mysterious;
                IsJueZhanYiJi = MapVo.type == 3 && MapVo.subtype == 7;

                IsCrossBoss = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.CrossBoss;
                IsGoldCopy = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.GoldCopy;
                IsExpCopy = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.ExpCopy;
                isTeamCopy = MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.Team_Copy;
                IsMaterialCopy = MapVo.type == (int)EMapType.Copy 
					&& (MapVo.subtype == (int)EMapSubType.EquipMaterial
					|| MapVo.subtype == (int)EMapSubType.MountMaterial
					|| MapVo.subtype == (int)EMapSubType.WingMaterial
					|| MapVo.subtype == (int)EMapSubType.TrumpMaterial
					|| MapVo.subtype == (int)EMapSubType.PetMaterial 
					|| MapVo.subtype == (int)EMapSubType.MaidMaterial 
					|| MapVo.subtype == (int)EMapSubType.ArtifactMaterial 
					|| MapVo.subtype == (int)EMapSubType.BladeMaterial);

                isStrenCopy = MapVo.type == (int)EMapType.Daily && MapVo.subtype == (int)EMapSubType.DAILY_EQUIP;
                isMountCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.MountCopy;//坐骑副本
                isRelicCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.RelicCopy;//遗迹副本
                isFightAwakeCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.FightAwakeCopy;//守护器副本
                isWorldBossCopy =  MapVo.type == (int)EMapType.World && MapVo.subtype == (int)EMapSubType.WorldBossCopy;//世界boss
                isTrumpCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.TrumpCopy;//宠物副本
				isMaidCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.MaidCopy;//女仆副本

                isWingCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.WingCopy;
                isRefineCopy =  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.RefineCopy;
				isPolishCopy=  MapVo.type == (int)EMapType.Copy && MapVo.subtype == (int)EMapSubType.PolishCopy;

				isLoveCopy =  MapVo.type == (int)EMapType.World && MapVo.subtype == (int)EMapSubType.LOVECOPY;
                

                IsStarMaze = MapVo.type == 2 && MapVo.subtype == 22 || MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.HolyCup;
                isMazeMap = (MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.Maze);
                isRedTower = (MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.RedTower);//大红塔
                IsPkRoom = MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.PK;
                IsConvoyMap = MapVo.type == (int)EMapType.World && MapVo.subtype == (int)EMapSubType.WorldConvoy;
                // Mount display and position sync are taken directly from the map row, not derived
                // from type.
                IsShowMount = MapVo.can_ride;

                NeedSyn = MapVo.need_synchronization;

                // Refills the point records that the Phase setter nulled, from the phase's current
                // map data.
                startPointVo = mapDataVo.getStartPointVo();
                bronPointVo = mapDataVo.getBornPointVo();
                transPointVo = mapDataVo.getTransPointVo();
                copyPointVo = mapDataVo.getCopyPointVo();
                endPointVo = mapDataVo.getEndPointVo();

                isTeamDungeon = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.Team_Dungeon;
                // Any non-zero mirror_mapid marks a mirror copy, whatever the type.
                IsMirrorCopy = MapVo.mirror_mapid != 0;
                IsGuildSiege = MapVo.type == (int)EMapType.World && MapVo.subtype == (int)EMapSubType.Guild_Siege;
                IsGuildMonsterInvade = MapVo.type == 9;
                isClimbTowerMap = MapVo.type == 2 && MapVo.subtype == 4;
                isBossMap = (MapVo.type == 6 && MapVo.subtype == 23) || (MapVo.type == 4 && MapVo.subtype == 2);
                // Same type 6 / ZHFB test that NeedReloadMap and the Show methods use to skip
                // work.
                isSpecialMirrorCopy = IsSpecialMirrrorCopy();
                isMainCopy = MapVo.type == 2 && MapVo.subtype == 1;//主线副本
                IsBounty = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.Bounty;            
                IsTeamHookCopy = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.TeamHook;            
                IsMemoryStream = MapVo.type == 5 && MapVo.subtype == (int)EMapSubType.MemoryStream;
			}
        }
        
        /// <summary>
        /// Returns false while no map row is loaded; otherwise true only for type 1 or type 4.
        /// </summary>
        public bool IsCommonMap()
		{
            if (MapVo == null)
            {
                return false;
            }
            return MapVo.type == 1
                || MapVo.type == 4;
        }

        /// <summary>
        /// Looks up phase data for any map without touching the current state. The map row's
        /// resource string is split into one entry per phase, tPhase is 1-based, and the first
        /// comma field of the entry is the map-data id; e.g. entry "5001,1,2" for phase 1 yields
        /// data 5001. A tPhase of 0 or beyond the entry count makes the array index throw, and a
        /// missing map row makes the dereference throw.
        /// </summary>
        public static MapDataVo GetMapDataVo(uint tMapId, uint tPhase)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(tMapId);
            string[] phases = StringUtils.GetValueListFromString1(mapVo.resource);
            string item = phases[tPhase - 1].ToString();
            string[] param = StringUtils.GetValueListFromString(item, ',');
            item = param[0];

            return BaseDataMgr.instance.GetMapDataVo(System.Convert.ToUInt32(item));
        }

        /// <summary>
        /// The setter also loads MapVo for the id, so MapId must be assigned before Phase, whose
        /// setter parses MapVo.resource.
        /// </summary>
        public uint MapId
		{
			get 
			{
				return _mapId;
			}
			set 
			{
				_mapId = value;
				MapVo = BaseDataMgr.instance.GetMapVo(_mapId);
			}
		}
        /// <summary>
        /// Count of phase entries in the resource string, refreshed only by the Phase setter.
        /// </summary>
        public uint TotalPhase
        {
            get
            {
                return _totalPhase;
            }
        }
		/// <summary>
		/// The setter parses the 1-based phase entry "resourceId,comeIn,goOut"; with entry
		/// "5001,1,2" the resource id becomes 5001, comeInPhaseType 1 and goOutPhaseType 2, and
		/// mapDataVo becomes the data for 5001. The old resource id moves to MapResouceIdPrev.
		/// Entries with fewer than three fields make the index throw. All point records are nulled
		/// so CacheMapTypes(false) must run afterwards.
		/// </summary>
		public uint Phase
		{
			get 
			{
				return _phase;
			}
			set 
			{
				_phase = value;
				string[] phases = StringUtils.GetValueListFromString1(MapVo.resource);
				string item = phases[Phase - 1].ToString();
                string[] param = StringUtils.GetValueListFromString(item, ',');
                item = param[0];
				_totalPhase = (uint)phases.Length;
                _comeInPhaseType = byte.Parse(param[1]);
                _goOutPhaseType = byte.Parse(param[2]);
				_mapResouceIdPrev = _mapResouceId;
                _mapResouceId = System.Convert.ToUInt32(item);
                mapDataVo = BaseDataMgr.instance.GetMapDataVo(_mapResouceId);
                startPointVo = null;
                bronPointVo = null;
                transPointVo = null;
                endPointVo = null;
                copyPointVo = null;
			}
		}

        public byte comeInPhaseType
        {
            get
            {
                return _comeInPhaseType;
            }
        }
        public byte goOutPhaseType
        {
            get
            {
                return _goOutPhaseType;
            }
        }
        public uint MapResouceId
		{
			get 
			{
				return _mapResouceId;
			}
		}
        public uint MapResouceIdPrev
        {
            get
            {
                return _mapResouceIdPrev;
            }
        }

        private Transform _farLayer1;
        /// <summary>
        /// Assigned by ResetLayer to the first child of the map's "Stages" node; map effects are
        /// parented here.
        /// </summary>
        public Transform FarLayer1 
        { 
			get { return _farLayer1; }
			set { _farLayer1 = value; }
        }

		/// <summary>
		/// Found by ResetLayer as the "camera" child of the stage; null before the first scene
		/// load.
		/// </summary>
		public Transform CameraTransform
		{ 
			get { return _cameraTransform; }
		}

		private Vector2 _mapWh = Vector2.zero;
		/// <summary>
		/// Width and height of the current map data, set in LoadSceneBack.
		/// </summary>
		public Vector2 MapWh
		{
			get { return _mapWh; }
			set { _mapWh = value; }
		}
		
		/// <summary>
		/// The setter mirrors the flag into the player's IsUnbeatable, so the player is unbeatable
		/// from the start of LoadMap until LoadSceneBack clears it.
		/// </summary>
		public bool IsChange
		{
			get { return _isChange; }
			set 
			{
				_isChange = value;
				if(_isChange)
					MeVo.instance.IsUnbeatable = true;
				else
					MeVo.instance.IsUnbeatable = false;
			}
		}

		public GameObject MapGameObject
		{
			get { return _mapGameObject;}
		}

		/// <summary>
		/// Returns true as soon as one monster element in the current map data has a monster row
		/// with born_show equal to 1; false when mapDataVo is null or no such monster exists.
		/// </summary>
		public bool NeedBornShow()
		{
			if(mapDataVo == null)
				return false;
			else
			{
				foreach(MapElementVo vo in mapDataVo.elements)
				{
					if(vo.itemType == (int)EMapItemType.Monster)
					{
						SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)vo.id);
						if(monsterVo != null && monsterVo.born_show == 1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// State for a scene bundle loaded ahead of a phase change; while the loader is non-null,
		/// LoadMap waits for it instead of starting its own load.
		/// </summary>
		private AssetBundleLoader _preloadPhaseLoader;
		private bool _isPreloadPhaseLoadFinish;
		private bool _isPreloadPhaseLoad;
		private MapDataVo _preloadMapDataVo;

        /// <summary>
        /// Plays the phase-change effect with its close callback, switches to the preloaded scene
        /// by asset name, then after a short timer unloads the loader's bundle and its dependency
        /// bundle, clears all preload state and completes the load through LoadSceneCallBack, so
        /// map effects are shown.
        /// </summary>
        private void doRealLoadPreloadedMap()
		{
            //装入新地图
            GameSettingView.ShowChangePhaseEffect(new ChangePhaseSceneCallback(() =>
            {

                Singleton<GameSettingView>.Instance.CloseView();

            }), 2, 1f);

            Application.LoadLevel(_preloadPhaseLoader.assetName);

            // Runs after the scene switch has started; the loader is rechecked because the preload
            // fields may have been cleared in between.
            vp_Timer.In(0.01f, delegate
            {     
                if (_preloadPhaseLoader == null)
                {
                    UnityEngine.Debug.LogError("PreloadPhaseLoader null");
                    return;
                }
                else
                {
                    _preloadPhaseLoader.UnloadAssetBundle(false);
                    if (_preloadPhaseLoader.data != null)
                    {
                        AssetBundleLoader bundle = _preloadPhaseLoader.data as AssetBundleLoader;
                        if (bundle != null)
                            bundle.UnloadAssetBundle(false);
                    }
                }
                _isPreloadPhaseLoadFinish = false;
                _isPreloadPhaseLoad=false;
                _preloadPhaseLoader = null;
                _preloadMapDataVo = null;

				//加载Scene完成回调
				LoadSceneCallBack(null);

           },null);
        }

		/// <summary>
		/// Polls once per frame until the preload flag is set, then performs the real scene switch
		/// once and ends.
		/// </summary>
		System.Collections.IEnumerator checkMap()
		{
			while (true)
			{
				if(_isPreloadPhaseLoadFinish)
				{
					doRealLoadPreloadedMap();
					break;
				}
				else
				{
					yield return 0;
				}
			}
		}

		/// <summary>
		/// For a fully loaded preload loader, registers it, its main dependency bundle and each
		/// loaded bundle in its bundle list with the asset cache. Bundles whose file name contains
		/// "Effect/" are also cached as effects, except when running on iPhone; the comparison
		/// groups as (platform == IPhonePlayer) == false.
		/// </summary>
		public void DoCheckPreloadMapAdd()//检查过渡界面加载完成后是否有预装地图资源
		{
			if(_preloadPhaseLoader != null
				&& _preloadPhaseLoader.state == DownLoadState.Loaded)
			{
                AssetManager.Instance.AddCache(_preloadPhaseLoader);
				if(_preloadPhaseLoader.data != null)
				{
					AssetBundleLoader bundle = _preloadPhaseLoader.data as AssetBundleLoader;
					if(bundle != null
						&& bundle.state == DownLoadState.Loaded)
					{

                        AssetManager.Instance.AddCache(bundle);
					}
				}

				if(_preloadPhaseLoader.data2 != null)
				{
					List<AssetBundleLoader> bundles = _preloadPhaseLoader.data2 as List<AssetBundleLoader>;
					if(bundles != null)
					{
						for(int i=0;i<bundles.Count;i++)
						{
							if(bundles[i].state == DownLoadState.Loaded)
							{
                                AssetManager.Instance.AddCache(bundles[i]);
								if(bundles[i].fileName.IndexOf("Effect/") != -1
									&& (Application.platform == RuntimePlatform.IPhonePlayer == false))
								{
									EffectMgr.Instance.CacheEffect(bundles[i].fileName, null);
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// True when the current map mirrors the previous one or the previous map's row mirrors the
        /// current id. For example, current map with mirror_mapid 300 and lastMapId 300 gives true.
        /// A current map with no mirror and an unknown last map gives false.
        /// </summary>
        private bool IsMirrorCopyTransfer(uint lastMapId)
        {
            if (MapVo.mirror_mapid != 0)
            {
                return MapVo.mirror_mapid == lastMapId;
            }
            else
            {
                SysMapVo lastMapOne = BaseDataMgr.instance.GetMapVo(lastMapId);
                if (lastMapOne != null)
                {
                    if (lastMapOne.mirror_mapid != 0)
                    {
                        return lastMapOne.mirror_mapid == MapId;
                    }
                }
            }
            return false;
        }
			

        //传送时判断上张地图
        public SysMapVo GetLastMap()
        {
            SysMapVo lastMapOne = null;
            if (lastMapId != 0)
            {
                lastMapOne = BaseDataMgr.instance.GetMapVo(lastMapId);
            }
            return lastMapOne;
        }

		/// <summary>
		/// 是否特殊镜像地图
		/// </summary>
		/// <returns><c>true</c> if this instance is special mirrr copy; otherwise, <c>false</c>.</returns>
		private bool IsSpecialMirrrorCopy()
		{
			if (MapVo == null)
			{
				return false;
			}
			else
			{
				return MapVo.type == 6 && MapVo.subtype == (int)EMapSubType.ZHFB;
			}
		}

		/// <summary>
		/// Only a special mirror copy can skip the reload, and only when the range row keyed by the
		/// previous map id names the current map as its mirror. For example, lastMapId 10 whose
		/// range row has mirror_mapid equal to MapId gives false, and LoadMap then keeps the old
		/// phase data.
		/// </summary>
		private bool NeedReloadMap()
		{
			if(!IsSpecialMirrrorCopy())
			{
				return true;
			}
            SysMapRandRange typeMirrorTable = BaseDataMgr.instance.GetDataById<SysMapRandRange>(lastMapId);
          
			if(typeMirrorTable == null || typeMirrorTable.mirror_mapid != MapId)
			{
				return true;
			}

			return false; 
		}

		/// <summary>
		/// Applies the special-mirror test to the previous map's row; false when there is no
		/// previous map.
		/// </summary>
		public bool LastMapIsSpecialMirrorCopy()
		{
			SysMapVo typeMirrorTable = GetLastMap(); 

			if(typeMirrorTable != null)
			{
				return typeMirrorTable.type == 6 && typeMirrorTable.subtype == (int)EMapSubType.ZHFB;
			}

			return false;
		}

        /// <summary>
        /// The previous id and phase are captured before MapId is assigned, since the MapId setter
        /// replaces MapVo. If NeedReloadMap returns false, Phase is not assigned, so mapDataVo and
        /// _totalPhase stay those of the previous map.
        /// </summary>
        public void LoadMap(uint mapId, uint phase,List<AssetBundleLoader> preloadList, MapCallback callback)
        {          
            IsChange = true;
            IsSpecialChangeMapType = false;

            lastMapId = MapId;
            uint lastPhase = Phase;
           
            MapId = mapId;
            if (NeedReloadMap())
            {
                Phase = phase;
            }
            _callback = callback;
            CacheMapTypes(false);

            
            ClearData.Clear();
            // Through_data is split into entries. "101,5" adds id 101 with num 5, a lone "5" adds
            // num 5 with a default id, and empty or longer entries are skipped. int.Parse throws
            // on non-numeric text.
            ClearType = MapVo.through_con;

            string clearDataStr = MapVo.through_data;
            string[] dataList = StringUtils.GetValueListFromString1(clearDataStr);
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Length; i++)
                {
                    string[] clearInfo = StringUtils.GetValueListFromString(dataList[i], ',');
                    if (clearInfo != null && clearInfo.Length == 2)
                    {
                        ClearData.Add(new CopyClearData() { id = int.Parse(clearInfo[0]), num = int.Parse(clearInfo[1]) });
                    }
                    else if (clearInfo != null && clearInfo.Length == 1 && clearInfo[0] != string.Empty)
                    {
                        ClearData.Add(new CopyClearData() { num = int.Parse(clearInfo[0]) });
                    }
                }
            }

            // Only the last phase computes the monster target for clear types 1 and 3 and resets
            // the clear manager; earlier phases just mark the data as not to be computed.
            if (phase == _totalPhase)
            {
                if (ClearType == 1)
                {
                    MonsterNum= mapDataVo.getMonstersInMap(false);
                   
                }
                else if (ClearType == 3)
                {
                   MonsterNum =  mapDataVo.getMonstersInMap(true);
                   
                }
                CopyClearManager.Instance.clearCopyClearData();

            }
            else
            {
                CopyClearManager.Instance.NotComputeData = true;
            }

            _map.stopRender();
            // The map-data name must be numeric, since it is converted to the scene id used by
            // LoadSceneLevel; a non-numeric name throws here before the old map is disposed.
            uint sceneName = System.Convert.ToUInt32(mapDataVo.name);

            _map.dispose();

            // The old map is stopped and disposed and the loading list emptied before any new load
            // is queued, so progress reflects only this switch.
            AssetManager.Instance.ClearGCache();
            Singleton<StartLoadingView>.Instance.loaderList.Clear();
            // A pending preload takes priority: after the transition effect, the scene is switched
            // now if the preload already finished, or once checkMap sees it finish.
            if (_preloadPhaseLoader != null) 
            {
				//播放过渡特效
	            GameSettingView.ShowChangePhaseEffect(new ChangePhaseSceneCallback(() => 
	            {
					if(_isPreloadPhaseLoadFinish)
					{
                        doRealLoadPreloadedMap();

					}
					else
					{
						CoroutineManager.StartCoroutine(checkMap(),true);
					}

                }), 1, 1f);

            }
            else
            {

                // The scene is reused, with no scene load and no map effects, for the same map and
                // phase, a mirror pair, a special mirror copy that skips reload, or when leaving a
                // special mirror copy.
                if (lastMapId == mapId && lastPhase == phase || IsMirrorCopyTransfer(lastMapId) //师徒进镜像地图
                    || !NeedReloadMap() || LastMapIsSpecialMirrorCopy())
                {
                    //同一地图传送
                    LoadSceneBack(false);
                }
                else
                {
                    // Releases the old stage's textures before the new scene bundle is requested.
                    ReleaseMap();

                    SysMapVo lastMap = BaseDataMgr.instance.GetMapVo(lastMapId);
                    SysMapVo curMap = BaseDataMgr.instance.GetMapVo(mapId);

                    if (!Singleton<StartLoadingView>.Instance.IsOpened)
                    {
                        Singleton<StartLoadingView>.Instance.OpenView();
                    }
                    Singleton<MapControl>.Instance.TestLog("4");

                    AssetBundleLoader loader = AssetManager.Instance.LoadSceneLevel(
                        sceneName,
                        LoadSceneCallBack,
                        preloadList
                        );
                    Singleton<StartLoadingView>.Instance.loaderList.Add(loader);
                    List<AssetBundleLoader> loadList = loader.data as List<AssetBundleLoader>;
                    // Dependency loaders are only added to the progress list when there is no
                    // previous map row, such as the first entry or after ResetMap.
                    if ((loadList != null) && (lastMap == null))
                    {
                        Singleton<StartLoadingView>.Instance.loaderList.AddRange(loadList);
                    }
                    Singleton<StartLoadingView>.Instance.SetProgress(Singleton<MapMode>.Instance.IsFirstInToScene ? 0.8f : 3f, Singleton<MapMode>.Instance.IsFirstInToScene ? 60 : 80);

                }
            }
        }

       
		/// <summary>
		/// 场景，模型加载完成回调
		/// </summary>
		/// <param name="obj">Object.</param>
		public  void LoadSceneCallBack(UnityEngine.Object obj)
		{            
            LoadSceneBack(true);
        }

		/// <summary>
		/// Reactivating the previous map object first lets GameObject.Find, which only returns
		/// active objects, find "Map" again when the scene was reused after HideMap. ResetLayer
		/// needs that object and its "Stages" child, so a scene without them throws. The player's
		/// unbeatable state ends here, before NPCs, traps and barriers are created and the callback
		/// is invoked.
		/// </summary>
		private void LoadSceneBack(bool showMapEffect)
		{
            Singleton<MapControl>.Instance.TestLog("5");
			if(_mapGameObject != null)
			{
				_mapGameObject.SetActive(true);
			}
            _mapGameObject = GameObject.Find("Map");

            ResetLayer();

            MapWh = new Vector2(mapDataVo.width, mapDataVo.height);

			IsChange = false;

			ShowNpc();
			if(showMapEffect)	
			{
				ShowMapEffect();
			}
			ShowTrap();
			ShowBarrier();
			Singleton<MapControl>.Instance.TestLog("6");

			if(_callback != null)
			{
				_callback(MapId);
			}
        }  
   
        /// <summary>
        /// Skipped for special mirror copies or when the static HideMapEffect flag is set. The
        /// current map id is captured so a text arriving after another map switch is ignored.
        /// </summary>
        private  void ShowMapEffect()
        {
            if (isSpecialMirrorCopy)
            {
                return;
            }
            
            //为了出现360度场景特效那屏幕方便调到24点位观察特意屏蔽。
            if (HideMapEffect)
            {
                return;
            }

            string textName = "Scene/" + mapDataVo.name + "_mes.assetbundle";
            uint currentMapId = MapId;
            AssetManager.Instance.LoadAsset<TextAsset>(textName
                , text => { LoadMesTextCallBack(text, currentMapId); }
                , null, true,true,false,false,true);
        }
        /// <summary>
        /// Each line of the text has the form "name:x,y,z,rx,ry,rz,sx,sy,sz"; lines shorter than
        /// four characters are skipped. For example "fx01:1,0,2,0,90,0,1,1,1" loads
        /// Effect/Map/fx01.assetbundle and places it at local (1,0,2), rotated 90 degrees on Y,
        /// unit scale. Lines without a colon or with fewer than nine numbers throw.
        /// </summary>
        private void LoadMesTextCallBack(TextAsset text,uint mapId)
        {
            if (text == null)
                return;

            if (mapId != MapId)
                return;
            string textAsset = text.text;
            char[] spliters = new char[] { '\r', '\n' };
            string[] lines = textAsset.Split(spliters, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                if (line.Length < 4)
                    continue;
                string[] catagory = line.Split(new char[] { ':' });
                string[] floats = StringUtils.GetValueListFromString(catagory[1], ',');
                string effectId = "Effect/Map/" + catagory[0] + ".assetbundle";
                AssetManager.Instance.LoadAsset<GameObject>(effectId, (obj) =>
                {
                    if (obj == null)
                        return;
                    // Rechecked inside the nested load because the map may change again while the
                    // effect bundle is loading.
                    if (mapId != MapId)
                        return;
                    Vector3 pos = new Vector3(float.Parse(floats[0]), float.Parse(floats[1]), float.Parse(floats[2]));
                    Vector3 rot = new Vector3(float.Parse(floats[3]), float.Parse(floats[4]), float.Parse(floats[5]));
                    Vector3 scale = new Vector3(float.Parse(floats[6]), float.Parse(floats[7]), float.Parse(floats[8]));
                    GameObject effect = UnityEngine.Object.Instantiate(obj);
                    CommonEffectControler.DoGameObject(effect, effectId);
                    // The instance is kept inactive while it is reparented and transformed, then
                    // activated in its final place.
                    effect.SetActive(false);
                    effect.transform.parent = FarLayer1;
                    effect.transform.localPosition = pos;
                    effect.transform.localEulerAngles = rot;
                    effect.transform.localScale = scale;
                    effect.SetActive(true);
                }, null, true, true, false, false, true);
            }
        }

        /// <summary>
        /// Barrier effect objects keyed by monster barrier group. An active object means that
        /// group's tiles are blocked.
        /// </summary>
        public Dictionary<int, GameObject> barrierGameObjects = new Dictionary<int, GameObject>();

        public List<MapElementVo> npcs = new List<MapElementVo>();

        /// <summary>
        /// Linear search for the first barrier whose group equals the wave; null when there is no
        /// map data, no barriers or no match.
        /// </summary>
        public MapElementVo GetBarrierVo(byte monsterWave)
        {
            if (mapDataVo == null || mapDataVo.barriers == null)
                return null;

            for (int i = 0; i < mapDataVo.barriers.Length; i++)
            {
                if (mapDataVo.barriers[i].monsterBarrierGroup == monsterWave)
                {
                    return mapDataVo.barriers[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// When opening a wave without force, every lower group is first set back to active and
        /// blocking. For wave 3, groups 0, 1 and 2 are activated, then group 3 is deactivated and
        /// its tiles made walkable.
        /// </summary>
        public void DoTileDataByBarrier(byte monsterWave, bool value, bool force = false)
        {
            if (!value && !force)
            {
                for (byte i = 0; i < monsterWave; i++)
                {
                    MapElementVo barrierVo = GetBarrierVo(i);
                    if (barrierVo != null)
                    {
                        DoTileDataByBarrier(barrierVo, true);
                    }
                }
            }
            DoTileDataByBarrier(GetBarrierVo(monsterWave), value);
        }

        /// <summary>
        /// 获取当前已经打开的障碍组
        /// </summary>
        /// <returns></returns>
        public MapElementVo GetCurrentOpenBarrier()
        {
            foreach (int i in barrierGameObjects.Keys)
            {
                if(barrierGameObjects[i] != null&& !barrierGameObjects[i].activeSelf)
                {
                    return GetBarrierVo((byte)i);
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless the group's object is registered and its state differs from the
        /// requested one, so tiles are only rewritten on a real toggle. barriersX and barriersZ are
        /// read pairwise by index, and each tile is set to the opposite of the object's new active
        /// state. The force parameter is not read in this overload.
        /// </summary>
        public void DoTileDataByBarrier(MapElementVo barrier, bool value, bool force = false)
        {
            if (barrier == null)
            {
                return;
            }

            if (!barrierGameObjects.ContainsKey(barrier.monsterBarrierGroup)
                || barrierGameObjects[barrier.monsterBarrierGroup].activeSelf == value)
            {
                return;
            }

            barrierGameObjects[barrier.monsterBarrierGroup].SetActive(value);

            for (int i = 0; i < barrier.barriersX.Length; i++)
            {
                AutoRoad.intance.GetAstar().setTileWalkable(barrier.barriersX[i], barrier.barriersZ[i], !value);
            }
        }

        /// <summary>
        /// With unlock true every barrier tile becomes walkable regardless of its object. With
        /// false each tile follows the registered object, walkable when it is inactive; every group
        /// must already be registered, or the dictionary indexer throws.
        /// </summary>
        public void UnLockAllBarrier(bool unlock = true)
		{
			MapElementVo[] barriers = mapDataVo.barriers;
			if (barriers != null && barriers.Length > 0) 
			{
				for (int i = 0; i < barriers.Length; i++) 
				{
					MapElementVo vo = barriers[i];
					for (int j = 0; j < vo.barriersX.Length; j++) 
					{
						if(unlock) 
						{
							AutoRoad.intance.GetAstar().setTileWalkable(vo.barriersX[j],vo.barriersZ[j],unlock);
						} 
						else 
						{
							AutoRoad.intance.GetAstar().setTileWalkable(vo.barriersX[j],vo.barriersZ[j],!barrierGameObjects[vo.monsterBarrierGroup].activeSelf);
						}
					} 
				}
			}
		}

		/// <summary>
		/// Creates one barrier effect per barrier. Its callback places the object at the segment
		/// midpoint, points its right axis along the segment and stretches X to length/4: points
		/// (0,0) and (8,0) give position (4,0,0) and X scale 2. Each new object is registered and
		/// made blocking. When the last one is created and the player's current wave is non-zero,
		/// that wave is opened. Dictionary.Add throws if the group is already registered.
		/// </summary>
		private void ShowBarrier()
		{
			if (isSpecialMirrorCopy)
			{
				return;
			}

			MapElementVo[] barriers = mapDataVo.barriers;
            if (barriers != null)
            {
                int length = 0;

                for (int i = 0; i < barriers.Length; i++)
                {
                    MapElementVo temp = barriers[i];

                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl("20057");
                    effect.BasePosition = Vector3.zero;
                    effect.Offset = Vector3.zero;
                    effect.NeedCache = true;
                    effect.CreatedCallback = delegate(GameObject gameobject)
                    {
                        float barrierPt1X = temp.barrierPt1X;
                        float barrierPt1Z = temp.barrierPt1Z;
                        float barrierPt2X = temp.barrierPt2X;
                        float barrierPt2Z = temp.barrierPt2Z;

                        float scaleX = Vector2.Distance(new Vector2(barrierPt1X, barrierPt1Z), new Vector2(barrierPt2X, barrierPt2Z));

                        gameobject.SetActive(false);
                        gameobject.name = "barrier" + temp.monsterBarrierGroup;
                        gameobject.transform.position = new Vector3((barrierPt1X + barrierPt2X) / 2, 0, (barrierPt1Z + barrierPt2Z) / 2);
                        gameobject.transform.right = new Vector3(barrierPt2X - barrierPt1X, 0, barrierPt2Z - barrierPt1Z);
                        gameobject.transform.localScale = new Vector3(scaleX / 4, 1, 1);

                        barrierGameObjects.Add(temp.monsterBarrierGroup, gameobject);

                        DoTileDataByBarrier(temp, true);
                        length++;

                        // length counts created callbacks, so the wave is only opened once every
                        // barrier object exists.
                        if (length == barriers.Length
                            && MeVo.instance.monWave != 0)
                        {
                            DoTileDataByBarrier(MeVo.instance.monWave, false, false);
                        }
                    };
                    EffectMgr.Instance.CreateSkillEffect(effect,false,false, true);
                }
            }
        }

        /// <summary>
        /// Trp = Trap
        /// </summary>
        private void ShowTrap()
        {
			if (isSpecialMirrorCopy)
			{
				return;
			}

            //陷阱
            List<MapElementVo> trps = mapDataVo.getMapBackGroundVos();
            if (trps != null)
            {
                for (int i = 0; i < trps.Count; i++)
                {
                    MapElementVo ele = trps[i];
                    if (ele.id == 0) { continue; }
                    TrapVo trapVo = new TrapVo()
                    {
                        Id = (uint)ele.id,
                        X = ele.x,
                        Y = ele.z,
                        TrapId = (uint)ele.id
                    };

                    DisplayCreater.CreateTrap(trapVo);
                }
            }
        }

		/// <summary>
		/// npcs is cleared before the mirror check, so it stays empty in special mirror copies.
		/// Otherwise each NPC element is recorded and created at its x and z.
		/// </summary>
		private void ShowNpc()
		{
			npcs.Clear();
			if (isSpecialMirrorCopy)
			{
				return;
			}

            //NPC
            foreach (MapElementVo ele in mapDataVo.elements)
            {
                if (ele.itemType != (int)EMapItemType.NPC) { continue; }
                uint id = (uint)ele.id;
                npcs.Add(ele);
                Singleton<NpcMgr>.Instance.CreateNpc(id, ele.x, ele.z);
            }
		}

        /// <summary>
        /// Reapplies the task navigator's effect to every NPC display currently held by the app
        /// map.
        /// </summary>
        public void SetNpcTaskEffect()
        {
            List<NpcDisplay> npcTaskDisplays = AppMap.Instance.NpcDisplayList;

            for (int i = 0; i < npcTaskDisplays.Count; i++)
            {
                Singleton<TaskNavigator>.Instance.SetNpcTaskEffect(npcTaskDisplays[i]);
            }
        }
        #region 检测移动

        /// <summary>
        /// World coordinates are scaled by the same factor as isType and truncated to tile indices;
        /// fx 10 gives 16.07, so tile column 16.
        /// </summary>
        public bool isCanMove(float fx, float fy)
        {
            int x = (int)(fx * 1.6070609f);
			int y = (int)(fy * 1.6070609f);
            return isCanMoveByTile(x, y);
        }

        public bool isHalf_Transparent(float fx, float fy)
        {
            return isType(fx,fy,2);
        }

        public bool isHalf_Safe(float fx, float fy)
        {
            return isType(fx, fy, 8);     
        }

        /// <summary>
        /// Tests a bit flag in the tile at row y, column x. For fx 3.0 and fy 2.0 the tile is
        /// [3,4], and with type 2 the result is true only if that tile's value has bit 2 set.
        /// Coordinates outside the grid return false.
        /// </summary>
        public bool isType(float fx,float fy,int type)
        {
            int x =(int)(fx * 1.6070609f);
            int y = (int)(fy * 1.6070609f);

            int mapDatas = 0;
            if (x<0 || y<0 || y >= mapDataVo.tileRow || x >= mapDataVo.tileCol)
            {
                return false;
            }
            mapDatas = mapDataVo.tiles[y, x];
           
            if((mapDatas&type) == 0)
                return false;

            return true;
        }
        /// <summary>
        /// 检查地图是否存在安全区
        /// </summary>
        /// <returns></returns>
        public bool IsExistSaftArea()
        {
            if (mapDataVo==null||mapDataVo.tiles==null)
                return false;
            if (MapVo!=null&& MapVo.type == 6 && MapVo.subtype == 21)//战令幻境阵法客户端处理吧。
                return true;
            byte[,] mapData = mapDataVo.tiles;
            for (int i = 0; i < mapDataVo.tileRow; i++)
            {
                for (int j = 0; j < mapDataVo.tileCol; j++)
                {
                    if ((mapDataVo.tiles[i, j] & 8) != 0)//safe = 8
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// tile表示1/3个格子
        /// </summary>
        /// <param name="mapId">目标地图ID</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool isCanMoveByTile(uint mapId, int x, int y)
        {
            // Other maps are checked against their phase 1 data through a fresh Grid, treating a
            // non-null node as movable; barrier states of the current map do not apply there.
            if (mapId == MapId)
            {
                return isCanMoveByTile(x, y);
            }
            else
            {
                MapDataVo mapTempInfo = GetMapDataVo(mapId, 1);
                if (mapTempInfo == null)
                {
                    return false;
                }
                else
                {
                    Grid grid = new Grid(mapTempInfo);

                    return !(grid.getNode(x, y) == null);
                }
            }
        }

        /// <summary>
        /// Bounds come from the current map data, but walkability is read from the A* grid, which
        /// the barrier methods modify at runtime.
        /// </summary>
        public bool isCanMoveByTile(int x, int y)
        {
            if (x < 0 || y < 0 || y >= mapDataVo.tileRow || x >= mapDataVo.tileCol)
            {
                return false;
            }

            return AutoRoad.intance.GetAstar().getTileWalkable(x, y);
        }

        #endregion (检测移动)

        /// <summary>
        /// Clears the main texture of every material on the current stage, then unloads unused
        /// assets and forces a GC. Reading materials creates per-renderer copies, and a map without
        /// a "Stages" child throws here.
        /// </summary>
        private void ReleaseMap()
		{
			if(MapGameObject != null)
			{
                Transform stages_trans = MapGameObject.transform.Find("Stages");
                Transform stage_trans = stages_trans.GetChild(0);

                MeshRenderer[] renderers = stage_trans.GetComponentsInChildren<MeshRenderer>();

                for (int i = 0; i < renderers.Length; i++)
                {
                    Material[] materials = renderers[i].materials;
                    for (int j = 0; j < materials.Length; j++)
                    {
                        materials[j].SetTexture("_MainTex", null);
                    }
                }
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
			}
		}

		/// <summary>
		/// Requires MapGameObject with a "Stages" child. The first stage becomes FarLayer1 and
		/// provides the camera transform, and shaders are reloaded on the whole map first.
		/// </summary>
		private void ResetLayer()
		{
            Transform stages_trans = MapGameObject.transform.Find("Stages");
			Transform stageTrans = stages_trans.GetChild(0);

			FarLayer1 = stageTrans;
            Transform trans = stageTrans;

            //为模型加shader
            ModelEffectManager.ReloadShader(MapGameObject);

			_cameraTransform = trans.Find("camera");
		}

		//传送过程中隐藏现实地图
		public void HideMap()
		{
			if(MapGameObject == null)
				return;

			MapGameObject.SetActive(false);
		}

		//传送结束后显示现实地图
		public void ShowMap()
		{
			if(MapGameObject == null)
				return;

			MapGameObject.SetActive(true);
		}

        /// <summary>
        /// 当前地图是否显示聊天窗口
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool IsShowChat(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null && mapVo.talk_button == true) 
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empty string when the map id has no row.
        /// </summary>
        public string GetMapName(uint mapId)
        {
            string mapName = string.Empty;
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            if (vo != null)
            {
                mapName = vo.name;
            }
            return mapName;
        }

        /// <summary>
        /// Static switch that makes ShowMapEffect return before loading any effect text.
        /// </summary>
        public static bool HideMapEffect = false;
    }
}
