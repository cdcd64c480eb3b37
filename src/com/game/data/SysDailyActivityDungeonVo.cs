/*
 * Method-free record exposed to Lua; map_id and need_lvl are independent arrays, one unsigned and
 * one signed.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysDailyActivityDungeonVo
    {
        public uint unikey;
        public uint[] map_id;
        public int[] need_lvl;
				
			
    }
}
