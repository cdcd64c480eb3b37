using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysDaemonislandVo
    {

        /// <summary>
        /// Serializable and exposed to Lua.
        /// </summary>
        public uint unikey;

        public int id;     //副本ID

        /// <summary>
        /// Only values 1 and 2 are described for this field.
        /// </summary>
        public int type;   //类型  1：副本怪物    2：副本boss

        /// <summary>
        /// Shares its comment with id, but it is a separate field.
        /// </summary>
        public int parentId; //副本ID

        public string list;    //怪物列表

        public string name;    //名称
        public string icon;    //地图小图标
        public string monster_icon;    //血条旁边的小图标
        public string boss_icon;    //BOSS图标

        /// <summary>
        /// Three separate reward strings stand in place of an array.
        /// </summary>
        public string award1;  //通关奖励1
        public string award2;  //通关奖励2
        public string award3;  //通关奖励3
        public string remark;  //备注

    }
}
