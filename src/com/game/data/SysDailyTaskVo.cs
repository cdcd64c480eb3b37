/*
 * Method-free data record exposed to Lua; loop_type is a byte, which limits it to 0 through 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysDailyTaskVo
    {
        public uint unikey;
        public string name;
        public byte loop_type;
        public uint number;
        public string desc;
        public bool finish;
				
			
    }
}
