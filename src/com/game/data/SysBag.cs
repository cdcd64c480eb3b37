/*
 * Method-free data record of three uint fields, exposed to Lua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBag
    {
        public uint unikey;
        public uint id;
        public uint time;
				
			
    }
}
