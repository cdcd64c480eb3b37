using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysCopyMapVo
    {
        /// <summary>
        /// Mixed id types: id is int, mapId is uint.
        /// </summary>
        public uint unikey;
        public int id; //地图的id

        public uint mapId; //地图对应服务器资源id

        public int queue; //进图排队人数

        public int parentId;//世界地图上级地图id

        public string name;//地图名称

        public string remark;//备注

        /// <summary>
        /// x and y together give the entry spawn point.
        /// </summary>
        public int x;//地图入口出生点

        public int y;//地图入口出生点

        public string icon;//icon图片

        public string goodsId;//小地图上的传送点资源
        
        public string animation;//动效

        /// <summary>
        /// Signed int, so a negative value would pass through unchecked.
        /// </summary>
        public int level;//最小等级

        public int vigour;//无双挑战消耗活力
        
    }
}
