/*
 * Serializable record exposed to Lua that stores num, name and value, with value kept as a string.
 */
using System;
using UnityEngine;

namespace com.game.data
{
    [XLua.LuaCallCSharp]
    [XLua.XLuaHotfix]
    [Serializable]
    public class SysConfigVo
    {
        public uint unikey;
        public int num;
        public string name;
        public string value;
				
			
    }
}
