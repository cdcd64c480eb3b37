/*
 * Keeps the registry of everything displayed on the current map: a master list of objects searched
 * by key, plus typed lists of players, followers, monsters, NPCs, pets, traps, elves and
 * monuments. AddDisplay files each object into the master list and a typed list by its Type code,
 * while AddMonster files monsters only into the normal or collection monster list; remove undoes
 * both and either disposes the object or caches it. Lookups build a key of the form type_id and
 * scan the master list, and the transfer checks compare a position against the transfer points in
 * MapParser's map data. The shared Instance registers itself with MapParser when it is
 * constructed, and dispose empties every list but keeps the local player in the player list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.effect;
using com.elrinia.bases.display.vo;
using UnityEngine;
namespace com.game
{
    public class AppMap
    {
        /// <summary>
        /// Created when the class is first used; its constructor hands this instance to MapParser,
        /// so the parser and this registry refer to each other from the start.
        /// </summary>
        public static AppMap Instance = new AppMap();
        /// <summary>
        /// Map point reference held for other code to read; dispose sets it back to null.
        /// </summary>
        public MapPointDisplay MapPointDisplay;

        /// <summary>
        /// Master list searched by GetDisplay and GetDropDisplay; AddDisplay puts an object here
        /// only if it accepts the object's Type, and it never puts the local player here.
        /// </summary>
        private IList<BaseDisplay> objectList;

        /// <summary>
        /// The typed lists are filled alongside objectList, and remove takes an object out of
        /// whichever of them its runtime class matches.
        /// </summary>
        private IList<PlayerDisplay> _playerList;
        private IList<FollowDisplay> _followList;
        private List<MonsterDisplay> _monsterList;
        /// <summary>
        /// Monsters whose MonsterVo.type is COLLECTION or NPCTOOL are kept apart, so monsterList,
        /// MonsterNumber and GetLiveMonsterNum cover only the other monsters.
        /// </summary>
        private List<MonsterDisplay> _collectionMonsterList;
        private List<ServerNpcDisplay> _serverNpcList;
        private List<NpcDisplay> _npcList;
        private List<PetDisplay> _petDisplayList;
        private List<ElfDisplay> _elfList;
        public List<MonumentDisplay> MonumentList;
        //公会保护神像
        public GuildTemperanceDisplay GuildTemperance;

        private List<TrapDisplay> _trapDisplayList; //陷阱
        /// <summary>
        /// The local player; AddDisplay puts it into the player list but never into objectList, and
        /// dispose puts it back into the player list.
        /// </summary>
        private MeDisplay _me;

        // 建立地图服务
        public AppMap()
        {
            // Registration happens before the lists below are created, so any call back into this
            // object during SetAppMap would find them null.
            MapParser.Instance.SetAppMap(this);
            objectList = new List<BaseDisplay>();

            _playerList = new List<PlayerDisplay>();
            _followList = new List<FollowDisplay>();
            _monsterList = new List<MonsterDisplay>();
            _serverNpcList = new List<ServerNpcDisplay>();
            _npcList = new List<NpcDisplay>();
            _petDisplayList = new List<PetDisplay>();
            _trapDisplayList = new List<TrapDisplay>();

            _collectionMonsterList = new List<MonsterDisplay>();
            _elfList = new List<ElfDisplay>();
            MonumentList = new List<MonumentDisplay>();
        }
        
        public MeDisplay me
        {
            get { return _me; }
            set { _me = value; }
        }
        /// <summary>
        /// Includes the local player once AddDisplay or dispose has put it there.
        /// </summary>
        public IList<PlayerDisplay> playerList
        {
            get { return _playerList; }
        }
        public IList<FollowDisplay> followList
        {
            get { return _followList; }
        }
        public List<MonsterDisplay> monsterList
        {
            get { return _monsterList; }
        }
        public IList<ServerNpcDisplay> serverNpcList
        {
            get { return _serverNpcList; }
        }
        public IList<PetDisplay> petList
        {
            get { return _petDisplayList; }
        }

        public List<TrapDisplay> trapList
        {
            get { return _trapDisplayList; }
        }
        /// <summary>
        /// Exposes the master list itself, so anything added through it bypasses the type checks
        /// and the typed lists in AddDisplay.
        /// </summary>
        public IList<BaseDisplay> ObjectList
        {
            get { return objectList; }
        }

        public List<ElfDisplay> ElfList
        {
            get { return _elfList; }
        }

        public List<NpcDisplay> NpcDisplayList
        {
            get { return _npcList; }
        }

        /// <summary>
        /// Marks every object in objectList as not in use without removing any; the local player is
        /// never in that list, so its IsUsing flag is not changed.
        /// </summary>
        internal void stopRender()
        {
            foreach (BaseDisplay temp in objectList)
            {
                temp.IsUsing = false;
            }
        }
        
        /// <summary>
        /// Scans the trap list in order and returns the first trap whose vo Id equals id, or null
        /// when none matches or the list is empty.
        /// </summary>
        public TrapDisplay GetTrapDisplay(ulong id)
        {
            foreach (var item in trapList)
            {
                if (id == item.GetVo().Id) return item;
            }
            return null;
        }


        /// <summary>
        /// Files a display by its Type code, and the codes match the lookups below: 100 with
        /// GetPlayer, 200 with GetNpc, 201 with GetServerNpc, 400 with GetMonster, 402 with GetPet,
        /// 405 with GetFollow and 500 with GetMapPoint. Types 101, 403, 600, 10000 and any code not
        /// listed are not registered at all, so GetDisplay cannot find them through this path.
        /// </summary>
        public void AddDisplay(BaseDisplay temp)
        {
            // Every player goes into the player list, the local one included, so ShowOtherPlayer
            // and GetPlayer can see it.
            if (temp.Type == 100)
            {
                _playerList.Add(temp as PlayerDisplay);
                // On a marry map while the marry story flag is set, an arriving player is stopped
                // and its body, name and title are hidden.
                if (MapParser.Instance.IsMarryMap && Singleton<MarryMode>.Instance.isMarryStroy)
                {
                    temp.GetMeVoByType<PlayerVo>().Controller.StopWalk(true);
                    temp.GoBase.SetActive(false);
                    temp.Controller.SetGoNameVisible(false);
                    (temp as PlayerDisplay).SetTitleVisible(false);

                }
                // Keeping the local player out of objectList means stopRender, the key lookups and
                // dispose's removal loop never touch it; GetPlayer finds it through me instead.
                if (temp != _me)
                {
                    objectList.Add(temp);
                }
            }
            else if (temp.Type == 101)
            {
            }
            else if (temp.Type == 200)
            {
                objectList.Add(temp);
                NpcDisplayList.Add(temp as NpcDisplay);
            }
            else if (temp.Type == 201)
            {
                objectList.Add(temp);
                serverNpcList.Add(temp as ServerNpcDisplay);
            }
            else if (temp.Type == 400 || temp.Type == 300)
            {
                // Codes 400 and 300 only join objectList; the monster lists are filled by
                // AddMonster.
                objectList.Add(temp);
            }
            else if (temp.Type == 405)
            {
                objectList.Add(temp);
                _followList.Add(temp as FollowDisplay);
            }
            else if (temp.Type == 402)
            {
                objectList.Add(temp);
                _petDisplayList.Add(temp as PetDisplay);
            }
            else if (temp.Type == 403)
            {
                return;
            }
            else if (temp.Type == 500)
            {
                objectList.Add(temp);
            }
            else if (temp.Type == 501)
            {
                objectList.Add(temp);
                _trapDisplayList.Add(temp as TrapDisplay);
            }
            else if (temp.Type == 701)
            {
                objectList.Add(temp);
                
            }
            else if (temp.Type == 705)
            {
                objectList.Add(temp);

            }
            else if (temp.Type == 702)
            {
                objectList.Add(temp);
                _elfList.Add(temp as ElfDisplay);
            }
            else if (temp.Type == 600)
            {
                return;
            }
            else if (temp.Type == 10000)
            {
                return;
            }
            else if (temp.Type == 699 || temp.Type == 700 || temp.Type == 698|| temp.Type==1 ||temp.Type==2)
            {
                objectList.Add(temp);
            }
            else if (temp.Type == 800)
            {
                objectList.Add(temp);
                MonumentList.Add(temp as MonumentDisplay);
            }
            else if (temp.Type == 900)
            {
                objectList.Add(temp);
                // Only one guild statue is tracked: a later type 900 display replaces this
                // reference, and the earlier one stays in objectList.
                GuildTemperance = temp as GuildTemperanceDisplay;
            }
        }

        /// <summary>
        /// Chooses the list by MonsterVo.type. remove applies the same test, so if the type changed
        /// while the monster was on the map, remove would look in the wrong list.
        /// </summary>
        public void AddMonster(MonsterDisplay display)
        {
            if (display.MonsterVo.type == (int)MonsterType.COLLECTION || display.MonsterVo.type == (int)MonsterType.NPCTOOL)
            {
                _collectionMonsterList.Add(display);
            }
            else
            {
                _monsterList.Add(display);
            }
        }

        public PlayerDisplay GetPlayer(string id)
        {
            // The local player is not in objectList, so it is matched first by formatting its
            // numeric Id with the invariant culture and comparing that text with id; otherwise the
            // key search runs with type 100.
            if (me != null && StringUtils.isEqualsExcFree(me.GetVo().Id.ToString(CultureInfo.InvariantCulture),
                id))
            {
                return me;
            }
            return GetDisplay(id, 100) as PlayerDisplay;
        }

        public FollowDisplay GetFollow(string id)
        {
            return GetDisplay(id, 405) as FollowDisplay;
        }

        public NpcDisplay GetNpc(string id)
        {
            return GetDisplay(id, 200) as NpcDisplay;
        }

        /// <summary>
        /// Compares the numeric vo Id directly and scans from the newest entry backwards, so the
        /// most recently added NPC with that Id wins.
        /// </summary>
        public NpcDisplay GetNpcDisplay(uint npcId)
        {
            for (int i = NpcDisplayList.Count - 1; i >= 0; i--)
            {
                if (NpcDisplayList[i].GetVo().Id == npcId)
                    return NpcDisplayList[i];
            }
            return null;
        }

        public CopyPointDisplay GetCopyPoint(string id)
        {
            return GetDisplay(id, 600) as CopyPointDisplay;
        }

        /// <summary>
        /// Returns the first transfer in the current map data whose tar_Map equals mapId, or null
        /// when the map has no transfers or none of them leads there.
        /// </summary>
        public MapTransferVo GetMapPointByMapid(uint mapId)
        {
            var mapdata = MapParser.Instance.mapDataVo.transfers;
            if (mapdata != null && mapdata.Length > 0)
            {
                foreach (var item in mapdata)
                {
                    if (item.tar_Map == mapId)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 显示显示对象 
        /// </summary>
        public MapPointDisplay GetMapPoint(string id)
        {
            return GetDisplay(id, 500) as MapPointDisplay;
        }

        public MonsterDisplay GetMonster(string id)
        {
            return GetDisplay(id, 400) as MonsterDisplay;
        }

        public ServerNpcDisplay GetServerNpc(string id)
        {
            return GetDisplay(id, 201) as ServerNpcDisplay;
        }

        public PetDisplay GetPet(string id)
        {
            return GetDisplay(id, 402) as PetDisplay;
        }

        /// <summary>
        /// Returns the list object itself, so a caller that changes it changes this registry.
        /// </summary>
        public List<MonsterDisplay> GetMonster()
        {
            return _monsterList;
        }

        /// <summary>
        /// Counts every entry in monsterList, dead or alive; GetLiveMonsterNum is the one that
        /// filters by hit points.
        /// </summary>
        public int MonsterNumber
        {
            get { return _monsterList.Count; }
        }

        /// <summary>
        /// Builds the lookup key as type, then an underscore, then id; for example GetMonster("42")
        /// searches for the key "400_42". When StringUtils.isEmpty reports id as empty, null is
        /// returned without searching.
        /// </summary>
        public BaseDisplay GetDisplay(string id, int type)
        {
            if (StringUtils.isEmpty(id)) return null;
            return GetDisplay(type + "_" + id);
        }

        /// <summary>
        /// 根据显示对象的key，去拿显示对象
        /// </summary>
        internal BaseDisplay GetDisplay(string key)
        {
            if (StringUtils.isEmpty(key)) return null;
            // Scans from the end, so if two objects share a key the most recently added one is
            // returned; string.Compare is culture-sensitive, and a result of zero counts as a
            // match.
            for (int i = objectList.Count - 1; i >= 0; i--)
            {
                if (string.Compare(objectList[i].Key, key) == 0)
                {
                    return objectList[i];
                }
            }
            return null;
        }

        public BaseDisplay GetDropDisplay(uint dropId, ulong ownerId)
        {
            BaseDisplay tempDisplay = null;
            DisplayVo vo = null;
            // Matches on dropId and ownerId together, newest first; an object that agrees on only
            // one of the two is not returned.
            for (int i = objectList.Count - 1; i >= 0; i--)
            {
                tempDisplay = objectList[i];
                vo = tempDisplay.GetVo();
                if (vo.dropId == dropId && vo.ownerId == ownerId) return tempDisplay;
            }
            return null;
        }

        /// <summary>
        /// 删除地图上的物件
        /// </summary>
        public bool remove(BaseDisplay display, bool dispose = true)
        {
            // Clears IsUsing and detaches the object from JianShiAiController first, then takes it
            // out of each typed list its runtime class matches. With dispose true, a monster goes
            // to MonsterMgr's cache rather than being disposed, and every other kind is disposed;
            // with dispose false the object is left intact. The result is true only when the
            // object was in objectList, so a monster registered only through AddMonster leaves its
            // list but yields false.
            if (display == null) return false;
            display.IsUsing = false;
            JianShiAiController.RemoveDisplay(display);

            if (display is PlayerDisplay)
            {
                _playerList.Remove((PlayerDisplay)display);
            }

            if (display is MonsterDisplay)
            {
                MonsterDisplay monster = (MonsterDisplay)display;
                if (monster.MonsterVo.type == (int)MonsterType.COLLECTION || monster.MonsterVo.type == (int)MonsterType.NPCTOOL)
                {
                    _collectionMonsterList.Remove(monster);
                }
                else
                {
                    _monsterList.Remove(monster);
                }
                if (dispose)
                {
                    MonsterMgr.Instance.AddMonCache(monster);
                }
                //如果当前被显示的怪被移除，则隐藏其名称
                if (MainTopLeftView.Instance.mvo.Id == monster.Monster.Id)
                {
                    MainTopLeftView.Instance.isShowNameLv = false;
                }
            }
            else
            {
                if (display is TrapDisplay)
                {
                    _trapDisplayList.Remove((TrapDisplay)display);
                }
                if (display is FollowDisplay)
                {
                    _followList.Remove((FollowDisplay)display);
                }
                if (display is PetDisplay)
                {
                    _petDisplayList.Remove((PetDisplay)display);
                }
                if (display is ServerNpcDisplay)
                {
                    _serverNpcList.Remove((ServerNpcDisplay)display);
                }
                if (display is NpcDisplay)
                {
                    _npcList.Remove((NpcDisplay)display);
                }
                if (display is ElfDisplay)
                {
                    _elfList.Remove((ElfDisplay)display);
                }
                if (display is MonumentDisplay)
                {
                    MonumentList.Remove((MonumentDisplay)display);
                }

                if (dispose)
                {
                    display.Dispose();
                }
            }

            // IndexOf is checked first so the return value tells the caller whether the object was
            // actually registered in objectList.
            if (objectList.IndexOf(display) != -1)
            {
                objectList.Remove(display);
                return true;
            }

            return false;
        }

        // 销毁
        public virtual void dispose()
        {
            // The typed lists are cleared first. objectList is then emptied by repeatedly removing
            // its first entry through remove, which takes that entry out of objectList on each
            // pass. remove runs with dispose left true, so monsters go to the cache and everything
            // else is disposed. Traps are not cleared here; each one leaves its list when remove
            // handles it.
            MapPointDisplay = null;
            GuildTemperance = null;
            _playerList.Clear();
            _followList.Clear();
            _monsterList.Clear();
            MonumentList.Clear();
            _collectionMonsterList.Clear();
            _elfList.Clear();
            _npcList.Clear();
            _petDisplayList.Clear();
            _serverNpcList.Clear();

            BaseDisplay temp = null;

            while (objectList.Count > 0)
            {
                temp = objectList[0];
                remove(temp);
            }

            // Clearing the player list also dropped the local player, and the loop above never
            // touched it, so it is put back and the player list still holds it afterwards.
            if (_me != null)
            {
                _playerList.Add(_me);
            }
        }

        public void HideOtherPlayer()
        {
            // Same as calling ShowOtherPlayer with false.
            ShowOtherPlayer(false);
        }

        public void ShowOtherPlayer(bool isShow = true)
        {
            // Sets the visibility of every other player's body, clothing, pets, guard, name,
            // title, foot shadow, mount and attached effects to isShow. The local player and any
            // player whose PlayerVo has isMachine set are skipped and keep their current state.
            // The branches depend on MapControl.isCityMap, and only the city branch also toggles
            // the fashion and weapon strengthening effects.
            foreach (var temp in _playerList)
            {
                if (temp == me) continue;
                if (temp.GetMeVoByType<PlayerVo>().isMachine) continue;//不显示挂机玩家
                if (!MapControl.isCityMap)
                {
                    if (temp.GoBase != null) temp.GoBase.SetActive(isShow);
                    if (temp.GoCloth != null) temp.GoCloth.SetActive(isShow);
                    int length = temp.PetList.Count;
                    // Walks the pets from the last index down: with three pets, length starts at
                    // 3, the body runs for 2, 1 and 0, and the loop stops when --length reaches
                    // -1.
                    while (--length > -1)
                    {
                        PetDisplay tmp = temp.PetList[length];
                        if (tmp != null)
                        {
                            if (tmp.GoBase != null) tmp.GoBase.SetActive(isShow);
                            if (tmp.GoCloth != null) tmp.GoCloth.SetActive(isShow);
                            tmp.ShowFootShadow(isShow);
                        }
                        if (tmp != null && tmp.Controller != null)
                        {
                            tmp.Controller.SetGoNameVisible(isShow);
                            if (tmp.Controller.GoHealth != null) tmp.Controller.GoHealth.SetActive(isShow);
                        }
                    }
                    if (temp.guardDisplay != null)
                    {
                        if (temp.guardDisplay.GoCloth != null)
                        { temp.guardDisplay.GoCloth.SetActive(isShow); }
                    }
                    
                    if (temp.Controller != null)
                    {
                        temp.Controller.SetGoNameVisible(isShow);
                        if (temp.Controller.GoHealth != null)
                        { temp.Controller.GoHealth.SetActive(isShow); }
                    }
                    temp.SetTitleVisible(isShow);
                    // Called with no argument, so the state of the meditation effect is decided
                    // inside PlayerDisplay rather than taken from isShow.
                    temp.SetMeditationEffect();
                    temp.ShowFootShadow(isShow);
                    if (temp.GoMount != null&&temp.GoMount.gameObject!=null)
                    { temp.GoMount.gameObject.SetActive(isShow); }
                    if (temp.GamiEffectObj != null)
                    { temp.GamiEffectObj.SetActive(isShow); }
                    if (temp.GoCharger != null)
                    { temp.GoCharger.SetActive(isShow); }
                    // showMaid
                    if (temp.maidDisplay != null)
                    {
                        if (temp.maidDisplay.GoCloth != null)
                        { temp.maidDisplay.GoCloth.SetActive(isShow); }
                        if (temp.maidDisplay.GoName != null)
                        { temp.maidDisplay.GoName.SetActive(isShow); }

                    }
                    // show shouhu
                    if (temp.shouHuDisplay != null)
                    {
                        if (temp.shouHuDisplay.GoCloth != null)
                        { temp.shouHuDisplay.GoCloth.SetActive(isShow); }
                    }
               
                    
                }
                else
                {
                    if (temp.GoBase != null) temp.GoBase.SetActive(isShow);
                    if (temp.GoCloth != null) temp.GoCloth.SetActive(isShow);
                    int length = temp.PetList.Count;
                    while (--length > -1)
                    {
                        PetDisplay tmp = temp.PetList[length];
                        if (tmp != null)
                        {
                            if (tmp.GoBase != null) tmp.GoBase.SetActive(isShow);
                            if (tmp.GoCloth != null) tmp.GoCloth.SetActive(isShow);
                            tmp.ShowFootShadow(isShow);
                        }
                        if (tmp != null && tmp.Controller != null)
                        {
                            tmp.Controller.SetGoNameVisible(isShow);
                            if (tmp.Controller.GoHealth != null) tmp.Controller.GoHealth.SetActive(isShow);
                        }
                    }
                    if (temp.guardDisplay != null)
                    {
                        if (temp.guardDisplay.GoCloth != null)
                        { temp.guardDisplay.GoCloth.SetActive(isShow); }
                    }
                    if (temp.Controller != null)
                    {
                        temp.Controller.SetGoNameVisible(isShow);
                        if (temp.Controller.GoHealth != null)
                        { temp.Controller.GoHealth.SetActive(false); }
                    }
                    temp.SetTitleVisible(isShow);
                    temp.SetMeditationEffect();
                    temp.ShowFootShadow(isShow);
                    if (temp.GoMount != null&&temp.GoMount.gameObject!=null)
                    { temp.GoMount.gameObject.SetActive(isShow); }
                    if (temp.GamiEffectObj != null)
                    { temp.GamiEffectObj.SetActive(isShow); }
                    if (temp.GoCharger != null)
                    { temp.GoCharger.SetActive(isShow); }
                    // showMaid
                    if (temp.maidDisplay != null)
                    {
                        if (temp.maidDisplay.GoCloth != null)
                        { temp.maidDisplay.GoCloth.SetActive(isShow); }
                        if (temp.maidDisplay.GoName != null)
                        { temp.maidDisplay.GoName.SetActive(isShow); }

                    }
                    // show shouhu
                    if (temp.shouHuDisplay != null)
                    {
                        if (temp.shouHuDisplay.GoCloth != null)
                        { temp.shouHuDisplay.GoCloth.SetActive(isShow); }
                    }
                    if (temp.GoFashionStrenEffect != null)
                    {
                        temp.GoFashionStrenEffect.SetActive(isShow);
                    }
                    if (temp.GoWeaponStrenEffect != null)
                    {
                        temp.GoWeaponStrenEffect.SetActive(isShow);
                    }
                    
                }
            }
        }

    #region

   

        /// <summary>
        /// 检查玩家的当前位置是否进入传送点，如果进入传送点，返回传送id
        /// </summary>
        /// <param name="pos">玩家的当前位置</param>
        public MapTransferVo CheckTransformPos(Vector3 pos)
        {
            // Returns the first transfer of the current map whose point (x, 0, z) lies within
            // reach of pos, or null. While isSpecialMirrorCopy is set, no transfer is ever
            // reported.
            if(MapParser.Instance.isSpecialMirrorCopy)
            {
                return null;
            }
            var mapdata = MapParser.Instance.mapDataVo.transfers;
            if (mapdata != null && mapdata.Length > 0)
            {
                foreach (var item in mapdata)
                {
                    SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)item.id);
                    // The reach is 0.7 by default and 1.26 when the transfer's SysTransPosVo has
                    // type 1. For example, pos (3, 0, 3.5) and a transfer at x 3, z 3 are 0.5
                    // apart and match either way, while at 1.0 apart only a type 1 transfer
                    // matches. The target point has y set to 0, so a nonzero pos.y adds to the
                    // distance.
                    float distance = 0.7f;
                    if (vo != null && vo.type == 1)
                    {
                        distance = 1.26f;
                    }

                    if (Vector3.Distance(pos, new Vector3(item.x, 0, item.z)) <= distance)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 检查指定地图的传送点
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos, uint mapId)
        {
            // Reads the transfers of the given map through MapParser.GetMapDataVo rather than the
            // current map data. It treats each transfer's tx and ty as the x and z of the point,
            // uses a fixed reach of 2.1 for every transfer, and does not check the special mirror
            // copy flag.
            var mapdata = MapParser.GetMapDataVo(mapId, 1).transfers;
            if (mapdata != null && mapdata.Length > 0)
            {
                foreach (var item in mapdata)
                {
                    SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)item.id);
                    float distance = 2.1f;
                    if (Vector3.Distance(pos, new Vector3(item.tx, 0, item.ty)) <= distance)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 获取当前地图活着的怪物数量
        /// </summary>
        public int GetLiveMonsterNum()
        {
            // Counts only entries in monsterList that are not null, have a Monster and have CurHp
            // above zero; collection and NPCTOOL monsters sit in the other list and are never
            // counted.
            int liveCount = 0;
            foreach (MonsterDisplay monsterDisplay in monsterList)
            {
                if (monsterDisplay != null && monsterDisplay.Monster != null && monsterDisplay.Monster.CurHp > 0)
                {
                    liveCount++;
                }
            }
            return liveCount;
        }
    }
}
