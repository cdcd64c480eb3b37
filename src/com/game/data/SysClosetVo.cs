/*
 * Method-free data record exposed to Lua; number is a string rather than an integer, as are skill
 * and ext_effect.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysClosetVo
    {
        public uint unikey;
        public int id;
        public string skill;
        public int fragment;
        public string number;
        public int resolve_soul;
        public string ext_effect;
				
			
    }
}
