/*
 * Load must run before any lookup: it reads the whole blob from the streaming assets folder,
 * replaces tables, and rebuilds typeTables from the runtime class of the first row in each table.
 * The typed getters all go through GetDicByType, either fetching one row by key or, via Find,
 * scanning a fresh list built from the class's table and returning the first match. The
 * string-keyed overloads reach the same tables by name instead. Map layouts are read lazily from
 * their own text files and cached in mapDatas, misses included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.module.Contract;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Holds the static config tables read from the data blob. A table is found either by its name
    /// in the blob or by the class of its rows; a missing row is null and a missing table is empty.
    /// </summary>
    public class BaseDataMgr
    {
        /// <summary>
        /// Shared instance; its tables stay empty until Load is called on it.
        /// </summary>
        public static BaseDataMgr instance = new BaseDataMgr();

        /// <summary>
        /// Set only as the last step of Load, so it stays false if reading or parsing the blob
        /// throws.
        /// </summary>
        public bool inited;

        /// <summary>
        /// Table name from the blob mapped to that table's rows; each inner dictionary maps a row
        /// key to its row object.
        /// </summary>
        private Dictionary<string, Dictionary<uint, object>> tables = new Dictionary<string, Dictionary<uint, object>>();
        /// <summary>
        /// Row class mapped to the very same inner dictionary held in tables, not a copy. If two
        /// tables start with rows of the same class, the one enumerated later wins. An empty table
        /// gets no entry here.
        /// </summary>
        private Dictionary<Type, Dictionary<uint, object>> typeTables = new Dictionary<Type, Dictionary<uint, object>>();
        /// <summary>
        /// Resource id mapped to its parsed layout; null is stored for absent files so the disk is
        /// not checked again for that id.
        /// </summary>
        private Dictionary<uint, MapDataVo> mapDatas = new Dictionary<uint, MapDataVo>();

        //读取配置数据
        public void Load()
        {
            // File.ReadAllBytes throws when the file is missing, which leaves inited false and the
            // old tables in place.
            byte[] data = File.ReadAllBytes(Application.streamingAssetsPath + "/Data/sysdata.bytes");
            // Replaces the whole dictionary, so a second Load drops every table from the first.
            tables = SysDataRead.Read(data);
            // Cleared so that a class indexed by an earlier Load can't keep pointing at a table
            // that is gone.
            typeTables.Clear();
            foreach (Dictionary<uint, object> table in tables.Values)
            {
                foreach (object row in table.Values)
                {
                    // Only the first row's class is recorded, then break leaves the loop; rows of
                    // other classes in the same table are reached only through their table name.
                    typeTables[row.GetType()] = table;
                    break;
                }
            }
            inited = true;
        }

        public Dictionary<uint, object> GetDicByType<T>()
        {
            Dictionary<uint, object> table;
            // An unknown class gets a new empty dictionary on every call, never stored, so adding
            // to it changes nothing.
            if (!typeTables.TryGetValue(typeof(T), out table))
            {
                table = new Dictionary<uint, object>();
            }
            return table;
        }

        public T GetDataById<T>(uint id) where T : class
        {
            object vo;
            // TryGetValue leaves vo null when the key is absent; the as cast also yields null when
            // the stored row isn't a T.
            GetDicByType<T>().TryGetValue(id, out vo);
            return vo as T;
        }

        public T GetDataById<T>(int id) where T : class
        {
            // The unchecked cast wraps negatives, so -1 looks up key 4294967295.
            return GetDataById<T>((uint)id);
        }

        //没有id这一行时取defaultId这一行
        public T GetDataById<T>(uint id, uint defaultId) where T : class
        {
            // Falls back only when the first lookup is null: with id 7 missing and defaultId 1
            // present, row 1 is returned; with both missing, null.
            return GetDataById<T>(id) ?? GetDataById<T>(defaultId);
        }

        public List<T> GetDataListByType<T>()
        {
            // A new list on every call, in the dictionary's enumeration order; callers may change
            // it without touching the table.
            List<T> list = new List<T>();
            foreach (object vo in GetDicByType<T>().Values)
            {
                // The cast throws InvalidCastException if any row in the table is not a T, since
                // the table was chosen from its first row only.
                list.Add((T)vo);
            }
            return list;
        }

        //lua用: type为数据中的表名
        public object GetDataById(string type, uint id)
        {
            Dictionary<uint, object> table;
            object vo = null;
            // Null both for an unknown table name and for a missing id.
            if (tables.TryGetValue(type, out table))
            {
                table.TryGetValue(id, out vo);
            }
            return vo;
        }

        public object GetDataListByType(string type)
        {
            Dictionary<uint, object> table;
            // Never null: an unknown table name gives an empty list, typed as object for callers
            // that take the table by name.
            List<object> list = new List<object>();
            if (tables.TryGetValue(type, out table))
            {
                list.AddRange(table.Values);
            }
            return list;
        }

        private T Find<T>(Predicate<T> match) where T : class
        {
            // Copies the whole table into a list on each call and scans it linearly; List.Find
            // returns null when nothing matches.
            return GetDataListByType<T>().Find(match);
        }

        public SysMapVo GetMapVo(uint id)
        {
            return GetDataById<SysMapVo>(id);
        }

        public SysItemVo getGoodsVo(uint id)
        {
            return GetDataById<SysItemVo>(id);
        }

        public SysEquipVo getEquipVo(uint id)
        {
            return GetDataById<SysEquipVo>(id);
        }

        public SysMonsterVo getSysMonsterVo(uint id)
        {
            return GetDataById<SysMonsterVo>(id);
        }

        public SysNpcVo GetNpcVoById(uint id)
        {
            return GetDataById<SysNpcVo>(id);
        }

        public SysNpcVo GetSysNpcVoFromPanelId(string panelId)
        {
            return Find<SysNpcVo>(vo => vo.function == panelId);
        }

        public SysSkillBaseVo GetSysSkillBaseVo(uint id)
        {
            return GetDataById<SysSkillBaseVo>(id);
        }

        public SysSkillActionVo GetSysSkillActionVo(uint id)
        {
            return GetDataById<SysSkillActionVo>(id);
        }

        public SysBuffVo GetSysBuffVo(uint id, uint lvl)
        {
            // Both id and lvl must match, since the buff table can hold several rows per id.
            return Find<SysBuffVo>(vo => vo.id == id && vo.lvl == lvl);
        }

        public SysTask GetSysTaskVo(uint id)
        {
            return GetDataById<SysTask>(id);
        }

        public SysDungeonTreeVo GetSysDungeonTree(uint id)
        {
            return GetDataById<SysDungeonTreeVo>(id);
        }

        public SysDungeonRewardVo GetSysDungeonReward(uint mapId)
        {
            return Find<SysDungeonRewardVo>(vo => vo.map_id == mapId);
        }

        public List<uint> GetMapMonList(uint mapId, bool distinct)
        {
            List<uint> list = new List<uint>();
            // Only the first dungeon row for the map is used.
            SysDungeonMon vo = Find<SysDungeonMon>(mon => mon.map_id == mapId);
            if (vo != null)
            {
                // Splitting on brackets and commas turns "[101,102,101]" into 101, 102, 101; with
                // distinct true the result is [101, 102], with false [101, 102, 101]. A piece with
                // any other non-digit character makes uint.Parse throw.
                foreach (string monIdText in vo.list.Split(new char[] { '[', ']', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    uint monId = uint.Parse(monIdText);
                    if (!distinct || !list.Contains(monId))
                    {
                        list.Add(monId);
                    }
                }
            }
            return list;
        }

        //地图布局: Data/Map/<资源id>.txt, 没有该文件时为null
        public MapDataVo GetMapDataVo(uint resourceId)
        {
            MapDataVo vo;
            // Both hits and stored misses skip the disk; a null stored for an absent file stays
            // until the process ends, even if the file appears later.
            if (!mapDatas.TryGetValue(resourceId, out vo))
            {
                string path = Application.streamingAssetsPath + "/Data/Map/" + resourceId + ".txt";
                if (File.Exists(path))
                {
                    // Reads the entire layout file at once and hands all its lines to MapDataVo.
                    vo = new MapDataVo(File.ReadAllLines(path));
                }
                mapDatas[resourceId] = vo;
            }
            return vo;
        }

        public SysThroughVo GetTower(uint mapId)
        {
            return Find<SysThroughVo>(vo => vo.map_id == mapId);
        }

        public object GetTowerID(uint mapId)
        {
            return GetTower(mapId);
        }

        public List<SysThroughVo> GetTowerList()
        {
            return GetDataListByType<SysThroughVo>();
        }

        public SysTrumpVo GetSysTrump(uint id)
        {
            return GetDataById<SysTrumpVo>(id);
        }

        public SysPriceVo GetSysPriceVos(uint id)
        {
            return GetDataById<SysPriceVo>(id);
        }

        public SysColorVo getColorVo(uint color)
        {
            return GetDataById<SysColorVo>(color);
        }

        //合成关系: 材料id -> 合成物id
        public Dictionary<uint, uint> getCompositeRelations()
        {
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (SysCombineVo vo in GetDataListByType<SysCombineVo>())
            {
                // Rows with an empty formula, an empty first formula entry or an empty target are
                // skipped. Only the first number of the first formula entry and the first target
                // are used: formula [[2001, 3]] with target [3001] adds 2001 → 3001, and a later
                // row with the same material overwrites it.
                if (vo.formula.Length > 0 && vo.formula[0].Length > 0 && vo.target.Length > 0)
                {
                    dic[vo.formula[0][0]] = vo.target[0];
                }
            }
            return dic;
        }

        public SysPurify GetSysPurifyVoByStar(uint star)
        {
            return Find<SysPurify>(vo => vo.star == star);
        }

        public int GetPurifyMaxLv()
        {
            // Starts at 0, so an empty table gives 0.
            int max = 0;
            foreach (SysPurify vo in GetDataListByType<SysPurify>())
            {
                max = Math.Max(max, vo.star);
            }
            return max;
        }

        public SysSoulExp GetSoulExpVo(uint color, uint lvl)
        {
            return Find<SysSoulExp>(vo => vo.color == color && vo.lvl == lvl);
        }

        public SysFightAwakeBreak GetBreakInfo(uint fsId, uint lvl)
        {
            return Find<SysFightAwakeBreak>(vo => vo.fight_id == fsId && vo.id == lvl);
        }

        public SysFightAwakeStar GetTrainInfo(uint star, uint lvl)
        {
            return Find<SysFightAwakeStar>(vo => vo.id == star && vo.rank == lvl);
        }

        public SysSpiritBreak GetSpirit(uint spiritId)
        {
            return Find<SysSpiritBreak>(vo => vo.spirit_id == spiritId);
        }

        public SysSpiritStar GetSpiritStarInfo(uint star, uint grade)
        {
            return Find<SysSpiritStar>(vo => vo.id == star && vo.rank == grade);
        }

        public SysMaidBreak GetMaid(uint maidId)
        {
            return Find<SysMaidBreak>(vo => vo.maid_id == maidId);
        }

        public SysMaidStar GetMaidStarInfo(uint star, uint grade)
        {
            return Find<SysMaidStar>(vo => vo.id == star && vo.rank == grade);
        }

        public SysWingSendVo GetWingSendVo(uint type, uint id)
        {
            return Find<SysWingSendVo>(vo => vo.type == type && vo.id == id);
        }

        public SysWingAwakeVo GetWingAwakenVo(uint id, byte lvl)
        {
            return Find<SysWingAwakeVo>(vo => vo.id == id && vo.lvl == lvl);
        }

        public uint GetWingMinlvl(uint wingId)
        {
            SysItemVo vo = getGoodsVo(wingId);
            // 0 when the id has no item row.
            return vo == null ? 0 : (uint)vo.lvl;
        }

        public SysVipInfoVo GetVIPInfoVo(uint vip)
        {
            return Find<SysVipInfoVo>(vo => vo.vip == vip);
        }

        public SysVipDroitVo GetGrowFreeTime(uint vip, uint type)
        {
            return Find<SysVipDroitVo>(vo => vo.vip == vip && vo.type == type);
        }

        //拥有该特权的最低vip等级
        public int GetVIPLowestGrade(byte type)
        {
            // -1 means no row grants the privilege.
            int grade = -1;
            foreach (SysVipDroitVo vo in GetDataListByType<SysVipDroitVo>())
            {
                // A value of "0" counts as not granted. With rows vip 3 value "1", vip 1 value "0"
                // and vip 5 value "2", the loop returns 3.
                if (vo.type == type && vo.value != "0" && (grade < 0 || vo.vip < grade))
                {
                    grade = vo.vip;
                }
            }
            return grade;
        }

        public SysBossresource GetBossContendInfo(uint mapId, uint rebirth)
        {
            return Find<SysBossresource>(vo => vo.map_id == mapId && vo.rebirth_id == rebirth);
        }

        public SysMedicineVo getMedicineVoList(uint type)
        {
            return GetDataById<SysMedicineVo>(type);
        }

        public SysRoleBaseInfoVo GetSysRoleBaseInfo(uint job)
        {
            return Find<SysRoleBaseInfoVo>(vo => vo.JobId == job);
        }

        public SysContractVo GetContractVO(int type, int lvl)
        {
            return Find<SysContractVo>(vo => vo.type == type && vo.lvl == lvl);
        }

        public Dictionary<ContractType, List<SysContractVo>> GetContractDic()
        {
            Dictionary<ContractType, List<SysContractVo>> dic = new Dictionary<ContractType, List<SysContractVo>>();
            foreach (SysContractVo vo in GetDataListByType<SysContractVo>())
            {
                // Rows are grouped by their type cast to ContractType; order inside each list
                // follows table enumeration.
                ContractType type = (ContractType)vo.type;
                if (!dic.ContainsKey(type))
                {
                    dic[type] = new List<SysContractVo>();
                }
                dic[type].Add(vo);
            }
            return dic;
        }

        public List<SysTitleVo> GetTitleListByType(int type)
        {
            // FindAll returns a new list, empty when no row has that type.
            return GetDataListByType<SysTitleVo>().FindAll(vo => vo.type == type);
        }

        public Dictionary<uint, object> GetSysOpenFunction()
        {
            // Returns the stored table itself when it exists, so changes to it affect later
            // lookups; otherwise a fresh empty dictionary.
            return GetDicByType<SysFunctionOpen>();
        }

        public SysStoresVo GetStoreVo(byte type, int lvl)
        {
            return Find<SysStoresVo>(vo => vo.type == type && vo.lvl == lvl);
        }

        public List<SysGuideVo> GetGuideVoList()
        {
            return GetDataListByType<SysGuideVo>();
        }

        public List<SysGiftVo> GetGiftListByID(uint id)
        {
            return GetDataListByType<SysGiftVo>().FindAll(vo => vo.id == id);
        }

        public List<SysDailyGoalVo> GetDailyGoalVoList()
        {
            return GetDataListByType<SysDailyGoalVo>();
        }

        public SysDailyGoalVo GetDailyGoalVo(uint id)
        {
            return GetDataById<SysDailyGoalVo>(id);
        }

        public SysAdventure GetAdventure(uint id)
        {
            return GetDataById<SysAdventure>(id);
        }
    }
}
