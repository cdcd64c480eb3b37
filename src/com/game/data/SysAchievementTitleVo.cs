/*
 * Method-free data record exposed to Lua through xLua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysAchievementTitleVo
    {
        public uint unikey;
        public uint lvl;
        public uint achievement;
        public string title_name;
        public int color;
        public uint res_id;
        /// <summary>
        /// Jagged array, so inner rows may differ in length or be null.
        /// </summary>
        public uint[][] att;
				
			
    }
}
