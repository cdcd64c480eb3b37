/*
 * Method-free data record exposed to Lua through xLua; three of its fields are jagged uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBaby
    {
        public uint unikey;
        public uint lvl;
        public uint exp;
        public uint[] active;
        public uint diam;
        public uint[][] getexp;
        public uint[][] lvl_attr;
        public uint[][] attr;
				
			
    }
}
