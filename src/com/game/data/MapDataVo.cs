/*
 * Parses a map layout from text lines into the scene name, size, tile grid, placed elements and
 * transfer points, then answers lookups over them. The constructor sorts each line by its first
 * word into lists, which become arrays once all lines are read. The getters scan those arrays in
 * file order and return the first match or null. getMonstersInMap also looks up each monster's
 * SysMonsterVo through BaseDataMgr.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.com.game.utils.Tile;
using com.game.manager;
using com.game.module.map;

namespace com.game.data
{
    /// <summary>
    /// One map layout: the scene name, the size, the tile grid and the placed elements, as read from
    /// its layout file by BaseDataMgr.GetMapDataVo.
    /// </summary>
    public class MapDataVo
    {
        public string name;
        public int width;
        public int height;
        public int tileRow;
        public int tileCol;
        /// <summary>
        /// Indexed [row, column] and sized tileRow by tileCol from the tiles line; null when the
        /// layout has no tiles line.
        /// </summary>
        public byte[,] tiles;
        public MapElementVo[] elements;
        /// <summary>
        /// The constructor always sets this to an empty array.
        /// </summary>
        public MapElementVo[] barriers;
        public MapTransferVo[] transfers;
        /// <summary>
        /// Filled from copy lines and read only through getCopyPointVo.
        /// </summary>
        private MapTransferVo[] copyPoints;

        //布局文件: 每行一项, "name 场景名", "size 宽 高", "tiles 行 列 格子值",
        //"transfer/copy id x z tx ty 目标地图", 其余为元素 "类型 id x z tx ty" (类型见MapElementData)
        public MapDataVo(string[] lines)
        {
            List<MapElementVo> elementList = new List<MapElementVo>();
            List<MapTransferVo> transferList = new List<MapTransferVo>();
            List<MapTransferVo> copyList = new List<MapTransferVo>();
            foreach (string line in lines)
            {
                // Runs of spaces count as one separator, but tabs are not separators.
                string[] p = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0 || p[0].StartsWith("#"))
                {
                    continue;
                }
                switch (p[0])
                {
                    case "name":
                        // A repeated name or size line overwrites the earlier value. A line
                        // missing its fields throws IndexOutOfRangeException, and the whole parse
                        // fails.
                        name = p[1];
                        break;
                    case "size":
                        width = int.Parse(p[1]);
                        height = int.Parse(p[2]);
                        break;
                    case "tiles":
                        tileRow = int.Parse(p[1]);
                        tileCol = int.Parse(p[2]);
                        tiles = new byte[tileRow, tileCol];
                        for (int i = 0; i < tileRow; i++)
                        {
                            for (int j = 0; j < tileCol; j++)
                            {
                                tiles[i, j] = byte.Parse(p[3]);
                            }
                        }
                        break;
                    case "transfer":
                    case "copy":
                        MapTransferVo transfer = new MapTransferVo
                        {
                            id = int.Parse(p[1]),
                            x = float.Parse(p[2], CultureInfo.InvariantCulture),
                            z = float.Parse(p[3], CultureInfo.InvariantCulture),
                            tx = int.Parse(p[4]),
                            ty = int.Parse(p[5]),
                            tar_Map = uint.Parse(p[6])
                        };
                        (p[0] == "copy" ? copyList : transferList).Add(transfer);
                        break;
                    default:
                        // The keyword is upper-cased and prefixed, so "monster" looks up
                        // MAP_MONSTER. A keyword with no such enum member makes Enum.Parse throw
                        // ArgumentException.
                        MapElementData.MapElement type = (MapElementData.MapElement)Enum.Parse(typeof(MapElementData.MapElement), "MAP_" + p[0].ToUpper());
                        elementList.Add(new MapElementVo
                        {
                            itemType = (int)type,
                            id = int.Parse(p[1]),
                            x = float.Parse(p[2], CultureInfo.InvariantCulture),
                            z = float.Parse(p[3], CultureInfo.InvariantCulture),
                            tx = int.Parse(p[4]),
                            ty = int.Parse(p[5])
                        });
                        break;
                }
            }
            elements = elementList.ToArray();
            barriers = new MapElementVo[0];
            transfers = transferList.ToArray();
            copyPoints = copyList.ToArray();
        }

        /// <summary>
        /// Returns the first element of the type in file order, or null when there is none.
        /// </summary>
        private MapElementVo GetFirst(MapElementData.MapElement type)
        {
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType == (int)type)
                {
                    return vo;
                }
            }
            return null;
        }

        public MapElementVo getStartPointVo()
        {
            return GetFirst(MapElementData.MapElement.MAP_START);
        }

        public MapElementVo getBornPointVo()
        {
            return GetFirst(MapElementData.MapElement.MAP_BORN);
        }

        public MapElementVo getEndPointVo()
        {
            return GetFirst(MapElementData.MapElement.MAP_END);
        }

        public MapTransferVo getTransPointVo()
        {
            // Returns the first transfer in file order, or null when the layout has none.
            return transfers.Length > 0 ? transfers[0] : null;
        }

        public MapTransferVo getCopyPointVo()
        {
            return copyPoints.Length > 0 ? copyPoints[0] : null;
        }

        public MapTransferVo getTransferVoById(int id)
        {
            // With duplicate ids the first match wins; an unknown id returns null.
            foreach (MapTransferVo vo in transfers)
            {
                if (vo.id == id)
                {
                    return vo;
                }
            }
            return null;
        }

        //mustKill为true时只数必杀怪
        public int getMonstersInMap(bool mustKill)
        {
            int monsterCount = 0;
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType != (int)MapElementData.MapElement.MAP_MONSTER)
                {
                    continue;
                }
                SysMonsterVo monster = BaseDataMgr.instance.getSysMonsterVo((uint)vo.id);
                // A monster id with no SysMonsterVo is still counted when mustKill is false, but
                // never when mustKill is true.
                if (!mustKill || (monster != null && monster.must_kill))
                {
                    monsterCount++;
                }
            }
            return monsterCount;
        }

        public List<MapElementVo> getMapBackGroundVos()
        {
            // Builds a new list of the MAP_TRAP elements on every call, in file order.
            List<MapElementVo> list = new List<MapElementVo>();
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType == (int)MapElementData.MapElement.MAP_TRAP)
                {
                    list.Add(vo);
                }
            }
            return list;
        }
    }
}
