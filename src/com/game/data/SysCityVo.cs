/*
 * Method-free data record exposed to Lua; lvl is a byte, so it can only range from 0 to 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysCityVo
    {
        public uint unikey;
        public uint id;
        public byte lvl;
        public string name;
        public uint[] sub;
				
			
    }
}
