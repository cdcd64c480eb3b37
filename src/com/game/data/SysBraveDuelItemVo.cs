/*
 * Method-free data record exposed to Lua through xLua; effect is a jagged uint array, and honor
 * and diam are flat ones.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBraveDuelItemVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string use;
        public uint[][] effect;
        public uint[] honor;
        public uint[] diam;
        public uint icon;
				
			
    }
}
