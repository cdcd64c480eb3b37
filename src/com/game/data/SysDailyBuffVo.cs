/*
 * Serializable record exposed to Lua holding an id, a type, a name and a description.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysDailyBuffVo
    {

        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string desc;
				
			
    }
}
