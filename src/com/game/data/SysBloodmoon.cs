/*
 * Method-free data record exposed to Lua; need and reward are jagged uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBloodmoon
    {
        public uint unikey;
        public uint id;
        public uint[][] need;
        public string need_des;
        public uint[][] reward;
        public uint guide;
				
			
    }
}
